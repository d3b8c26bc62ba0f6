/*
 * Static audio control built on XNA's AudioEngine, wave banks and sound bank. It plays short
 * effects that may overlap and one background track with a loop count and optional fade-out. init
 * loads the banks once and resets playback state. update must run every frame: it drives the
 * engine, prunes finished effects, starts effects queued by playSE, steps any fade and restarts or
 * clears the track. playSound while a track plays queues the new one and fades the old one out,
 * and update swaps them when the fade ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework.Audio;

namespace drarira.sound
{
    /**
     * サウンドを管理するクラス
     */
    public class SoundManager {
        /// オーディオエンジン
        private static Microsoft.Xna.Framework.Audio.AudioEngine audioEngine;
        /// サウンドファイル
        private static Microsoft.Xna.Framework.Audio.WaveBank seWaveBank;
        /// サウンドファイル
        private static Microsoft.Xna.Framework.Audio.WaveBank soundWaveBank;
        /// サウンドのバンク
        private static Microsoft.Xna.Framework.Audio.SoundBank soundBank;
        /// サウンドの再生を司る箱
        private static Microsoft.Xna.Framework.Audio.Cue soundCue;

        /// 流れている音をすべて格納するリスト
        private static System.Collections.Generic.List<Microsoft.Xna.Framework.Audio.Cue> playingSEList = new System.Collections.Generic.List<Cue>();
        /// 再生される音をすべて格納するリスト
        private static System.Collections.Generic.List<String> playSEList = new System.Collections.Generic.List<String>();

        /// 現在の音の情報
        private static string soundName;
        /// <summary>
        /// Loop count of the current track: 0 repeats forever, 1 plays once, and n plays n times.
        /// </summary>
        private static int soundLoop;
        private static bool soundFadeOutFlag;
        private static float soundVol;
        /// 次の音の情報
        private static Microsoft.Xna.Framework.Audio.Cue nextSoundCue;
        private static string nextSoundName;
        private static int nextSoundLoop;
        private static bool nextSoundFadeOutFlag;
        private static float nextSoundVol;

        /// <summary>
        /// Volume applied to the Sound category during a fade; lowered in update.
        /// </summary>
        private static float nowFadeOutVol;
        private static bool fadeOutingFlag;

        /// リソースファイルが初期化されたか
        private static bool initFlag = false;

        public static void init(String resourceName)
        {
            if (!initFlag)
            {
                // The argument is replaced here, so the All bank files are always loaded; the
                // banks are created only on the first call.
                resourceName = "All";
                audioEngine = new Microsoft.Xna.Framework.Audio.AudioEngine("Content/Audio/veldaria.xgs");
                seWaveBank = new Microsoft.Xna.Framework.Audio.WaveBank(audioEngine, "Content/Audio/" + resourceName + "_se.xwb");
                // Opened in memory: DesktopGL does not implement streaming wave banks.
                soundWaveBank = new Microsoft.Xna.Framework.Audio.WaveBank(audioEngine, "Content/Audio/" + resourceName + "_sound.xwb");
                soundBank = new Microsoft.Xna.Framework.Audio.SoundBank(audioEngine, "Content/Audio/" + resourceName + ".xsb");
                initFlag = true;
            }

            // Later calls keep the banks but drop the references to the current and queued track
            // and clear both effect lists.
            fadeOutingFlag = false;

            soundCue = null;
            nextSoundCue = null;

            playingSEList.Clear();
            playSEList.Clear();
        }

        /**
         *  毎ループごとに呼ぶ処理
         * すべてのCueオブジェクトはAudioEngine.Update()メソッドを定期的に（ゲームループごと、または一定の時間ごとに） 呼び出されない限りサウンドの再生が停止されます。
         */
        public static void update() {
            // Does nothing before init has created the engine.
            if (audioEngine != null) {
                audioEngine.Update();
            } else {
                return;
            }

            int i;

            //音が止まっているか調べる
            for (i = 0; i < playingSEList.Count; i++) {
                if (playingSEList[i].IsStopped) {
                    //止まっていればまとめていたものから削除する
                    playingSEList.RemoveAt(i);
                    // Stepping back keeps the element shifted into slot i from being skipped.
                    i--;    //一つ減ったのでカウンタを戻す
                }
            }

            Cue cue;
            //音の再生開始
            foreach (String name in playSEList)
            {
                // Effects queued since the last update start together; the queue holds each name
                // once, so a name starts at most once per frame.
                cue = soundBank.GetCue(name);
                playingSEList.Add(cue);
                cue.Play();
            }
            playSEList.Clear();

            if (fadeOutingFlag)
            {
                Microsoft.Xna.Framework.Audio.AudioCategory puref =
                    audioEngine.GetCategory("Sound");
                puref.SetVolume(nowFadeOutVol);
                // At 0.02 per frame, a fade from volume 1.0 takes 50 updates.
                nowFadeOutVol -= 0.02f;//音フェードアウトの速度の増減で調整可能

                // The old track ends when the volume reaches zero or it stops by itself. The
                // queued track then starts with its own volume set on the Sound category, which
                // otherwise stays at the faded level until the next playSound.
                if (nowFadeOutVol <= 0 || soundCue.IsStopped)
                {
                    fadeOutingFlag = false;
                    soundCue.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.AsAuthored);
                    soundCue = null;
                    if (nextSoundCue != null)
                    {
                        soundCue = nextSoundCue;
                        audioEngine.GetCategory("Sound").SetVolume(nextSoundVol);
                        soundName = nextSoundName;
                        soundLoop = nextSoundLoop;
                        soundFadeOutFlag = nextSoundFadeOutFlag;
                        soundVol = nextSoundVol;

                        soundCue.Play();

                        nextSoundCue = null;
                    }
                }
            }
            else if (soundCue != null && soundCue.IsStopped)
            {
                // Restarting takes a fresh cue from the sound bank. Loop 3 counts down to 2 and
                // then 1 across two replays, and the third stop clears the track; 0 is never
                // decremented, so it repeats forever.
                if (soundLoop != 1)
                {
                    if (soundLoop != 0)
                    {
                        soundLoop--;
                    }
                    soundCue = soundBank.GetCue(soundName);
                    soundCue.Play();
                }
                else
                {
                    soundCue = null;
                }
            }
        }

        public static void playSE(String name, bool overPlayFlag = true)
        {
            // すでに再生中の音は、再生しない
            if (!overPlayFlag)
            {
                // With overPlayFlag false, a cue of the same name still in playingSEList blocks
                // the request; stopped cues leave that list only in the next update.
                foreach (Microsoft.Xna.Framework.Audio.Cue cue in playingSEList)
                {
                    if (name == cue.Name)
                    {
                        return;
                    }
                }
            }

            if( !playSEList.Contains( name))
            {
                playSEList.Add(name);
            }
        }

        /**
         * 音を鳴らす
         */
        public static void playSound(String name, int loop, bool fadeout, float vol = 1.0f)
        {
            // Only a cue reporting IsPlaying is faded; a stopped or paused track is replaced at
            // once. Calling again during a fade replaces the queued track and restarts the fade
            // from soundVol.
            if (soundCue != null && soundCue.IsPlaying)
            {
                nextSoundCue = soundBank.GetCue(name);
                nextSoundName = name;
                nextSoundLoop = loop;
                nextSoundFadeOutFlag = fadeout;
                nextSoundVol = vol;
                nowFadeOutVol = soundVol;
                fadeOutingFlag = true;
            }
            else
            {
                soundCue = soundBank.GetCue(name);
                audioEngine.GetCategory("Sound").SetVolume(vol);
                soundName = name;
                soundLoop = loop;
                soundFadeOutFlag = fadeout;
                soundVol = vol;

                soundCue.Play();
            }
        }

        /**
         * 音を一時停止する
         */
        public static void pauseSound()
        {
            foreach (Microsoft.Xna.Framework.Audio.Cue cue in playingSEList)
            {
                if (!cue.IsStopped)
                {
                    cue.Pause();
                }
            }

            if (soundCue != null)
            {
                soundCue.Pause();
            }
        }

        /**
         * 一時停止を解除する
         */
        public static void resumeSound()
        {
            foreach (Microsoft.Xna.Framework.Audio.Cue cue in playingSEList)
            {
                if (cue.IsPaused)
                {
                    cue.Resume();
                }
            }

            if (soundCue != null)
            {
                soundCue.Resume();
            }
        }

        /**
         * 音を停止する
         */
        public static void stopSound()
        {
            // The pending track is dropped first, so a fade started here ends in silence.
            nextSoundCue = null;

            if (soundCue != null)
            {
                // Fades only if the current track was started with fadeout true; otherwise it
                // stops at once.
                if (soundFadeOutFlag)
                {
                    nowFadeOutVol = soundVol;
                    fadeOutingFlag = true;
                }
                else
                {
                    soundCue.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.AsAuthored);
                    soundCue = null;
                }
            }
        }
        /**
         * 音をすべて停止する
         */
        public static void stopAll()
        {
            foreach (Microsoft.Xna.Framework.Audio.Cue cue in playingSEList)
            {
                cue.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.AsAuthored);
            }
            if (soundCue != null)
            {
                soundCue.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.AsAuthored);
            }

            // Effects still waiting in playSEList are not cleared and will start on the next
            // update.
            playingSEList.Clear();
            soundCue = null;
            fadeOutingFlag = false;
        }

        /**
         * 片づけを行う
         */
        public static void dispose()
        {
            // 音を全部止める。
            stopAll();
        }
    }
}
