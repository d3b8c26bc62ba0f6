/*
 * Holds the shooting game's whole session state in static fields that all callers share.
 * initGameData must run first: it loads conf.dat and the replay headers, or builds default save
 * data, and it creates the replay input lists. initStageData then resets state for a new run and
 * either records each stage's starting values into replayData or, in replay mode, restores them
 * from it. initStageClear records clear progress, writes conf.dat, resets the per-stage state and
 * records the next stage's starting values. input appends one packed byte per call to the current
 * stage's log, and saveGameData and saveReplayData write everything out with BinaryFormatter.
 */
using System.Collections.Generic;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using drarira.game_object;
using drarira.input;
using winJoypad;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace drarira.shooting_info
{
    /// <summary>
    /// シューティングゲームの設定を保持するクラス
    /// </summary>
    public class ShootingInfo
    {
        /// <summary>
        /// Values stored in playerType and in the replay headers; playerType defaults to TYPE_B.
        /// </summary>
        public const int TYPE_A = 0;
        public const int TYPE_B = 1;
        public const int TYPE_C = 2;

        /// <summary>
        /// ステージ
        /// </summary>
        public static int stage = 0;

        /// <summary>
        /// スコア
        /// </summary>
        public static long score = 0;

        /// <summary>
        /// プレイヤー数
        /// </summary>
        public static int player = 2;

        /// <summary>
        /// ボム数
        /// </summary>
        public static int bomb = 3;

        /// <summary>
        /// エレメント値
        /// </summary>
        public static long elementPow = 0;

        /// <summary>
        /// 攻撃レベル
        /// </summary>
        public static int level = 1;

        /// <summary>
        /// 魔力の設定数
        /// </summary>
        public static float magic = 0.0f;

        /// <summary>
        /// ハイスコア用一時変数
        /// </summary>
        public static long viewHiscore;

        /// <summary>
        /// 中ボスフラグ
        /// </summary>
        public static bool middleBossFlag;

        /// <summary>
        /// 中ボスのバスター判定間隔
        /// </summary>
        public static int middleBossBusterInterval;

        /// <summary>
        /// 中ボスのHP上限
        /// </summary>
        public static int middleBossMaxHp;

        /// <summary>
        /// 中ボス
        /// </summary>
        public static GameObjectInfo middleBoss;

        /// <summary>
        /// プレイヤーの種族
        /// </summary>
        public static int playerType = TYPE_B;

        /// <summary>
        /// 残りコンティニュー数
        /// </summary>
        public static int nowContinueCount = 3;

        /// <summary>
        /// 敵機の発射済みの弾数
        /// </summary>
        public static int enemyBulletTotal = 0;

        /// <summary>
        /// 現在飛んでいる敵機の弾数
        /// </summary>
        public static int enemyBulletNow = 0;
        /// <summary>
        /// ボマーズでの撃てるだけ撃った弾数
        /// </summary>
        public static int bombingCount = 0;

        /// <summary>
        /// 残機が増えるスコアのリスト
        /// </summary>
        public static long[] oneUpScoreList = { 1000000000, 5000000000, 10000000000, 50000000000, 99999999999, 999999999999 };
        /// <summary>
        /// ボス戦フラグ
        /// </summary>
        public static bool bossModeFlag;

        /// <summary>
        /// Copied from saveInfo.bossTalk at the start of a run, or from replayData.bossTalk in
        /// replay mode, so a replay uses the setting that was recorded.
        /// </summary>
        public static bool bossTalk;

        public static bool bossTalkingFlag;

        public static bool bossFirstFlag;

        /// <summary>
        /// ボス戦フラグ
        /// </summary>
        public static bool bossFlag;

        /// <summary>
        /// ボスのHPストック
        /// </summary>
        public static int bossHpStock;

        /// <summary>
        /// ボスのHP上限
        /// </summary>
        public static int bossMaxHp;

        /// <summary>
        /// ボスの残り時間
        /// </summary>
        public static int bossTime;

        /// <summary>
        /// ボスのゲージ表示
        /// </summary>
        public static int bossGageIn;

        /// <summary>
        /// ボス
        /// </summary>
        public static GameObjectInfo boss;
        /// <summary>
        /// ノーミスフラグ
        /// </summary>
        public static bool nomissFlag;
        /// <summary>
        /// ノーボムフラグ
        /// </summary>
        public static bool nobombFlag;

        /// <summary>
        /// These per-stage counters are set back to zero by both initStageData and initStageClear.
        /// </summary>
        public static long stageElementPow;
        public static int enemyCount;
        public static int enemyBusterCount;
        /// <summary>
        /// Both init methods reset this to -1, not 0.
        /// </summary>
        public static int clearCount;

        /// <summary>
        /// Both init methods set magicStopCount to -1 and magicStopMutekiCount to 0.
        /// </summary>
        public static int magicStopCount;
        public static int magicStopMutekiCount;
        public static bool magicStopFlag;

        public static int stoneChangeTime;

        public static long crystalCount;
        public static long crystalCountStopView;

        public static bool elementFieldFlag;
        public static bool elementFieldSlowFlag;

        public const int CRYSTAL_COUNT_MAX = 99999;
        public const float CRYSTAL_FIELD_END_BULLET_RATE = 0.001f;


        public static int turnBulletElementPow;

        public static int crystalComboCount;
        public static int crystalComboViewTime;
        public static int nowCrystalComobCount;
        public static int subCrystalComobCount;
        public static byte elementFieldAlpha;
        public static int elementFieldCounter;

        public const int CRYSTAL_FIELD_HASSEI_COUNT = 9999;



        public static float shockBlurPow;
        public static int shockBlurCtrl;
        public static float shockBlurPosX;
        public static float shockBlurPosY;

        public const int CRYSTAL_FIELD_INIT_COMBO_MATER = 240;
        public const float ENEMY_DEATH_NOW_BULLET_RATE = 0.05f;
        public const float ENEMY_DEATH_TOTAL_BULLET_RATE = 0.0003f;
        public const float ENEMY_DEATH_COMBO_RATE = 0.02f;
        public const float CRYSTAL_FIELD_ENEMY_DEATH_RATE = 0.001f;

        public const int INIT_COMBO_MATER = 100;
        public const int COMBO_ENEMY_DEATH = 60;
        public const int COMBO_MAX = 150;
        public const int COMBO_MAX＿FOR_MIDDLE_BOSS = 800;
        public const float MIDDLE_BOSS_COMBO_RATE = 0.5f;
        public const float BOSS_COMBO_RATE = 1.0f;
        public const float BOSS_TOTAL_BULLET_RATE = 0.0006f;
        public const float BOSS_BULLET_COMBO_RATE = 0.1f;
        public const float BOSS_BULLET_TOTAL_BULLET_RATE = 0.001f;
        /// <summary>
        /// The boss combo fields are cleared, along with boss and bossFlag, at every run start and
        /// every stage clear.
        /// </summary>
        public static int bossComboCounter;
        public static int bossComboHitInterval;
        public static bool bossComboCounterStopFlag;
        public static bool sandyFlag;
        public static bool sandyBossFlag;
        public static bool hartomanFlag;
        public static bool hartomanDemoFlag;
        /// <summary>
        /// Values for gameMode; initStageData takes one of them and picks its replay branch from
        /// it.
        /// </summary>
        public const int MODE_NORMAL = 0;
        public const int MODE_REPLAY = 1;
        public const int MODE_PRACTICE = 2;

        public static int totalUseBomb;
        public static int totalMiss;

        /// <summary>
        /// 保存データ
        /// </summary>
        public static ShootingSaveInfo saveInfo;

        /// <summary>
        /// Stored and restored with score in each replay stage snapshot, so a replay resumed
        /// mid-run starts from the same 1UP progress.
        /// </summary>
        public static long beforeOne1UpScore;

        /// <summary>
        /// シューティング設定情報をロードし、保持する
        /// </summary>
        public static void initGameData()
        {
            // Reads conf.dat and the replay headers. The flag turns true only if conf.dat existed
            // and deserialized to a ShootingSaveInfo without throwing; otherwise the defaults
            // built further down replace saveInfo.
            bool dataExistFlag = false;

            try
            {
                if (File.Exists("conf.dat"))
                {
                    FileStream fs = new FileStream("conf.dat", FileMode.Open, FileAccess.Read);

                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new SaveDataBinder();
                    // Reading goes through SaveDataBinder. A file whose root object is a
                    // ReplayData instead would fail this cast, the exception is caught, and
                    // defaults are used.
                    saveInfo = (ShootingSaveInfo)bf.Deserialize(fs);

                    fs.Close();
                    dataExistFlag = true;
                }
            }
            catch (Exception e)
            {
            }

            // INIT_COMBO_MATER is 100, which matches the length of replayIndexData, so slots 0 to
            // 99 are scanned. Each slot first gets a fresh entry with use false, so a slot whose
            // file is missing or unreadable stays unused.
            for (int i = 0; i < ShootingInfo.INIT_COMBO_MATER; i++)
            {
                replayIndexData[i] = new ReplayIndexData();
                replayIndexData[i].use = false;

                try
                {
                    // Slot 3, for example, is read from replay/replay_03.
                    if (File.Exists("replay/replay_" + string.Format("{0:D2}", i)))
                    {
                        FileStream fs = new FileStream("replay/replay_" + string.Format("{0:D2}", i), FileMode.Open, FileAccess.Read);

                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new SaveDataBinder();
                        ReplayData tmp = (ReplayData)bf.Deserialize(fs);

                        fs.Close();

                        // Only these header fields are kept in memory for the replay list; the
                        // input logs are not kept.
                        replayIndexData[i].name = tmp.name;
                        replayIndexData[i].timestamp = tmp.timestamp;
                        replayIndexData[i].playerType = tmp.playerType;
                        replayIndexData[i].placticeFlag = tmp.placticeFlag;
                        replayIndexData[i].stage = tmp.reachStage;
                        replayIndexData[i].use = true;
                    }
                }
                catch (Exception e)
                {
                }
            }

            // ReplayData leaves its inputLog entries null. These lists must exist before
            // initStageData clears them or input adds to them.
            for (int i = 0; i < 5; i++)
            {
                replayData.inputLog[i] = new List<byte>();
            }


            gameMode = MODE_NORMAL;


            // Defaults are built only when no save file could be read.
            if (!dataExistFlag)
            {
                saveInfo = new ShootingSaveInfo();

                // Ten entries, matching HI_SCORE_MAX. Scores fall from 1000000 at i = 0 to 100000
                // at i = 9, which keeps the descending order that getHiscoreRanking relies on.
                for (int i = 0; i < 10; i++)
                {
                    saveInfo.hiScoreName[i] = "CPU     ";
                    saveInfo.hiScore[i] = 1000000 - (i * 100000);
                    saveInfo.hiElementPow[i] = 0;
                    saveInfo.hiStage[i] = 1;
                }

                saveInfo.maxClearStage = 0;

                for (int i = 0; i < saveInfo.maxClearElementPow.Length; i++)
                {
                    saveInfo.maxClearElementPow[i] = 0;
                }

                saveInfo.continueCount = 3;
                saveInfo.windowMode = true;
                saveInfo.bossTalk = true;

                // Each of the five button settings starts at its own index, 0 to 4.
                saveInfo.keyConfigB1 = 0;
                saveInfo.keyConfigB2 = 1;
                saveInfo.keyConfigB3 = 2;
                saveInfo.keyConfigB4 = 3;
                saveInfo.keyConfigB5 = 4;
            }


            
            
        }

        /// <summary>
        /// ステージ開始時の情報を初期化する
        /// </summary>
        public static void initStageData(int _playerType, int _gameMode, int replayStage, long _elementPow)
        {
            // Resets everything for a new run, then branches on the mode. Replay restores the
            // chosen stage's recorded snapshot, practice records a snapshot for the chosen stage,
            // and normal records slot 0. It reads saveInfo and replayData.inputLog, so
            // initGameData must have run first.
            stage = 0;
            score = 0;
            beforeOne1UpScore = 0;
            player = 2;
            bomb = 2;
            elementPow = 0;
            level = 1;
            magic = 50.0f;
            // Continues come from the saved setting, which is 3 in the default save data.
            nowContinueCount = saveInfo.continueCount;

            playerType = _playerType;
            enemyBulletNow = 0;
            enemyBulletTotal = 0;
            bombingCount = 0;

            middleBossFlag = false;
            middleBossBusterInterval = 0;
            middleBoss = null;

            sandyFlag = false;
            sandyBossFlag = false;

            hartomanFlag = false;
            hartomanDemoFlag = false;

            bossModeFlag = false;
            bossFlag = false;
            bossGageIn = 0;
            bossComboCounter = 0;
            bossComboHitInterval = 0;
            bossComboCounterStopFlag = false;
            boss = null;

            clearCount = -1;

            magicStopCount = -1;
            magicStopMutekiCount = 0;
            magicStopFlag = false;

            nomissFlag = true;
            nobombFlag = true;
            stageElementPow = 0;
            enemyCount = 0;
            enemyBusterCount = 0;
            // The displayed high score starts as the top entry of the saved table.
            viewHiscore = saveInfo.hiScore[0];

            bossTalk = saveInfo.bossTalk;
            bossTalkingFlag = false;
            bossFirstFlag = false;
            // Both init methods restart the boss talk timer at 40 and set the other talk counters
            // to -1.
            bossTalkStartCount = 40;
            bossTalkEndCount = -1;
            bossTalkAnimeCount = -1;
            bossTalkFlushCount = -1;
            bossTalkMsg = "";
            bossTalkChar1 = null;
            bossTalkBeforeChar1 = null;
            bossTalkChar2 = null;
            bossTalkBeforeChar2 = null;
            bossTalkChar1EffectFlag = false;
            bossTalkChar2EffectFlag = false;
            bossTalkNowChar = 1;
            bossTalkBeforeChar = 1;
            bossTalkScriptIndex = 0;

            stoneChangeTime = -1;

            crystalCount = 0;
            crystalCountStopView = 0;

            shockBlurPow = 0;
            shockBlurCtrl = 0;

            elementFieldFlag = false;
            elementFieldSlowFlag = false;
            nowCrystalComobCount = 0;
            subCrystalComobCount = 0;
            crystalComboCount = 0;
            crystalComboViewTime = 0;
            whiteAlphaCounter = -1;
            // Only this method sets the base value; initStageClear leaves it as it is.
            whiteAlphaBaseVal = 120;

            isShieldiaFlag = false;
            shieldCount = 0;
            shieldFlag = false;
            shieldingFlag = false;


            totalUseBomb = 0;
            totalMiss = 0;


            gameMode = _gameMode;
            if (gameMode == MODE_REPLAY)
            {
                // replayStage is 1-based and the snapshot arrays are 0-based. For example,
                // replayStage 3 gives stage 2, so score[2] and the other slot-2 values are loaded
                // over the defaults set above.
                stage = replayStage - 1;
                score = replayData.score[stage];
                beforeOne1UpScore = replayData.beforeOne1UpScore[stage];
                player = replayData.player[stage];
                bomb = replayData.bomb[stage];
                elementPow = replayData.elementPow[stage];
                level = replayData.level[stage];
                magic = replayData.magic[stage];
                bossTalk = replayData.bossTalk;

                // Playback starts at the beginning of the log at normal speed. The replay input
                // logs are not cleared in this branch, because they are being played back.
                replayIndex = 0;
                replayPlaySpeed = 1;
                replayL = 0;
                replayR = 0;
                InputManager.replayInputInfo.clear();
            }
            else if (gameMode == MODE_PRACTICE)
            {
                // In practice the chosen stage's logs are emptied and its start snapshot is the
                // fresh defaults above, except elementPow, which is taken from the argument.
                stage = replayStage - 1;
                elementPow = _elementPow;
                for (int i = 0; i < 5; i++)
                {
                    replayData.inputLog[i].Clear();
                }
                replayData.useFlag[stage] = true;
                replayData.score[stage] = score;
                replayData.beforeOne1UpScore[stage] = beforeOne1UpScore;
                replayData.player[stage] = player;
                replayData.bomb[stage] = bomb;
                replayData.elementPow[stage] = elementPow;
                replayData.magic[stage] = magic;
                replayData.level[stage] = level;
                replayData.bossTalk = bossTalk;
            }
            else
            {
                // A normal run clears all five logs and always records its starting values in slot
                // 0.
                for (int i = 0; i < 5; i++)
                {
                    replayData.inputLog[i].Clear();
                }
                replayData.useFlag[0] = true;
                replayData.score[0] = score;
                replayData.beforeOne1UpScore[0] = beforeOne1UpScore;
                replayData.player[0] = player;
                replayData.bomb[0] = bomb;
                replayData.elementPow[0] = elementPow;
                replayData.magic[0] = magic;
                replayData.level[0] = level;
                replayData.bossTalk = bossTalk;
            }

        }

        /// <summary>
        /// Here stage is the 1-based stage just cleared. maxClearElementPow has four entries, so
        /// stage must be 1 to 4. Best records are updated and conf.dat is written before the
        /// per-stage state is reset.
        /// </summary>
        public static void initStageClear()
        {
            if (saveInfo.maxClearStage < stage)
            {
                saveInfo.maxClearStage = stage;
            }
            if (saveInfo.maxClearElementPow[stage - 1] < elementPow)
            {
                saveInfo.maxClearElementPow[stage - 1] = elementPow;
            }
            saveGameData();




            // Same resets as initStageData, but score, player, bomb, elementPow, level, magic and
            // bossTalk carry over into the next stage.
            enemyBulletNow = 0;
            enemyBulletTotal = 0;
            bombingCount = 0;

            middleBossFlag = false;
            middleBossBusterInterval = 0;
            middleBoss = null;

            sandyFlag = false;
            sandyBossFlag = false;

            hartomanFlag = false;
            hartomanDemoFlag = false;

            bossModeFlag = false;
            bossFlag = false;
            bossGageIn = 0;
            bossComboCounter = 0;
            bossComboHitInterval = 0;
            bossComboCounterStopFlag = false;
            boss = null;

            clearCount = -1;

            magicStopCount = -1;
            magicStopMutekiCount = 0;
            magicStopFlag = false;

            nomissFlag = true;
            nobombFlag = true;
            stageElementPow = 0;
            enemyCount = 0;
            enemyBusterCount = 0;

            bossTalkingFlag = false;
            bossFirstFlag = false;
            bossTalkStartCount = 40;
            bossTalkEndCount = -1;
            bossTalkAnimeCount = -1;
            bossTalkFlushCount = -1;
            bossTalkMsg = "";
            bossTalkChar1 = null;
            bossTalkBeforeChar1 = null;
            bossTalkChar2 = null;
            bossTalkBeforeChar2 = null;
            bossTalkChar1EffectFlag = false;
            bossTalkChar2EffectFlag = false;
            bossTalkNowChar = 1;
            bossTalkBeforeChar = 1;
            bossTalkScriptIndex = 0;

            stoneChangeTime = -1;

            crystalCount = 0;
            crystalCountStopView = 0;

            shockBlurPow = 0;
            shockBlurCtrl = 0;
            
            elementFieldFlag = false;
            elementFieldSlowFlag = false;
            nowCrystalComobCount = 0;
            subCrystalComobCount = 0;
            crystalComboCount = 0;
            crystalComboViewTime = 0;
            whiteAlphaCounter = -1;

            isShieldiaFlag = false;
            shieldCount = 0;
            shieldFlag = false;
            shieldingFlag = false;


            // Using the 1-based stage as a 0-based slot records the next stage's starting values.
            // After clearing stage 1 this writes slot 1, which initStageData reads when a replay
            // starts at replayStage 2.
            replayData.useFlag[stage] = true;
            replayData.score[stage] = score;
            replayData.beforeOne1UpScore[stage] = beforeOne1UpScore;
            replayData.player[stage] = player;
            replayData.bomb[stage] = bomb;
            replayData.elementPow[stage] = elementPow;
            replayData.magic[stage] = magic;
            replayData.level[stage] = level;
   



        }


        /// <summary>
        /// Returns the 1-based place the current score would take, or -1 if it beats no entry. The
        /// comparison is strict, so a tie ranks below the existing entry. With the default table, a
        /// score of 950000 passes 1000000 and stops at 900000, giving 2.
        /// </summary>
        public static int getHiscoreRanking()
        {
            for (int i = 0; i < saveInfo.hiScore.Length; i++)
            {
                if (saveInfo.hiScore[i] < score)
                {
                    return i + 1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Must be called only when getHiscoreRanking returns a rank from 1 to 10; with -1 the
        /// index would be -2.
        /// </summary>
        public static void registHiscoreRanking(String name)
        {
            int rank = getHiscoreRanking() - 1;

            // Shifts the entries from the bottom up to make room and drops the last one. For rank
            // 2 (index 1), entries 1 to 8 move to 2 to 9, and then index 1 is overwritten.
            for (int i = saveInfo.hiScoreName.Length - 1; i > rank; i--)
            {
                saveInfo.hiScoreName[i] = saveInfo.hiScoreName[i - 1];
                saveInfo.hiScore[i] = saveInfo.hiScore[i - 1];
                saveInfo.hiElementPow[i] = saveInfo.hiElementPow[i - 1];
                saveInfo.hiStage[i] = saveInfo.hiStage[i - 1];
            }
            saveInfo.hiScoreName[rank] = name;
            saveInfo.hiScore[rank] = score;
            saveInfo.hiElementPow[rank] = elementPow;
            saveInfo.hiStage[rank] = stage;

            // Each registration writes conf.dat at once.
            saveGameData();
        }

        /// <summary>
        /// FileMode.Create replaces any existing conf.dat. No binder is needed here, because
        /// SaveDataBinder only affects reading.
        /// </summary>
        public static void saveGameData()
        {
            FileStream fs = new FileStream("conf.dat", FileMode.Create, FileAccess.Write);

            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(fs, saveInfo);

            fs.Close();

        }

        public static void saveReplayData(int no)
        {
            // Slot 999 writes err_replay and updates no index entry.
            if (no == 999)
            {
                FileStream fs = new FileStream("err_replay", FileMode.Create, FileAccess.Write);

                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, replayData);

                fs.Close();
            }
            else
            {
                if (!File.Exists("replay"))
                {
                    Directory.CreateDirectory("replay");
                }

                // Two-digit names match the ones initGameData reads, e.g. slot 7 is
                // replay/replay_07. The slot must be 0 to 99 to fit replayIndexData.
                FileStream fs = new FileStream("replay/replay_" + string.Format("{0:D2}", no), FileMode.Create, FileAccess.Write);

                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, replayData);

                fs.Close();

                // Keeps the in-memory list in step with the file just written, so the list shows
                // the new replay without another scan.
                replayIndexData[no].name = replayData.name;
                replayIndexData[no].timestamp = replayData.timestamp;
                replayIndexData[no].playerType = replayData.playerType;
                replayIndexData[no].placticeFlag = replayData.placticeFlag;
                replayIndexData[no].stage = replayData.reachStage;
                replayIndexData[no].use = true;
            }

        }


        public static ReplayData replayData = new ReplayData();
        /// <summary>
        /// One header per replay file slot, filled by initGameData and updated by saveReplayData.
        /// </summary>
        public static ReplayIndexData[] replayIndexData = new ReplayIndexData[100];
        public static long[] practiceElementPow = new long[4];
        /// <summary>
        /// Reset to 0 at the start of replay playback, along with replayPlaySpeed set to 1 and
        /// replayL and replayR set to 0.
        /// </summary>
        public static int replayIndex;
        public static int replayPage;
        public static int replaySelectIndex;
        public static int replayStageIndex;
        public static int replayPlaySpeed;
        public static int replayL;
        public static int replayR;

        /// <summary>
        /// Packs the current InputManager buffer into one byte and appends it to the running
        /// stage's log. For example, up, right and b1 give 1 | 8 | 16 = 25. Only the four
        /// directions and b1 to b4 fit in the byte.
        /// </summary>
        public static void input()
        {
            InputInfoBuffer info = InputManager.buff;

            byte res = 0;

            if (info.u)
            {
                res |= 1;
            }
            if (info.d)
            {
                res |= 2;
            }
            if (info.l)
            {
                res |= 4;
            }
            if (info.r)
            {
                res |= 8;
            }
            if (info.b1)
            {
                res |= 16;
            }
            if (info.b2)
            {
                res |= 32;
            }
            if (info.b3)
            {
                res |= 64;
            }
            if (info.b4)
            {
                res |= 128;
            }

            // stage is 1-based here and inputLog has five lists, so stage must be 1 to 5. The
            // lists must have been created by initGameData.
            replayData.inputLog[stage - 1].Add(res);
        }

        /// <summary>
        /// The shield fields are reset by both init methods.
        /// </summary>
        public static bool isShieldiaFlag = false;
        public static int shieldCount = 0;
        public static bool shieldFlag = false;
        public static bool shieldingFlag = false;



        /* ボスの会話用 */
        public static int whiteAlphaCounter = -1;
        public static int whiteAlphaInCount;
        public static int whiteAlphaOutCount;
        public static int whiteAlphaStopCount;
        public static int whiteAlphaVal;
        /// <summary>
        /// Set to 120 at each run start by initStageData.
        /// </summary>
        public static int whiteAlphaBaseVal;
        public static int bossTalkStartCount;
        public static int bossTalkEndCount;
        public static int bossTalkAnimeCount;
        public static int bossTalkFlushCount;
        public static int bossTalkFlushFadeInTime;
        public static int bossTalkFlushFadeOutTime;
        public static string bossTalkFlushImage;
        public static string bossTalkMsg;
        public static String bossTalkChar1;
        public static String bossTalkBeforeChar1;
        public static String bossTalkChar2;
        public static String bossTalkBeforeChar2;
        public static bool bossTalkChar1EffectFlag;
        public static bool bossTalkChar2EffectFlag;
        public static int bossTalkNowChar;
        public static int bossTalkBeforeChar;
        public static int bossTalkScriptIndex;
        public static string[] bossTalkScripts;
        public static string[] bossTalkScripts1;
        public static string[] bossTalkScripts2;
        public static string bossTalkEnemyName;
        public static string bossTalkEnemySubName;
        public static Color bossTalkEnemyNameColor;
        public static string[] bossTalkShakeToken;

        /// <summary>
        /// Set to MODE_NORMAL by initGameData, then to the requested mode by initStageData.
        /// </summary>
        public static int gameMode;

        /// <summary>
        /// 保存データの読込時に許可する型を制限する
        /// </summary>
        internal sealed class SaveDataBinder : SerializationBinder
        {
            /// <summary>
            /// Any type not listed throws SerializationException, which the loaders in initGameData
            /// and TitleGameCanvas catch. If ShootingSaveInfo or ReplayData gains a field of a new
            /// type, add it here or those files stop loading.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the type named in the stream from its assembly-qualified name before it
                // is compared with the allowed list.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                // Allows the two root types, plus the List<byte>[] and List<byte> that make up
                // ReplayData.inputLog.
                if (type == typeof(ShootingSaveInfo) || type == typeof(ReplayData)
                    || type == typeof(List<byte>) || type == typeof(List<byte>[]))
                {
                    return type;
                }
                throw new SerializationException(typeName);
            }
        }
        
    }

    /// <summary>
    /// Written whole to conf.dat by saveGameData and read back in initGameData.
    /// </summary>
    [Serializable]
    public class ShootingSaveInfo
    {
        /// <summary>
        /// Size of the four parallel high score arrays; registHiscoreRanking shifts all four
        /// together, so they must stay the same length.
        /// </summary>
        public const int HI_SCORE_MAX = 10;

        public int continueCount;
        public string[] hiScoreName = new string[HI_SCORE_MAX];
        public long[] hiScore = new long[HI_SCORE_MAX];
        public long[] hiElementPow = new long[HI_SCORE_MAX];
        public int[] hiStage = new int[HI_SCORE_MAX];
        public int maxClearStage;
        /// <summary>
        /// Indexed by the 1-based stage minus 1 in initStageClear.
        /// </summary>
        public long[] maxClearElementPow = new long[4];
        public int playCount;
        public long playTime;
        public bool windowMode;
        public bool bossTalk;
        public int keyConfigB1;
        public int keyConfigB2;
        public int keyConfigB3;
        public int keyConfigB4;
        public int keyConfigB5;


    }

    /// <summary>
    /// Header for the in-memory replay list only. It has no Serializable attribute and is filled by
    /// copying fields from ReplayData.
    /// </summary>
    public class ReplayIndexData
    {
        public bool use;
        public string name;
        public string timestamp;
        public int playerType;
        public bool placticeFlag;
        public int stage;
    }

    /// <summary>
    /// Saved to replay/replay_NN or err_replay. Each array has five entries, indexed by 0-based
    /// stage.
    /// </summary>
    [Serializable]
    public class ReplayData
    {
        public bool bossTalk;
        public string name;
        public string timestamp;
        public int playerType;
        public bool placticeFlag;
        public int reachStage;

        /// <summary>
        /// Each entry holds the values a stage started with, so a replay can begin at any recorded
        /// stage.
        /// </summary>
        public bool[] useFlag = new bool[5];
        /// <summary>
        /// The lists are null until initGameData creates them; each holds one packed input byte per
        /// input call.
        /// </summary>
        public List<byte>[] inputLog = new List<byte>[5];
        public long[] score = new long[5];
        public long[] beforeOne1UpScore = new long[5];
        public int[] player = new int[5];
        public int[] bomb = new int[5];
        public long[] elementPow = new long[5];
        public float[] magic = new float[5];
        public int[] level = new int[5];
    }
}
