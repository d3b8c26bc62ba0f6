/*
 * Builds, animates and draws the 3D background for each stage number. init loads the stage's
 * textures and models, sets up the background planes, the camera and the starting scroll speed,
 * and sorts the timed StageInfo entries. Each frame the caller can pass an id to hook and then
 * calls update: the id may start a camera move, planes scroll, models spawn, move toward the
 * camera and are dropped, the white-out counter advances, and due StageInfo emitters launch
 * billboards taken from a shared pool. paint then draws the far plane, the ground plane,
 * background effects, the models, the overlay planes and the white overlay, in that order. release
 * returns live billboards to the pool and empties the lists so the next init can add its models
 * again.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using drarira.script;
using drarira.graphics;
using drarira.effect;
using Microsoft.Xna.Framework;
using drarira.posteffect;
using drarira.game_object;
using drarira.shooting_info;

namespace drarira.stage
{
	/// <summary>
	/// A single instance is reused across stages: the billboard pool survives every init, while
	/// modelInfoList is emptied only by release and by the stage 5 boss move.
	/// </summary>
	public class StageManager
	{

		/// <summary>
		/// Number of BillboardInfo objects allocated once for the pool. When all of them are in
		/// use, emitters skip the particles they cannot get, so this caps the live billboards of
		/// all StageInfo entries together.
		/// </summary>
		public const int CHACE_SIZE = 1000;

		//ステージ番号
		private int stage;

		//ステージの情報
		private List<StageInfo> stageInfoList = new List<StageInfo>();
		//アクティブなステージ情報
		private List<StageInfo> activeStageInfoList = new List<StageInfo>();

		//カメラ
		private Camera camera;

		//ビルボードのキャッシュ
		private Stack<BillboardInfo> billboardCache;

		//次の描画位置
		private int nowPos = 0;

		/// <summary>
		/// Offset added to the frame passed to update when matching StageInfo counters. It stays 0
		/// unless debugSkip sets it to the number of frames it replayed.
		/// </summary>
		private int initFrame = 0;

		//モデルリスト
		private Dictionary<string, Model> modelList = new Dictionary<string, Model>();

		//描画用エフェクト
		private AlphaTestEffect basicEffect;
		//3D頂点データ構造
		private VertexDeclaration vertexDeclaration;
		//乱数
		private Random random = new Random();

		/// <summary>
		/// Frame counter that drives the spawn intervals. Only stage 4 and 5 init reset it. Stages
		/// 1 and 3 advance it inside the spawn test, stage 2 and 4 once per frame, and stage 5 only
		/// while stageMode is 0 or 1.
		/// </summary>
		private int modelCounter;


		//イベント時に追加されるエフェクト
		private GameEffect[] runningEffect;


		//テクスチャ管理
		private Dictionary<string, Texture2D> texMap = new Dictionary<string, Texture2D>();


		//背景1
		private FieldInfo fieldInfo1 = new FieldInfo();
		//背景2
		private FieldInfo fieldInfo2 = new FieldInfo();
		//背景3
		private FieldInfo fieldInfo3 = new FieldInfo();
		//背景4
		private FieldInfo fieldInfo4 = new FieldInfo();
		//背景5
		private FieldInfo fieldInfo5 = new FieldInfo();

		//unique data list
		private List<ModelInfo> modelInfoList = new List<ModelInfo>();

		/// <summary>
		/// Scratch values for the camera move that is running; each move reseeds the slots it needs
		/// when cameraInit is set. Slot 1 is also read by the stage 2 and 3 spawn code as a
		/// sideways offset, so what a move leaves there shapes later spawns.
		/// </summary>
		private float[] cameraFVal = new float[10];
		/// <summary>
		/// Frame counts for camera moves. Slot 0 is reset by stage 2 init, cameraStage3MiddleBoss
		/// and cameraStage5Boss, but not by cameraStage2MiddleBoss, so that move's 500-frame budget
		/// counts from stage 2 init.
		/// </summary>
		private int[] cameraIVal = new int[10];


		/// <summary>
		/// Distance per frame that models travel toward negative Z. It also sets the vScroll speed
		/// of the planes. Camera moves rewrite it while they run.
		/// </summary>
		private float scrollSpeed;

		//カメラ演出
		private CameraFunc cameraFunc;
		//カメラ演出中？
		private int stageMode;
		//カメラ演出の初期化フラグ
		private bool cameraInit;

		//ホワイトアウト
		private int whiteAlphaCounter = -1;
		/// <summary>
		/// The three white-out phase lengths below are in frames: rising to full white, holding,
		/// then falling. whiteAlphaCounter is -1 when no white-out is running.
		/// </summary>
		private int whiteAlphaOutCount;
		private int whiteAlphaInCount;
		private int whiteAlphaStopCount;

		//ブルーム
		public BloomSettings bloomSetting;

		/// <summary>
		/// Must run before update or paint, since those read camera and the per-stage data set
		/// here. Stages 1 to 3 clear their lists first; stages 4 and 5 only add to them.
		/// </summary>
		public void init(int stage, ContentManager content)
		{
			// update and paint branch on this value; a number outside 1 to 5 matches no stage
			// branch here or in update.
			this.stage = stage;

			// The pool is built only on the first call, so later calls keep it and reuse
			// billboards that update or release pushed back.
			if (billboardCache == null)
			{
				billboardCache = new Stack<BillboardInfo>();
				for (int i = 0; i < CHACE_SIZE; i++)
				{
					BillboardInfo info = new BillboardInfo();
					billboardCache.Push(info);
				}
			}

			if (stage == 1)
			{
				// With 5 here, the vScroll value a below is -(5 * 0.009 / 5) = -0.009.
				scrollSpeed = 5;
				bloomSetting = BloomSettings.settings["background1_1"];

				// Replaces any camera left over from an earlier stage or from a camera move.
				camera = new Camera(new Vector3(0, 300, 0), new Vector3(0, -100, 200), Vector3.Up, MathHelper.ToRadians(45), 800, 600, 10, 15000, false);

				stageInfoList.Clear();
				modelList.Clear();
				activeStageInfoList.Clear();

				nowPos = 0;

				stageMode = 0;

				// Ground plane, drawn after fieldInfo4 and before the models. Because paintField
				// samples with LinearWrap, uLen 10 and vLen 5 repeat the texture 10 times across
				// the 11000 width and 5 times along the 25000 height.
				fieldInfo1.useFlag = true;
				fieldInfo1.tex = content.Load<Texture2D>("bgtest2");
				fieldInfo1.pos = new Vector3(0, 1000, 0);
				fieldInfo1.rotate = new Vector3(90, 0, 0);
				fieldInfo1.alpha = 1.0f;
				fieldInfo1.width = 11000;
				fieldInfo1.height = 25000;
				fieldInfo1.uLen = 10;
				fieldInfo1.vLen = 5;
				fieldInfo1.uScroll = new StateValue();
				fieldInfo1.vScroll = new StateValue();
				fieldInfo1.vScroll.startVal = 0;
				fieldInfo1.vScroll.a = -(scrollSpeed * 0.009f / 5.0f);
				fieldInfo1.vScroll.div = 3;
				fieldInfo1.divX = 32;
				fieldInfo1.divY = 32;
				fieldInfo1.waveCount = 1.0f;
				fieldInfo1.wavePow = 1.0f;
				fieldInfo1.waveSeed = 0.0f;
				fieldInfo1.waveSeedAdd = 0;

				// Second plane at alpha 0.3; paint draws it after the models, so it lies over
				// them.
				fieldInfo2.useFlag = true;
				fieldInfo2.tex = content.Load<Texture2D>("bgtest");
				fieldInfo2.pos = new Vector3(0, 100, 0);
				fieldInfo2.rotate = new Vector3(90, 0, 0);
				fieldInfo2.alpha = 0.3f;
				fieldInfo2.width = 11000;
				fieldInfo2.height = 25000;
				fieldInfo2.uLen = 15;
				fieldInfo2.vLen = 20;
				fieldInfo2.uScroll = new StateValue();
				fieldInfo2.vScroll = new StateValue();
				fieldInfo2.vScroll.startVal = 0;
				fieldInfo2.vScroll.a = -(scrollSpeed * 0.01f / 5.0f);
				fieldInfo2.vScroll.div = 3;
				fieldInfo2.divX = 32;
				fieldInfo2.divY = 32;
				fieldInfo2.waveCount = 1.0f;
				fieldInfo2.wavePow = 1.0f;
				fieldInfo2.waveSeed = 0.0f;
				fieldInfo2.waveSeedAdd = 0;

				// Backdrop drawn first. With divX and divY at 1, paintField builds 6 vertices and
				// 4 strip triangles, of which 2 are degenerate and 2 form the quad.
				fieldInfo4.useFlag = true;
				fieldInfo4.tex = content.Load<Texture2D>("sea05");
				fieldInfo4.pos = new Vector3(0, 0, 12510);
				fieldInfo4.rotate = new Vector3(0, 0, 0);
				fieldInfo4.alpha = 1.0f;
				fieldInfo4.width = 11000;
				fieldInfo4.height = 10000;
				fieldInfo4.uLen = 1;
				fieldInfo4.vLen = 1;
				fieldInfo4.uScroll = new StateValue();
				fieldInfo4.vScroll = new StateValue();
				fieldInfo4.divX = 1;
				fieldInfo4.divY = 1;
				fieldInfo4.waveCount = 1.0f;
				fieldInfo4.wavePow = 1.0f;
				fieldInfo4.waveSeed = 0.0f;
				fieldInfo4.waveSeedAdd = 0;

				// Set up but switched off; cameraStage1Boss turns it on and turns fieldInfo2 off.
				fieldInfo5.useFlag = false;
				fieldInfo5.tex = content.Load<Texture2D>("bgtest");
				fieldInfo5.pos = new Vector3(0, 0, 1);
				fieldInfo5.rotate = new Vector3(0, 0, 0);
				fieldInfo5.alpha = 0.1f;
				fieldInfo5.width = 11000;
				fieldInfo5.height = 10000;
				fieldInfo5.uLen = 100;
				fieldInfo5.vLen = 100;
				fieldInfo5.uScroll = new StateValue();
				fieldInfo5.vScroll = new StateValue();
				fieldInfo5.divX = 32;
				fieldInfo5.divY = 32;
				fieldInfo5.waveCount = 1.0f;
				fieldInfo5.wavePow = 1.0f;
				fieldInfo5.waveSeed = 0.0f;
				fieldInfo5.waveSeedAdd = 0;


				// Keys must match the modelName of every ModelInfo, because paint looks each model
				// up by indexer and a missing key throws.
				modelList.Add("iwa", content.Load<Model>("iwa"));
				modelList.Add("small_iwa", content.Load<Model>("small_iwa"));

				// Seeds 20 rocks at z = 300 * i, from 0 to 5700, so rocks already cover the depth
				// up to just short of the 6000 spawn depth used by update.
				for (int i = 0; i < 20; i++)
				{
					ModelInfo data = new ModelInfo();
					// NextDouble above 0.5 picks the small rock, so each kind comes up about half
					// the time.
					if (random.NextDouble() > 0.5)
					{
						data.modelName = "small_iwa";
						data.pos = new Vector3(rand(-1500, 1500), -400, 300 * i);
						data.scale.startVal = rand(0.3f, 1.0f);
						// The int cast truncates, so rand(0, 360) gives whole angles from 0 to
						// 359.
						data.rotateX = new StateValue((int)rand(0, 360));
						data.rotateY = new StateValue((int)rand(0, 360));
						data.rotateZ = new StateValue((int)rand(0, 360));
						data.moveRotateX = new StateValue(90);
						data.moveRotateY = new StateValue(0);
						data.moveRotateZ = new StateValue(0);
						data.moveSpeed.startVal = scrollSpeed;
						data.alpha.startVal = 1.0f;
						data.billboardFlag = false;
						modelInfoList.Add(data);
					} else
					{
						data.modelName = "iwa";
						data.pos = new Vector3(rand(-1500, 1500), -400, 300 * i);
						data.scale.startVal = rand(50, 100);
						data.moveRotateX = new StateValue(90);
						data.moveRotateY = new StateValue(0);
						data.moveRotateZ = new StateValue(0);
						data.moveSpeed.startVal = scrollSpeed;
						data.alpha.startVal = 1.0f;
						data.billboardFlag = false;
						modelInfoList.Add(data);
					}
				}


			}
			else if (stage == 2)
			{
				// Stage 2 moves models twice as fast as stage 1 at the start.
				scrollSpeed = 10;

				stageMode = 0;

				bloomSetting = BloomSettings.settings["background2"];

				camera = new Camera(new Vector3(0, 1000, 0), new Vector3(0, 0, 100), Vector3.Up, MathHelper.ToRadians(45), 800, 600, 10, 15000, false);

				stageInfoList.Clear();
				modelList.Clear();
				activeStageInfoList.Clear();

				nowPos = 0;

				fieldInfo1.useFlag = true;
				fieldInfo1.tex = content.Load<Texture2D>("stage2_grand_tex");
				fieldInfo1.pos = new Vector3(0, 1000, 0);
				fieldInfo1.rotate = new Vector3(90, 0, 0);
				fieldInfo1.alpha = 1.0f;
				fieldInfo1.width = 21000;
				fieldInfo1.height = 25000;
				fieldInfo1.uLen = 10;
				fieldInfo1.vLen = 5;
				fieldInfo1.uScroll = new StateValue();
				fieldInfo1.vScroll = new StateValue();
				fieldInfo1.vScroll.startVal = 0;
				// At speed 10 this is -(10 * 0.0003) = -0.003.
				fieldInfo1.vScroll.a = -(scrollSpeed * 0.0003f);
				fieldInfo1.vScroll.div = 3;
				fieldInfo1.divX = 32;
				fieldInfo1.divY = 32;
				fieldInfo1.waveCount = 1.0f;
				fieldInfo1.wavePow = 1.0f;
				fieldInfo1.waveSeed = 0.0f;
				fieldInfo1.waveSeedAdd = 0;

				fieldInfo4.useFlag = true;
				fieldInfo4.tex = content.Load<Texture2D>("mori_ita");
				fieldInfo4.pos = new Vector3(0, -2300, 12510);
				fieldInfo4.rotate = new Vector3(0, 0, 0);
				fieldInfo4.alpha = 1.0f;
				fieldInfo4.width = 21000;
				fieldInfo4.height = 13000;
				fieldInfo4.uLen = 1;
				fieldInfo4.vLen = 1;
				fieldInfo4.uScroll = new StateValue();
				fieldInfo4.vScroll = new StateValue();
				fieldInfo4.divX = 1;
				fieldInfo4.divY = 1;
				fieldInfo4.waveCount = 1.0f;
				fieldInfo4.wavePow = 1.0f;
				fieldInfo4.waveSeed = 0.0f;
				fieldInfo4.waveSeedAdd = 0;

				fieldInfo5.useFlag = false;

				// Two tree models and the fog model that update spawns in stage 2; all three are
				// drawn as camera-facing billboards.
				modelList.Add("stage2_tree1", content.Load<Model>("stage2_tree1"));
				modelList.Add("stage2_tree2", content.Load<Model>("stage2_tree2"));
				modelList.Add("kiri_model", content.Load<Model>("kiri_model"));


				// Starts the frame budget that cameraStage2MiddleBoss counts up to 500.
				cameraIVal[0] = 0;

			}
			else if (stage == 3)
			{
				scrollSpeed = 10;

				stageMode = 0;

				bloomSetting = BloomSettings.settings["background3"];

				camera = new Camera(new Vector3(0, 300, 0), new Vector3(0, -100, 200), Vector3.Up, MathHelper.ToRadians(55), 800, 600, 10, 15000, false);

				stageInfoList.Clear();
				modelList.Clear();
				activeStageInfoList.Clear();

				nowPos = 0;

				fieldInfo1.useFlag = true;
				fieldInfo1.tex = content.Load<Texture2D>("water-textures-2");
				fieldInfo1.pos = new Vector3(0, 1000, 0);
				fieldInfo1.rotate = new Vector3(90, 0, 0);
				fieldInfo1.alpha = 1.0f;
				fieldInfo1.width = 11000;
				fieldInfo1.height = 25000;
				fieldInfo1.uLen = 10;
				fieldInfo1.vLen = 5;
				fieldInfo1.uScroll = new StateValue();
				fieldInfo1.vScroll = new StateValue();
				fieldInfo1.vScroll.startVal = 0;
				// At speed 10 this is -(10 * 0.009 / 50) = -0.0018.
				fieldInfo1.vScroll.a = -(scrollSpeed * 0.009f / 50.0f);
				fieldInfo1.vScroll.div = 3;
				fieldInfo1.divX = 32;
				fieldInfo1.divY = 32;
				// This plane ripples: with waveCount 10 over divX 32, paintField steps 2π * 10 /
				// 32 ≈ 1.96 radians per column, and wavePow 20 lifts vertices by up to ±20.
				fieldInfo1.waveCount = 10f;
				fieldInfo1.wavePow = 20f;
				fieldInfo1.waveSeed = 0.0f;
				fieldInfo1.waveSeedAdd = 0.1f;

				fieldInfo2.useFlag = true;
				fieldInfo2.tex = content.Load<Texture2D>("water-textures-2");
				fieldInfo2.pos = new Vector3(0, 600, 0);
				fieldInfo2.rotate = new Vector3(90, 0, 0);
				fieldInfo2.alpha = 0.4f;
				fieldInfo2.width = 11000;
				fieldInfo2.height = 25000;
				fieldInfo2.uLen = 15;
				fieldInfo2.vLen = 20;
				fieldInfo2.uScroll = new StateValue();
				fieldInfo2.vScroll = new StateValue();
				fieldInfo2.vScroll.startVal = 0;
				fieldInfo2.vScroll.a = -(scrollSpeed * 0.01f / 50.0f);
				fieldInfo2.vScroll.div = 3;
				fieldInfo2.divX = 32;
				fieldInfo2.divY = 32;
				fieldInfo2.waveCount = 1.0f;
				fieldInfo2.wavePow = 1.0f;
				fieldInfo2.waveSeed = 0.0f;
				fieldInfo2.waveSeedAdd = 0;

				fieldInfo4.useFlag = true;
				fieldInfo4.tex = content.Load<Texture2D>("sea05");
				fieldInfo4.pos = new Vector3(0, 0, 12510);
				fieldInfo4.rotate = new Vector3(0, 0, 0);
				fieldInfo4.alpha = 1.0f;
				fieldInfo4.width = 11000;
				fieldInfo4.height = 10000;
				fieldInfo4.uLen = 1;
				fieldInfo4.vLen = 1;
				fieldInfo4.uScroll = new StateValue();
				fieldInfo4.vScroll = new StateValue();
				fieldInfo4.divX = 1;
				fieldInfo4.divY = 1;
				fieldInfo4.waveCount = 1.0f;
				fieldInfo4.wavePow = 1.0f;
				fieldInfo4.waveSeed = 0.0f;
				fieldInfo4.waveSeedAdd = 0;

				fieldInfo5.useFlag = false;
				fieldInfo5.tex = content.Load<Texture2D>("bgtest");
				fieldInfo5.pos = new Vector3(0, 0, 1);
				fieldInfo5.rotate = new Vector3(0, 0, 0);
				fieldInfo5.alpha = 0.1f;
				fieldInfo5.width = 11000;
				fieldInfo5.height = 10000;
				fieldInfo5.uLen = 100;
				fieldInfo5.vLen = 100;
				fieldInfo5.uScroll = new StateValue();
				fieldInfo5.vScroll = new StateValue();
				fieldInfo5.divX = 32;
				fieldInfo5.divY = 32;
				fieldInfo5.waveCount = 1.0f;
				fieldInfo5.wavePow = 1.0f;
				fieldInfo5.waveSeed = 0.0f;
				fieldInfo5.waveSeedAdd = 0;

				// Stage 3 spawns only this model.
				modelList.Add("hasira", content.Load<Model>("hasira"));

			}
			else if (stage == 4)
			{

				// Unlike stages 1 to 3, this branch neither clears stageInfoList, modelList and
				// activeStageInfoList nor resets nowPos and stageMode.
				camera = new Camera(new Vector3(0, 1700, 200), new Vector3(0, -400, 10000), Vector3.Up, MathHelper.ToRadians(75), 800, 600, 10, 15000, false);

				bloomSetting = BloomSettings.settings["background2"];

				modelCounter = 0;
				scrollSpeed = 150;

				// Dictionary.Add throws on a key that is already present, so modelList must have
				// been emptied first, by release or by a stage 1 to 3 init.
				modelList.Add("stage4_wakkakumo", content.Load<Model>("stage4_wakkakumo"));
				modelList.Add("kiri_model", content.Load<Model>("kiri_model"));


				fieldInfo4.useFlag = true;
				fieldInfo4.tex = content.Load<Texture2D>("stage4_back_tex");
				fieldInfo4.pos = new Vector3(0, 0, 12510);
				fieldInfo4.rotate = new Vector3(0, 0, 0);
				fieldInfo4.alpha = 1.0f;
				fieldInfo4.width = 50000;
				fieldInfo4.height = 50000;
				fieldInfo4.uLen = 1;
				fieldInfo4.vLen = 1;
				fieldInfo4.uScroll = new StateValue();
				fieldInfo4.vScroll = new StateValue();
				fieldInfo4.divX = 1;
				fieldInfo4.divY = 1;
				fieldInfo4.waveCount = 1.0f;
				fieldInfo4.wavePow = 1.0f;
				fieldInfo4.waveSeed = 0.0f;
				fieldInfo4.waveSeedAdd = 0;

			}
			else if (stage == 5)
			{

				// This camera has a tilted up vector; stage 5 update keeps rolling it around the
				// origin.
				camera = new Camera(new Vector3(-1545.004f, -5395.606f, 3784.206f), new Vector3(0, 6745.606f, 500), new Vector3(-0.1149f, 0.900869f, -0.4186085f), MathHelper.ToRadians(75), 800, 600, 10, 15000, false);

				bloomSetting = BloomSettings.settings["background2"];

				modelCounter = 0;

				stageMode = 0;
				scrollSpeed = 5;

				// Stage 5 update spawns the first book model once and the second one every 4700
				// frames.
				modelList.Add("stage5_rasen_book", content.Load<Model>("stage5_rasen_book"));
				modelList.Add("stage5_rasen_book2", content.Load<Model>("stage5_rasen_book2"));
				modelList.Add("kiri_model", content.Load<Model>("kiri_model"));


				fieldInfo4.useFlag = true;
				fieldInfo4.tex = content.Load<Texture2D>("stage4_back_tex");
				fieldInfo4.pos = new Vector3(0, 0, 12510);
				fieldInfo4.rotate = new Vector3(0, 0, 0);
				fieldInfo4.alpha = 1.0f;
				fieldInfo4.width = 50000;
				fieldInfo4.height = 50000;
				fieldInfo4.uLen = 1;
				fieldInfo4.vLen = 1;
				fieldInfo4.uScroll = new StateValue();
				fieldInfo4.vScroll = new StateValue();
				fieldInfo4.divX = 1;
				fieldInfo4.divY = 1;
				fieldInfo4.waveCount = 1.0f;
				fieldInfo4.wavePow = 1.0f;
				fieldInfo4.waveSeed = 0.0f;
				fieldInfo4.waveSeedAdd = 0;

			}


			//計算
			stageInfoList.Sort(delegate(StageInfo x, StageInfo y)
			{
				// Ascending counter order is required, because update's activation loop moves
				// nowPos forward and stops at the first entry whose counter is not due.
				return x.counter - y.counter;
			});

			//データ
			foreach (StageInfo info in stageInfoList)
			{
				// Resets each entry's run state so that it starts from initPos with zero life.
				info.nowPos = info.initPos;
				info.nowLife = 0;

				// Loads the texture of each 板ポリエミッター entry once. update indexes texMap by
				// modelName for every billboard it emits, so an entry missing here would throw.
				// texMap is kept across init calls until release, and ContainsKey prevents loading
				// a texture twice.
				if (info.modelName != null && info.modelName != "" && info.div == "板ポリエミッター" && !texMap.ContainsKey(info.modelName))
				{
					texMap[info.modelName] = content.Load<Texture2D>(info.modelName);
				}

			}//foreach


		}

		//フレーム：カウンタスキップ
		public void debugSkip(int frame, List<ScriptInfo> sl)
		{

			//script
			int counter = 0;
			// Replays frames 0 to frame - 1. For each frame it fires the background script entries
			// whose counter equals that frame and then runs update, so the background reaches the
			// state it would have at that frame.
			for (int i = 0; i < frame; i++)
			{
				//シナリオスクリプト
				for (int p = counter; p < sl.Count; p++)
				{
					// hook keeps only one id, so if two background entries share a counter, the
					// later one replaces the earlier before update(i) runs.
					if (sl[p].counter == i)
					{
						if (sl[p].div == "background")
						{
							hook(sl[p].id);
						}
					}
					else if (sl[p].counter > i)
					{
						// Stopping at the first later counter assumes sl is sorted by counter in
						// ascending order.
						break;
					}

					// The scan resumes at the last entry it examined. That entry does not fire
					// twice, because its counter can no longer equal the next, larger i.
					counter = p;
				}//for

				// Runs with initFrame still at its old value, so StageInfo entries are matched
				// against i itself.
				update(i);

			}//for


			// Later update calls add this offset, so StageInfo counters keep lining up with the
			// skipped-to timeline.
			initFrame = frame;

		}

		//フック
		public void hook(string hookId)
		{


			// Only the last id set before an update takes effect.
			this.hookId = hookId;

		}
		private string hookId = null;

		//更新処理
		public void update(int frame)
		{

			if (stage == 1)
			{
				// A hook applies only in the frame it was set, because hookId is reset to null at
				// the end of update. cameraInit makes the newly chosen camera move reset its
				// values on its first call.
				if (hookId != null)
				{
					cameraInit = true;

					// stageMode picks the rock spawn pattern used further down in this branch.
					if (hookId == ("cameraStage1MiddleBoss"))
					{
						cameraFunc = cameraStage1MiddleBoss;
						stageMode = 1;
					}
					else if (hookId == ("cameraStage1Boss"))
					{
						cameraFunc = cameraStage1Boss;
						stageMode = 2;
					}
				}

				// The move runs once per frame until it returns true. A new hook replaces a
				// running move and reseeds the shared cameraFVal slots.
				if (cameraFunc != null && cameraFunc())
				{
					cameraFunc = null;
				}

				// Steps the StateValues of each plane by one frame.
				fieldInfo1.action();
				fieldInfo2.action();
				fieldInfo3.action();
				fieldInfo4.action();
				fieldInfo5.action();

				// Rewritten every frame so the plane scroll follows scrollSpeed: 5 gives -0.009
				// and 10 gives -0.018.
				fieldInfo1.vScroll.speed1 = -(scrollSpeed * 0.009f / 5.0f);
				fieldInfo2.vScroll.speed1 = -(scrollSpeed * 0.004f / 5.0f);

				// The post-increment makes the first spawn happen at counter 0, then one every 60
				// frames.
				if ((modelCounter++) % 60 == 0)
				{
					ModelInfo data = new ModelInfo();

					float x = 0;
					// Mode 0 uses the full width from -1500 to 1500. Mode 1 puts 25% of rocks on
					// the right, from 300 to 1500, and the rest on the left. Mode 2 puts 5% at x =
					// -150 and the rest on the right.
					if (stageMode == 0)
					{
						x = rand(-1500, 1500);
					}
					else if (stageMode == 1)
					{
						if (rand(0, 4) > 3)
						{
							x = rand(300, 1500);
						}
						else
						{
							// rand with min above max still works: -300 + NextDouble * (-1200)
							// falls in (-1500, -300].
							x = rand(-300, -1500);
						}
					}
					else
					{
						if (rand(0, 20) > 19)
						{
							x = -150;
						}
						else
						{
							x = rand(300, 1500);
						}

					}

					if (random.NextDouble() > 0.5)
					{
						data.modelName = "small_iwa";
						// New rocks enter at depth 6000 and start almost transparent, with the
						// alpha StateValue set to run from 0.01 toward 1.
						data.pos = new Vector3(x, -400, 6000);
						data.scale.startVal = rand(0.3f, 1.0f);
						data.rotateX = new StateValue((int)rand(0, 360));
						data.rotateY = new StateValue((int)rand(0, 360));
						data.rotateZ = new StateValue((int)rand(0, 360));
						data.moveRotateX = new StateValue(90);
						data.moveRotateY = new StateValue(0);
						data.moveRotateZ = new StateValue(0);
						data.moveSpeed.startVal = scrollSpeed;
						data.billboardFlag = false;
						data.alpha.startVal = 0.01f;
						data.alpha.a = 0.05f;
						data.alpha.div = 2;
						data.alpha.endVal = 1;
						modelInfoList.Add(data);
					}
					else
					{
						data.modelName = "iwa";
						data.pos = new Vector3(x, -400, 6000);
						data.scale.startVal = 1;
						data.moveRotateX = new StateValue(90);
						data.moveRotateY = new StateValue(0);
						data.moveRotateZ = new StateValue(0);
						data.moveSpeed.startVal = scrollSpeed;
						data.alpha.startVal = 0.01f;
						data.alpha.a = 0.05f;
						data.alpha.div = 2;
						data.alpha.endVal = 1;
						modelInfoList.Add(data);
					}
				}

				// Removals are collected and done after the loop, because removing from a List
				// while a foreach runs over it throws InvalidOperationException.
				List<ModelInfo> deleteList = new List<ModelInfo>();
				foreach (ModelInfo data in modelInfoList)
				{
					// Writing scrollSpeed into moveSpeed.val each frame makes speed changes from
					// camera moves apply to models that already exist.
					data.moveSpeed.val = scrollSpeed;
					if (data.moveSpeed.val != 0)
					{
						// A yaw of 90 degrees turns (s, 0, 0) into (0, 0, -s), so each model moves
						// s units toward negative Z. For example, at speed 5 a rock spawned at
						// 6000 passes -1000 after 1400 frames.
						Vector3 v = Vector3.Transform(new Vector3(data.moveSpeed.val, 0, 0), Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(data.moveRotateX.val), MathHelper.ToRadians(data.moveRotateY.val), MathHelper.ToRadians(data.moveRotateZ.val)));
						data.pos.X += v.X;
						data.pos.Y += v.Y;
						data.pos.Z += v.Z;
					}

					data.rotateX.action();
					data.rotateY.action();
					data.rotateZ.action();
					data.moveRotateX.action();
					data.moveRotateY.action();
					data.moveRotateZ.action();
					data.moveSpeed.action();

					data.scale.action();

					data.alpha.action();

					// Models behind -1000 are dropped.
					if (data.pos.Z < -1000)
					{
						deleteList.Add(data);
					}
				}
				foreach (ModelInfo data in deleteList)
				{
					modelInfoList.Remove(data);
				}


			}
			else if (stage == 2)
			{

				if (hookId != null)
				{
					cameraInit = true;

					// In this stage the ground plane and the backdrop are the only planes stepped,
					// and stageMode chooses the tree spacing and the side offsets below.
					if (hookId == ("cameraStage2MiddleBoss"))
					{
						cameraFunc = cameraStage2MiddleBoss;
						stageMode = 1;
					}
					else if (hookId == ("cameraStage2Boss"))
					{
						cameraFunc = cameraStage2Boss;
						stageMode = 2;
					}
				}

				if (cameraFunc != null && cameraFunc())
				{
					cameraFunc = null;
				}


				fieldInfo1.action();
				fieldInfo4.action();
				// -(10 * 0.0003) = -0.003 at speed 10, and -0.006 at the speed of 20 that
				// cameraStage2MiddleBoss reaches.
				fieldInfo1.vScroll.speed1 = -(scrollSpeed * 0.0003f);

				modelCounter++;
				int div = 150;
				int div2 = 20;
				// Boss mode spawns fog every 30 frames and trees every 8, instead of every 150 and
				// 20.
				if (stageMode == 2)
				{
					div = 30;
					div2 = 8;
				}

				// Fog wins on shared multiples: at counter 300, 300 % 150 is 0, so no tree spawns
				// even though 300 % 20 is also 0.
				if ((modelCounter % div) == 0)
				{
					ModelInfo data = new ModelInfo();

					float x = rand(-3000, 3000);

					// The fog is a billboard with a random scale from 10 to 30.
					data.modelName = "kiri_model";
					data.pos = new Vector3(x, -1000, 12000);
					data.scale.startVal = rand(10, 30);
					data.moveRotateX = new StateValue(90);
					data.moveRotateY = new StateValue(0);
					data.moveRotateZ = new StateValue(0);
					data.moveSpeed.startVal = scrollSpeed;
					data.billboardFlag = true;
					data.alpha.startVal = 0.01f;
					data.alpha.a = 0.01f;
					data.alpha.div = 2;
					data.alpha.endVal = 1;
					modelInfoList.Add(data);
				}
				else if ((modelCounter % div2) == 0)
				{
					ModelInfo data = new ModelInfo();

					float x = 0;
					if (stageMode == 0)
					{
						// rand(0, 5) > 2 holds 60% of the time, so 60% of trees go right of the
						// road and 40% go left.
						if (rand(0, 5) > 2)
						{
							x = rand(1000, 3000);
						}
						else
						{
							x = rand(-1000, -3000);
						}
					}
					else if (stageMode == 1)
					{
						if (rand(0, 5) > 2)
						{
							// Adding cameraFVal[1] keeps new trees as far out as
							// cameraStage2MiddleBoss has pushed the existing ones.
							x = rand(1000, 3000) + cameraFVal[1];
						}
						else
						{
							x = rand(-1000, -3000) - cameraFVal[1];
						}
					} else if (stageMode == 2)
					{
						if (rand(0, 5) > 2)
						{
							x = rand(500, 3000) + cameraFVal[1];
						}
						else
						{
							x = rand(-500, -3000) - cameraFVal[1];
						}
					}

					if (rand(0, 5) > 2)
					{
						data.modelName = "stage2_tree1";
					} else
					{
						data.modelName = "stage2_tree2";
					}
					data.pos = new Vector3(x, -1000, 12000);
					data.scale.startVal = 15;
					data.moveRotateX = new StateValue(90);
					data.moveRotateY = new StateValue(0);
					data.moveRotateZ = new StateValue(0);
					data.moveSpeed.startVal = scrollSpeed;
					data.billboardFlag = true;
					data.alpha.startVal = 0.01f;
					data.alpha.a = 0.01f;
					data.alpha.div = 2;
					data.alpha.endVal = 1;
					modelInfoList.Add(data);
				}

				List<ModelInfo> deleteList = new List<ModelInfo>();
				foreach (ModelInfo data in modelInfoList)
				{

					// Models closer than 2000 switch once to a fade from 1 toward 0; changing
					// endVal to 0 makes the endVal == 1 test fail on later frames.
					if (data.pos.Z < 2000 && data.alpha.endVal == 1)
					{
						if (stageMode == 2)
						{
							data.alpha.a = -0.1f;
						}
						else
						{
							data.alpha.a = -0.1f;
						}
						data.alpha.startVal = 1.0f;
						data.alpha.div = 2;
						data.alpha.endVal = 0;
						data.alpha.init();
					}

					data.moveSpeed.val = scrollSpeed;
					if (data.moveSpeed.val != 0)
					{
						Vector3 v = Vector3.Transform(new Vector3(data.moveSpeed.val, 0, 0), Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(data.moveRotateX.val), MathHelper.ToRadians(data.moveRotateY.val), MathHelper.ToRadians(data.moveRotateZ.val)));
						data.pos.X += v.X;
						data.pos.Y += v.Y;
						data.pos.Z += v.Z;
					}

					data.rotateX.action();
					data.rotateY.action();
					data.rotateZ.action();
					data.moveRotateX.action();
					data.moveRotateY.action();
					data.moveRotateZ.action();
					data.moveSpeed.action();

					data.scale.action();

					data.alpha.action();

					if (data.pos.Z < -1000)
					{
						deleteList.Add(data);
					}

					// cameraLen holds the depth that paint sorts on to draw far models first.
					data.cameraLen = data.pos.Z;

				}


				foreach (ModelInfo data in deleteList)
				{
					modelInfoList.Remove(data);
				}


			}
			else if (stage == 3)
			{

				if (hookId != null)
				{
					cameraInit = true;

					if (hookId == ("cameraStage3MiddleBoss"))
					{
						// The middle-boss move leaves stageMode at 0, so spawning stays at every
						// 120 frames; only the boss hook switches to the 45-frame pattern.
						cameraFunc = cameraStage3MiddleBoss;
					}
					else if (hookId == ("cameraStage3Boss"))
					{
						cameraFunc = cameraStage3Boss;
						stageMode = 1;
					}
				}

				if (cameraFunc != null && cameraFunc())
				{
					cameraFunc = null;
				}

				fieldInfo1.action();
				fieldInfo2.action();
				fieldInfo4.action();
				fieldInfo5.action();

				// At speed 10 the ground plane scrolls at -(10 * 0.004 / 50) = -0.0008 per frame.
				fieldInfo1.vScroll.speed1 = -(scrollSpeed * 0.004f / 50.0f);
				fieldInfo2.vScroll.speed1 = -(scrollSpeed * 0.009f / 50.0f);


				if (stageMode == 0)
				{
					if ((modelCounter++) % 120 == 0)
					{
						ModelInfo data = new ModelInfo();

						float x = 0;
						if (rand(0, 5) > 2)
						{
							// Right-side pillars start at 1500 and left-side ones at -300, both
							// pushed out by cameraFVal[1].
							x = rand(1500, 4000) + cameraFVal[1];
						}
						else
						{
							x = rand(-300, -3000) - cameraFVal[1];
						}

						data.modelName = "hasira";
						data.pos = new Vector3(x, -1500, 12000);
						data.scale.startVal = rand(5, 10);
						data.rotateX = new StateValue((int)rand(-10, 10));
						data.rotateY = new StateValue((int)rand(-10, 10));
						data.rotateZ = new StateValue((int)rand(-10, 10));
						data.moveRotateX = new StateValue(90);
						data.moveRotateY = new StateValue(0);
						data.moveRotateZ = new StateValue(0);
						data.moveSpeed.startVal = scrollSpeed;
						data.billboardFlag = false;
						data.alpha.startVal = 0.01f;
						data.alpha.a = 0.01f;
						data.alpha.div = 2;
						data.alpha.endVal = 1;
						modelInfoList.Add(data);
					}
				}
				else
				{
					// After the boss hook, pillars come every 45 frames and closer to the centre,
					// from 400 or -400 outward.
					if ((modelCounter++) % 45 == 0)
					{
						ModelInfo data = new ModelInfo();

						float x = 0;
						if (rand(0, 5) > 2)
						{
							x = rand(400, 3000) + cameraFVal[1];
						}
						else
						{
							x = rand(-400, -3000) - cameraFVal[1];
						}

						data.modelName = "hasira";
						data.pos = new Vector3(x, -1500, 12000);
						data.scale.startVal = rand(5, 10);
						data.rotateX = new StateValue((int)rand(-10, 10));
						data.rotateY = new StateValue((int)rand(-10, 10));
						data.rotateZ = new StateValue((int)rand(-10, 10));
						data.moveRotateX = new StateValue(90);
						data.moveRotateY = new StateValue(0);
						data.moveRotateZ = new StateValue(0);
						data.moveSpeed.startVal = scrollSpeed;
						data.billboardFlag = false;
						data.alpha.startVal = 0.01f;
						data.alpha.a = 0.01f;
						data.alpha.div = 2;
						data.alpha.endVal = 1;
						modelInfoList.Add(data);
					}
				}

				List<ModelInfo> deleteList = new List<ModelInfo>();
				foreach (ModelInfo data in modelInfoList)
				{
					data.moveSpeed.val = scrollSpeed;
					if (data.moveSpeed.val != 0)
					{
						Vector3 v = Vector3.Transform(new Vector3(data.moveSpeed.val, 0, 0), Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(data.moveRotateX.val), MathHelper.ToRadians(data.moveRotateY.val), MathHelper.ToRadians(data.moveRotateZ.val)));
						data.pos.X += v.X;
						data.pos.Y += v.Y;
						data.pos.Z += v.Z;
					}

					data.rotateX.action();
					data.rotateY.action();
					data.rotateZ.action();
					data.moveRotateX.action();
					data.moveRotateY.action();
					data.moveRotateZ.action();
					data.moveSpeed.action();

					data.scale.action();

					data.alpha.action();

					if (data.pos.Z < -1000)
					{
						deleteList.Add(data);
					}
				}
				foreach (ModelInfo data in deleteList)
				{
					modelInfoList.Remove(data);
				}


			}
			else if (stage == 4)
			{

				if (hookId != null)
				{
					cameraInit = true;

					// Stage 4 reacts to the stage 2 hook ids and reuses the stage 2 camera moves.
					if (hookId == ("cameraStage2MiddleBoss"))
					{
						cameraFunc = cameraStage2MiddleBoss;
						stageMode = 1;
					}
					else if (hookId == ("cameraStage2Boss"))
					{
						cameraFunc = cameraStage2Boss;
						stageMode = 2;
					}
				}

				if (cameraFunc != null && cameraFunc())
				{
					cameraFunc = null;
				}

				// modelCounter starts at 0 in init and is increased after this test, so the effect
				// starts on the frame on which the counter equals
				// GameObjectManager.script.initFrame + 5.
				if ((modelCounter - GameObjectManager.script.initFrame) == 5)
				{
					EffectManager.effect("stage4_back_thunder", 400, 0, 10000, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
				}


				fieldInfo1.vScroll.speed1 = -(scrollSpeed * 0.0003f);

				modelCounter++;
				int div = 37;
				int div2 = 15;
				// Clouds come every 15 frames, and fog every 37 frames unless that frame is also a
				// multiple of 15: at 555 = 15 * 37, a cloud spawns.
				if ((modelCounter % div2) == 0)
				{
					ModelInfo data = new ModelInfo();

					float x = 0;

					data.modelName = "stage4_wakkakumo";
					data.pos = new Vector3(x, 0, 12000);
					data.scale.startVal = 15;
					data.moveRotateX = new StateValue(90);
					data.moveRotateY = new StateValue(0);
					data.moveRotateZ = new StateValue(0);
					// Clouds are flipped 180 degrees on X and start at 120 degrees on Z, with
					// rotateZ given a step value a of 1.5.
					data.rotateX = new StateValue((int)180);
					data.rotateZ = new StateValue((int)120);
					data.rotateZ.a = 1.5f;
					data.rotateZ.div = 3;


					data.moveSpeed.startVal = scrollSpeed;
					data.billboardFlag =  false;
					data.alpha.startVal = 0.01f;
					data.alpha.a = 0.01f;
					data.alpha.div = 2;
					// Clouds fade in only toward half opacity, and the fog below toward 0.3.
					data.alpha.endVal = 0.5f;
					modelInfoList.Add(data);
				}
				else if ((modelCounter % div) == 0)
				{
					ModelInfo data = new ModelInfo();

					float x = 0;

					data.modelName = "kiri_model";
					data.pos = new Vector3(x, -10000, 12000);
					data.scale.startVal = rand(60, 120);
					data.rotateZ = new StateValue((int)rand(0, 360));
					data.moveRotateX = new StateValue(90);
					data.moveRotateY = new StateValue(0);
					data.moveRotateZ = new StateValue(0);
					data.moveSpeed.startVal = scrollSpeed;
					data.billboardFlag = false;
					data.alpha.startVal = 0.01f;
					data.alpha.a = 0.01f;
					data.alpha.div = 2;
					data.alpha.endVal = 0.3f;
					modelInfoList.Add(data);
				}

				List<ModelInfo> deleteList = new List<ModelInfo>();
				foreach (ModelInfo data in modelInfoList)
				{
					// Fog closer than 4000 gets its alpha set to fade from 0.3 toward 0.
					if (data.pos.Z < 4000 && data.modelName == ("kiri_model"))
					{
						data.alpha.a = -0.05f;
						data.alpha.startVal = 0.3f;
						data.alpha.div = 2;
						data.alpha.endVal = 0;
						data.alpha.init();
					}

					// Fog always moves at 150 per frame, whatever scrollSpeed is.
					if (data.modelName == "kiri_model")
					{
						data.moveSpeed.val = 150;
					}
					else
					{
						data.moveSpeed.val = scrollSpeed;
					}

					if (data.moveSpeed.val != 0)
					{
						Vector3 v = Vector3.Transform(new Vector3(data.moveSpeed.val, 0, 0), Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(data.moveRotateX.val), MathHelper.ToRadians(data.moveRotateY.val), MathHelper.ToRadians(data.moveRotateZ.val)));
						data.pos.X += v.X;
						data.pos.Y += v.Y;
						data.pos.Z += v.Z;
					}

					data.rotateX.action();
					data.rotateY.action();
					data.rotateZ.action();
					data.moveRotateX.action();
					data.moveRotateY.action();
					data.moveRotateZ.action();
					data.moveSpeed.action();

					data.scale.action();

					data.alpha.action();

					if (data.pos.Z < -1000)
					{
						deleteList.Add(data);
					}

					data.cameraLen = data.pos.Z;

				}


				foreach (ModelInfo data in deleteList)
				{
					modelInfoList.Remove(data);
				}


			}
			else if (stage == 5)
			{

				if (hookId != null)
				{
					cameraInit = true;

					if (hookId == ("cameraStage5MiddleBoss"))
					{
						cameraFunc = cameraStage5MiddleBoss;
						stageMode = 1;
					}
					else if (hookId == ("cameraStage5Boss"))
					{
						cameraFunc = cameraStage5Boss;
						stageMode = 2;
					}
					else if (hookId == ("zeroBackChange"))
					{
						// This id starts a background effect without starting a camera move.
						EffectManager.effect("stage5_boss_back02", 1, 1, 1, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
					}
				}

				if (cameraFunc != null && cameraFunc())
				{
					cameraFunc = null;
				}

				// Mode 0 rolls the camera slowly about the origin, and mode 2 rolls it on all
				// three axes; mode 1 leaves the roll to the middle-boss move.
				if (stageMode == 0)
				{
					camera.rollCameraAroundOrigin(0, 0, 0.001f);
				}

				if (stageMode == 2)
				{
					camera.rollCameraAroundOrigin(0.005f, 0.0001f, 0.001f);
				}
				
				if ((modelCounter - GameObjectManager.script.initFrame) == 5)
				{
					// The returned effects are kept so that cameraStage5Boss can delete them if
					// they are still running.
					runningEffect = EffectManager.effect("stage5_particle", 400, 0, 10000, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
				}
				// In mode 2, models are neither spawned nor moved, and modelCounter stops.
				if (stageMode == 0 || stageMode == 1)
				{
					fieldInfo1.vScroll.speed1 = -(scrollSpeed * 0.0003f);

					modelCounter++;
					int div = 4700;
					// modelCounter is 1 on the first frame and 1 % 4700 == 1, so the second book
					// spawns then; on the second frame the counter is 2 and the first book spawns.
					// After that the second book comes back at 4701, 9401 and so on.
					if ((modelCounter % div) == 1 || modelCounter == 2)
					{
						ModelInfo data = new ModelInfo();

						float x = 0;

						if (modelCounter == 2)
						{
							data.modelName = "stage5_rasen_book";
						}
						else
						{
							data.modelName = "stage5_rasen_book2";
						}
						data.pos = new Vector3(x, 0, 17000);
						data.scale.startVal = 4;
						data.moveRotateX = new StateValue(90);
						data.moveRotateY = new StateValue(0);
						data.moveRotateZ = new StateValue(0);
						data.rotateX = new StateValue((int)270);
						data.rotateZ = new StateValue((int)0);
						data.rotateZ.a = -0.1f;
						data.rotateZ.div = 3;

						data.moveSpeed.startVal = scrollSpeed;
						data.billboardFlag = false;
						data.alpha.startVal = 255;

						modelInfoList.Add(data);
					}

					List<ModelInfo> deleteList = new List<ModelInfo>();
					foreach (ModelInfo data in modelInfoList)
					{
						data.moveSpeed.val = scrollSpeed;
						if (data.moveSpeed.val != 0)
						{
							Vector3 v = Vector3.Transform(new Vector3(data.moveSpeed.val, 0, 0), Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(data.moveRotateX.val), MathHelper.ToRadians(data.moveRotateY.val), MathHelper.ToRadians(data.moveRotateZ.val)));
							data.pos.X += v.X;
							data.pos.Y += v.Y;
							data.pos.Z += v.Z;
						}

						data.rotateX.action();
						data.rotateY.action();
						data.rotateZ.action();
						data.moveRotateX.action();
						data.moveRotateY.action();
						data.moveRotateZ.action();
						data.moveSpeed.action();

						data.scale.action();

						data.alpha.action();

						// Books are dropped only below -22000: at speed 5, a book spawned at 17000
						// takes 7800 frames to leave.
						if (data.pos.Z < -22000)
						{
							deleteList.Add(data);
						}

						data.cameraLen = data.pos.Z;


					}


					foreach (ModelInfo data in deleteList)
					{
						modelInfoList.Remove(data);
					}
				}

			}

			//ホワイトアウト

			if (whiteAlphaCounter >= 0)
			{
				// With the lengths the camera moves set (60 + 30 + 120), the counter runs for 210
				// frames and then goes back to -1.
				whiteAlphaCounter++;
				if (whiteAlphaCounter >= whiteAlphaOutCount + whiteAlphaStopCount + whiteAlphaInCount)
				{
					whiteAlphaCounter = -1;
				}
			}

			// Activation needs an exact match with initFrame + frame. Because the loop stops at
			// the first entry that does not match, entries are taken in sorted order only while
			// frames reach their counters one by one.
			while (stageInfoList.Count > nowPos && stageInfoList[nowPos].counter == (initFrame + frame))
			{
				activeStageInfoList.Add(stageInfoList[nowPos]);
				nowPos++;
			}

			//パーティクル的に
			for (int i = 0; i < activeStageInfoList.Count; i++)
			{
				StageInfo info = activeStageInfoList[i];

				//フェードイン＋寿命＋フェードアウト＞現在のライフ
				if (info.fadeIn + info.life + info.fadeOut <= info.nowLife && info.billboardInfoList.Count == 0)
				{
					// An entry ends only when its full life has passed and all of its billboards
					// are back in the pool. The i-- revisits the index that the removal shifted.
					activeStageInfoList.RemoveAt(i);
					i--;
				}
				else
				{

					//板ポリエミッター
					if (info.div == ("板ポリエミッター"))
					{

						//エミッターの間隔
						if (info.nowLife < info.fadeIn + info.life + info.fadeOut && (info.nowLife % info.emitterInterval) == 0)
						{
							// Bursts fire when nowLife is a multiple of emitterInterval and below
							// fadeIn + life + fadeOut, so emitterInterval must not be 0. For
							// example, 10 + 30 + 10 with interval 5 fires at nowLife 0, 5, ...,
							// 45, which is 10 bursts. This branch emits from a single point.
							if (info.emitterDiv == 1)
							{

								// Emission starts from initPos, not from nowPos.
								float x = info.initPos.X;
								float y = info.initPos.Y;
								float z = info.initPos.Z;

								float rotateX = info.moveRotateX.val;
								float rotateY = info.moveRotateY.val;
								float rotateZ = info.moveRotateZ.val;

								// Each burst emits emitterCount particles, each with its own
								// random spread.
								for (int j = 0; j < info.emitterCount; j++)
								{

									float initRotateX = rotateX;
									float initRotateY = rotateY;
									float initRotateZ = rotateZ;

									//ランダム角度
									if (info.emitterRandomDirection != 0)
									{
										// Each axis gets an offset drawn uniformly from [-R/2,
										// R/2), where R is emitterRandomDirection: with R = 30, up
										// to ±15 degrees.
										initRotateX += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
										initRotateY += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
										initRotateZ += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
									}


									Vector3 dRotate = new Vector3(initRotateX, initRotateY, initRotateZ);


									//使いまわし
									if (billboardCache.Count != 0)
									{

										// A particle is created only while the pool has objects;
										// with an empty pool it is skipped without notice.
										BillboardInfo binfo = billboardCache.Pop();

										// Requires that init loaded this texture into texMap; a
										// missing key throws.
										binfo.tex = texMap[info.modelName];
										//板ポリモーションめちゃエミッタモーションによって描画アニメ制御
										binfo.fadeIn = info.emitterFadeIn;
										binfo.life = info.emitterLife;
										binfo.fadeOut = info.emitterFadeOut;
										binfo.nowLife = 0;

										// Jitters the start position by up to ±emitterShake/2 on
										// each axis.
										binfo.nowPos.X = x + (float)(random.NextDouble() * info.emitterShake - info.emitterShake / 2);
										binfo.nowPos.Y = y + (float)(random.NextDouble() * info.emitterShake - info.emitterShake / 2);
										binfo.nowPos.Z = z + (float)(random.NextDouble() * info.emitterShake - info.emitterShake / 2);

										Vector3 d = new Vector3(1, 0, 0);
										// The direction is the unit X vector turned by the spread
										// angles, with X as yaw, Y as pitch and Z as roll, in
										// degrees; actionBillboard moves the billboard along it.
										d = Vector3.Transform(d, Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(dRotate.X), MathHelper.ToRadians(dRotate.Y), MathHelper.ToRadians(dRotate.Z)));

										binfo.dRotate = dRotate;
										binfo.d = d;
										binfo.uLen = info.uLen;
										binfo.vLen = info.vLen;
										binfo.alpha = info.alpha;

										binfo.billCurveFlag = info.billCurveFlag;
										binfo.billCurveDivCount = info.billCurveDivCount;
										binfo.billCurveLen = info.billCurveLen;
										binfo.billCurveCircleFlag = info.billCurveCircleFlag;

										// The emitter's motion curves are passed through copy to
										// the billboard's own StateValue fields.
										info.moveSpeed.copy(binfo.speed);
										info.rotateX.copy(binfo.rotateX);
										info.rotateY.copy(binfo.rotateY);
										info.rotateZ.copy(binfo.rotateZ);
										info.scale.copy(binfo.scale);
										info.uScroll.copy(binfo.uScroll);
										info.vScroll.copy(binfo.vScroll);
										binfo.billboardFlag = info.billboardFlag;

										// From here the billboard is advanced by the
										// actionBillboard loop below until its life runs out.
										info.billboardInfoList.Add(binfo);

									}
								}//エミッター発生数

							}//点エミッタ
							else if (info.emitterDiv == 2)
							{

								float x = info.initPos.X;
								float y = info.initPos.Y;
								float z = info.initPos.Z;

								float rotateX = info.moveRotateX.val;
								float rotateY = info.moveRotateY.val;
								float rotateZ = info.moveRotateZ.val;


								for (int j = 0; j < info.emitterCount; j++)
								{

									// Picks a random distance along a line of length
									// emitterLineLen, then turns it by the line angles.
									float px = ((float)(random.NextDouble() * info.emitterLineLen.val));
									Vector3 pos = new Vector3(px, 0, 0);
									Matrix m = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(info.emitterLineRotateX.val), MathHelper.ToRadians(info.emitterLineRotateY.val), MathHelper.ToRadians(info.emitterLineRotateZ.val));
									// m * translation rotates the point first and then moves it to
									// the emitter origin.
									pos = Vector3.Transform(pos, m * Matrix.CreateTranslation(new Vector3(x, y, z)));

									Vector3 dRotate = Vector3.Zero;


									float initRotateX = rotateX;
									float initRotateY = rotateY;
									float initRotateZ = rotateZ;

									//ランダム角度
									if (info.emitterRandomDirection != 0)
									{
										initRotateX += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
										initRotateY += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
										initRotateZ += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
									}



									dRotate = new Vector3(initRotateX, initRotateY, initRotateZ);


									//使いまわし
									if (billboardCache.Count != 0)
									{

										BillboardInfo binfo = billboardCache.Pop();

										binfo.tex = texMap[info.modelName];
										//板ポリモーションめちゃエミッタモーションによって描画アニメ制御
										binfo.fadeIn = info.emitterFadeIn;
										binfo.life = info.emitterLife;
										binfo.fadeOut = info.emitterFadeOut;
										binfo.nowLife = 0;

										binfo.nowPos.X = pos.X + (float)(random.NextDouble() * info.emitterShake - info.emitterShake / 2);
										binfo.nowPos.Y = pos.Y + (float)(random.NextDouble() * info.emitterShake - info.emitterShake / 2);
										binfo.nowPos.Z = pos.Z + (float)(random.NextDouble() * info.emitterShake - info.emitterShake / 2);

										Vector3 d = new Vector3(1, 0, 0);
										d = Vector3.Transform(d, Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(dRotate.X), MathHelper.ToRadians(dRotate.Y), MathHelper.ToRadians(dRotate.Z)));

										binfo.dRotate = dRotate;
										binfo.d = d;
										binfo.uLen = info.uLen;
										binfo.vLen = info.vLen;
										binfo.alpha = info.alpha;

										binfo.billCurveFlag = info.billCurveFlag;
										binfo.billCurveDivCount = info.billCurveDivCount;
										binfo.billCurveLen = info.billCurveLen;
										binfo.billCurveCircleFlag = info.billCurveCircleFlag;

										info.moveSpeed.copy(binfo.speed);
										info.rotateX.copy(binfo.rotateX);
										info.rotateY.copy(binfo.rotateY);
										info.rotateZ.copy(binfo.rotateZ);
										info.scale.copy(binfo.scale);
										info.uScroll.copy(binfo.uScroll);
										info.vScroll.copy(binfo.vScroll);
										binfo.billboardFlag = info.billboardFlag;

										info.billboardInfoList.Add(binfo);

									}
								}//エミッター発生数

							}//線エミッタ
							else if (info.emitterDiv == 3)
							{


								float x = info.initPos.X;
								float y = info.initPos.Y;
								float z = info.initPos.Z;

								float rotateX = info.moveRotateX.val;
								float rotateY = info.moveRotateY.val;
								float rotateZ = info.moveRotateZ.val;


								for (int j = 0; j < info.emitterCount; j++)
								{

									// Each particle gets a random angle around the circle, as in
									// GameEffect's circle emitter.
									float r = (float)(random.NextDouble() * 360);

									// With emitterOutside, particles start on the rim of the
									// circle; otherwise their distance from the centre is random
									// between 0 and the radius.
									float cdr = info.emitterCircleR.val;
									if (!info.emitterOutside)
									{
										cdr = ((float)(random.NextDouble() * info.emitterCircleR.val));
									}

									Vector3 pos = new Vector3(cdr, 0, 0);
									// Adding r to the circle's Z angle moves the start point
									// around the circle.
									Matrix m = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(info.emitterCircleRotateX.val), MathHelper.ToRadians(info.emitterCircleRotateY.val), MathHelper.ToRadians(info.emitterCircleRotateZ.val + r));
									pos = Vector3.Transform(pos, m * Matrix.CreateTranslation(new Vector3(x, y, z)));

									Vector3 dRotate = Vector3.Zero;

									//xzy:0, vのみ:1, xz:2, y:3, 設定値:星型:4, 花:5
									if (info.emitterDirectionDiv == 4 || info.emitterDirectionDiv == 5)
									{

										// Modes 4 and 5 aim each particle along its own angle on
										// the circle. Mode 4 adds 180 degrees on Z, which reverses
										// that direction.
										float cdrx = info.emitterCircleRotateX.val;
										float cdry = info.emitterCircleRotateY.val;
										float cdrz = info.emitterCircleRotateZ.val + r;

										if (info.emitterDirectionDiv == 4)
										{
											cdrz += 180;
										}

										//ランダム角度
										if (info.emitterRandomDirection != 0)
										{
											cdrx += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
											cdry += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
											cdrz += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
										}



										dRotate = new Vector3(cdrx, cdry, cdrz);

									}
									else
									{

										// Every other direction mode uses the emitter's moveRotate
										// angles, as the point and line emitters do.
										float initRotateX = rotateX;
										float initRotateY = rotateY;
										float initRotateZ = rotateZ;

										//ランダム角度
										if (info.emitterRandomDirection != 0)
										{
											initRotateX += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
											initRotateY += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
											initRotateZ += ((float)(random.NextDouble() * info.emitterRandomDirection - info.emitterRandomDirection / 2));
										}
										dRotate = new Vector3(initRotateX, initRotateY, initRotateZ);
									}

									//使いまわし
									if (billboardCache.Count != 0)
									{

										BillboardInfo binfo = billboardCache.Pop();

										binfo.tex = texMap[info.modelName];
										//板ポリモーションめちゃエミッタモーションによって描画アニメ制御
										binfo.fadeIn = info.emitterFadeIn;
										binfo.life = info.emitterLife;
										binfo.fadeOut = info.emitterFadeOut;
										binfo.nowLife = 0;

										binfo.nowPos.X = pos.X + (float)(random.NextDouble() * info.emitterShake - info.emitterShake / 2);
										binfo.nowPos.Y = pos.Y + (float)(random.NextDouble() * info.emitterShake - info.emitterShake / 2);
										binfo.nowPos.Z = pos.Z + (float)(random.NextDouble() * info.emitterShake - info.emitterShake / 2);

										Vector3 d = new Vector3(1, 0, 0);
										d = Vector3.Transform(d, Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(dRotate.X), MathHelper.ToRadians(dRotate.Y), MathHelper.ToRadians(dRotate.Z)));

										binfo.dRotate = dRotate;
										binfo.d = d;
										binfo.uLen = info.uLen;
										binfo.vLen = info.vLen;
										binfo.alpha = info.alpha;

										binfo.billCurveFlag = info.billCurveFlag;
										binfo.billCurveDivCount = info.billCurveDivCount;
										binfo.billCurveLen = info.billCurveLen;
										binfo.billCurveCircleFlag = info.billCurveCircleFlag;

										info.moveSpeed.copy(binfo.speed);
										info.rotateX.copy(binfo.rotateX);
										info.rotateY.copy(binfo.rotateY);
										info.rotateZ.copy(binfo.rotateZ);
										info.scale.copy(binfo.scale);
										info.uScroll.copy(binfo.uScroll);
										info.vScroll.copy(binfo.vScroll);
										binfo.billboardFlag = info.billboardFlag;

										info.billboardInfoList.Add(binfo);

									}
								}//エミッター発生数

							}//面エミッタ
						}

						//板ポリ
						//残っているビルボードを判定
						for (int j = 0; j < info.billboardInfoList.Count; j++)
						{
							BillboardInfo info2 = info.billboardInfoList[j];

							// A finished billboard goes back to the pool and leaves the list; the
							// j-- revisits the index that the removal shifted.
							if (actionBillboard(info2))
							{
								//キャッシュに保存
								billboardCache.Push(info2);

								//アクティブから削除
								info.billboardInfoList.RemoveAt(j);
								j--;
							}
						}

					}
					// nowLife keeps counting after bursts stop, so that the removal test above can
					// succeed once the billboards are gone.
					info.nowLife++;
				}
			}


			// Runs after this frame's camera move, so paint sees the updated view.
			camera.update();

			hookId = null;
		}

		//板ポリ更新
		public bool actionBillboard(BillboardInfo bi)
		{

			// Moves with the speed from before this frame's speed.action, and the StateValues
			// advance even on the call that reports the end.
			bi.nowPos = bi.nowPos + bi.d * bi.speed.val;

			bi.speed.action();
			bi.scale.action();
			bi.rotateX.action();
			bi.rotateY.action();
			bi.rotateZ.action();
			bi.uScroll.action();
			bi.vScroll.action();


			// Returns true once nowLife reaches the total: with 5 + 10 + 5, the first 20 calls
			// return false and the 21st returns true.
			if (bi.nowLife >= bi.fadeIn + bi.life + bi.fadeOut)
			{
				return true;
			}

			bi.nowLife++;
			return false;
		}

		//描画
		public void paint(GraphicsDevice graphicsDevice, VertexEffectManager backgroundEffectManager)
		{

			// Created on the first paint, because it needs the GraphicsDevice; it is used only for
			// the planes in paintField.
			if (basicEffect == null)
			{
				basicEffect = new AlphaTestEffect(graphicsDevice);
			}
			if (vertexDeclaration == null)
			{
				vertexDeclaration = VertexPositionColorTexture.VertexDeclaration;
			}

			//クリア
			graphicsDevice.Clear(Color.Black);

			// Stage 1 draws opaque with every pixel passing the alpha test; the other stages blend
			// and discard pixels whose alpha is 0.
			if (stage == 1)
			{
				graphicsDevice.BlendState = BlendState.Opaque;
				basicEffect.AlphaFunction = CompareFunction.Always;
			}
			else
			{
				graphicsDevice.BlendState = BlendState.NonPremultiplied;
				basicEffect.AlphaFunction = CompareFunction.Greater;

				//モデルを遠い順に並び替える
				modelInfoList.Sort(delegate(ModelInfo x, ModelInfo y)
				{
					// Sorts by descending cameraLen so far models draw first. The int cast makes
					// depth differences under 1 count as equal.
					return (int)(y.cameraLen - x.cameraLen);
				});
			}
			graphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
			graphicsDevice.DepthStencilState = DepthStencilState.Default;

			//描画の状態
			basicEffect.VertexColorEnabled = true;
			// The plane effect shares the camera matrices with the models drawn below.
			basicEffect.View = camera.view;
			basicEffect.Projection = camera.projection;

			//フォグ
			basicEffect.FogEnabled = false;
			basicEffect.FogColor = Vector3.One;
			basicEffect.FogStart = 2500;
			basicEffect.FogEnd = 3200;

			// The backdrop goes first and the ground plane after it, so the ground covers the
			// backdrop where they overlap.
			paintField(graphicsDevice, fieldInfo4);

			paintField(graphicsDevice, fieldInfo1);



			if (stage == 4)
			{
				// The background effects are drawn here, between the planes and the models. The
				// cull and depth states are set again afterwards so the models draw with the
				// settings above; their blend is set before the model loop.
				backgroundEffectManager.camera = camera;
				backgroundEffectManager.end();

				graphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
				graphicsDevice.DepthStencilState = DepthStencilState.Default;

			}
			else if (stage == 5)
			{
				backgroundEffectManager.camera = camera;
				backgroundEffectManager.end();

				graphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
				graphicsDevice.DepthStencilState = DepthStencilState.Default;

			}

			// Models keep the content's premultiplied textures and BasicEffect's premultiplied Alpha.
			if (stage != 1) graphicsDevice.BlendState = BlendState.AlphaBlend;
			// Each model is drawn with the alpha and transforms of its entry, in the sorted order.
			foreach (ModelInfo data in modelInfoList)
			{
				Model model = modelList[data.modelName];
				foreach (ModelMesh mesh in model.Meshes)
				{
					foreach (BasicEffect effect in mesh.Effects)
					{
						if (data.billboardFlag)
						{
							// The inverse view with its translation removed is a pure rotation
							// that turns the model to face the camera; it is then scaled and moved
							// to pos.
							Matrix matrix = Matrix.Invert(camera.view);
							matrix.M14 = 0;
							matrix.M24 = 0;
							matrix.M34 = 0;
							matrix.M41 = 0;
							matrix.M42 = 0;
							matrix.M43 = 0;
							matrix.M44 = 1;
							effect.World = Matrix.CreateScale(data.scale.val) * matrix * Matrix.CreateTranslation(data.pos);
						}
						else
						{
							// Scaled first, then turned by the rotate StateValues, then moved to
							// pos.
							effect.World = Matrix.CreateScale(data.scale.val) * Matrix.CreateRotationX(MathHelper.ToRadians(data.rotateX.val)) * Matrix.CreateRotationX(MathHelper.ToRadians(data.rotateY.val)) * Matrix.CreateRotationZ(MathHelper.ToRadians(data.rotateZ.val)) * Matrix.CreateTranslation(data.pos);
						}
						effect.View = camera.view;
						effect.Projection = camera.projection;
						// The fade-in and fade-out values set in update reach the model here.
						effect.Alpha = data.alpha.val;
					}
					// Draws once per mesh, after every effect of that mesh has been set up.
					mesh.Draw();
				}
			}

			//背景エフェクト

			graphicsDevice.BlendState = BlendState.NonPremultiplied;
			// Planes drawn after the models use straight alpha and skip pixels with alpha 0.
			basicEffect.AlphaFunction = CompareFunction.Greater;

			paintField(graphicsDevice, fieldInfo2);
			paintField(graphicsDevice, fieldInfo5);

			//ホワイトアウト
			if (whiteAlphaCounter >= 0)
			{

				int alpha = 0;
				if (whiteAlphaCounter < whiteAlphaOutCount)
				{
					// Rising phase: with 60 frames, counter 30 gives 255 * 30 / 60 = 127 in
					// integer math.
					alpha = 255 * whiteAlphaCounter / whiteAlphaOutCount;
				}
				else if (whiteAlphaCounter < whiteAlphaOutCount + whiteAlphaStopCount)
				{
					alpha = 255;
				} else if (whiteAlphaCounter < whiteAlphaOutCount + whiteAlphaStopCount + whiteAlphaInCount)
				{
					// Falling phase: with 60, 30 and 120, counter 100 gives 255 - 255 * 10 / 120 =
					// 255 - 21 = 234.
					alpha = 255 - 255 * (whiteAlphaCounter - whiteAlphaOutCount - whiteAlphaStopCount) / whiteAlphaInCount;
				}

				if (whiteAlphaCounter != -1)
				{
					Sprite2D.begin(1);

					// A white image stretched over the whole screen, centred, with the computed
					// alpha.
					Sprite2D.drawImage(image.GameImageSourceMap.master.get("masterWhite").image, manager.GameManager.screenWidth / 2f, manager.GameManager.screenHeight / 2f, 0, 0, manager.GameManager.screenWidth, manager.GameManager.screenHeight, 255, 255, 255, (byte)alpha, 0, 0, 0, 1, 1);

					Sprite2D.end();
				}
			}


		}

		//背景の板ポリ描画
		private void paintField(GraphicsDevice graphicsDevice, FieldInfo info)
		{
			// Planes whose useFlag is off are skipped; camera moves switch these flags.
			if (!info.useFlag)
			{
				return;
			}

			// Each column strip has 1 leading duplicate, 2 vertices per row and 3 closing
			// vertices, so divX * (2 * divY + 4) vertices in all; with 32 by 32 that is 2176.
			VertexPositionColorTexture[] vertices = new VertexPositionColorTexture[info.divY * info.divX * 2 + info.divX * 4];

			// The Y of pos is negated before the translation is built.
			Vector3 pos = new Vector3(info.pos.X, -info.pos.Y, info.pos.Z);
			// The plane is rotated about X, then Y, then Z, in degrees, and then moved.
			Matrix world = Matrix.CreateRotationX(MathHelper.ToRadians(info.rotate.X)) * Matrix.CreateRotationY(MathHelper.ToRadians(info.rotate.Y)) * Matrix.CreateRotationZ(MathHelper.ToRadians(info.rotate.Z)) * Matrix.CreateTranslation(pos);

			float width = info.width;
			float height = info.height;

			basicEffect.World = world;
			basicEffect.Texture = info.tex;
			// Wrap sampling lets u and v grow past 1 as they scroll and tile the texture.
			graphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

			foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
			{
				pass.Apply();

				// Each cell spans width / divX by height / divY, and its texture range is split
				// the same way.
				float cellWidth = width / info.divX;
				float cellHeight = height / info.divY;
				float cellU = info.uLen / info.divX;
				float cellV = info.vLen / info.divY;
				Color color = new Color(1.0f, 1.0f, 1.0f, info.alpha);

				bool firstFlag = true;
				int count = 0;

				//波の刻み
				float waveStepX = MathHelper.TwoPi * info.waveCount / info.divX;
				// Across the plane the wave covers waveCount full periods in each direction; the
				// phase of a vertex is waveSeed + waveStepX * column + waveStepY * row.
				float waveStepY = MathHelper.TwoPi * info.waveCount / info.divY;

				for (int i = 0; i < info.divX; i++)
				{
					// Every column opens a new strip segment, so its first vertex is written
					// twice.
					firstFlag = true;

					float x1 = -(width / 2) + cellWidth * i;
					float x2 = -(width / 2) + cellWidth * (i + 1);
					float u1 = info.uScroll.val + cellU * i;
					float u2 = info.uScroll.val + cellU * (i + 1);
					float wave1 = info.waveSeed + waveStepX * i;
					float wave2 = info.waveSeed + waveStepX * (i + 1);

					float z1;
					float z2;

					for (int j = 0; j < info.divY; j++)
					{
						float y = height / 2 - cellHeight * j;
						float v = info.vScroll.val + cellV * j;
						z1 = (float)Math.Sin(waveStepY * j + wave1) * info.wavePow;
						z2 = (float)Math.Sin(waveStepY * j + wave2) * info.wavePow;

						//ストリップの継ぎ目
						if (firstFlag)
						{
							// The repeated first vertex, together with the repeated last vertex of
							// the previous column, forms degenerate triangles that join the
							// columns into one strip.
							vertices[count].Color = color;
							vertices[count].Position = new Vector3(x1, y, z1);
							vertices[count].TextureCoordinate = new Vector2(u1, v);
							count++;
							firstFlag = false;
						}

						vertices[count].Color = color;
						vertices[count].Position = new Vector3(x1, y, z1);
						vertices[count].TextureCoordinate = new Vector2(u1, v);
						count++;

						vertices[count].Color = color;
						vertices[count].Position = new Vector3(x2, y, z2);
						vertices[count].TextureCoordinate = new Vector2(u2, v);
						count++;
					}

					// Closes the column with the bottom edge of its last row.
					float lastY = height / 2 - cellHeight * info.divY;
					float lastV = info.vScroll.val + cellV * info.divY;
					z1 = (float)Math.Sin(waveStepY * info.divY + wave1) * info.wavePow;
					z2 = (float)Math.Sin(waveStepY * info.divY + wave2) * info.wavePow;

					vertices[count].Color = color;
					vertices[count].Position = new Vector3(x1, lastY, z1);
					vertices[count].TextureCoordinate = new Vector2(u1, lastV);
					count++;

					vertices[count].Color = color;
					vertices[count].Position = new Vector3(x2, lastY, z2);
					vertices[count].TextureCoordinate = new Vector2(u2, lastV);
					count++;

					// The closing vertex is repeated so that the jump to the next column produces
					// zero-area triangles.
					vertices[count].Color = color;
					vertices[count].Position = new Vector3(x2, lastY, z2);
					vertices[count].TextureCoordinate = new Vector2(u2, lastV);
					count++;
				}

				// A strip of count vertices holds count - 2 triangles, the degenerate joins
				// included.
				graphicsDevice.DrawUserPrimitives<VertexPositionColorTexture>(PrimitiveType.TriangleStrip, vertices, 0, count - 2);
			}
		}

		/// <summary>
		/// Zooms and rolls the camera with values that shrink each frame, and raises scrollSpeed
		/// from the starting 5 toward 10. It returns true when the X roll has nearly died out.
		/// </summary>
		private bool cameraStage1MiddleBoss()
		{

			if (cameraInit)
			{
				//X:x, Y:y, Z:z, val:zoom
				cameraFVal[0] = 0.0045f;
				cameraFVal[1] = -4;
				cameraFVal[2] = -2;
				cameraFVal[3] = 1;
				cameraFVal[4] = 5;
				cameraInit = false;
			}

			// Lerp toward 0 with t 0.005 multiplies the value by 0.995 each frame, so the zoom
			// step fades off.
			cameraFVal[0] = MathHelper.Lerp(cameraFVal[0], 0, 0.005f);
			camera.zoom(cameraFVal[0]);

			cameraFVal[1] = MathHelper.Lerp(cameraFVal[1], 0, 0.01f);
			cameraFVal[2] = MathHelper.Lerp(cameraFVal[2], 0, 0.01f);
			cameraFVal[3] = MathHelper.Lerp(cameraFVal[3], 0, 0.01f);
			camera.rollCamera(cameraFVal[1] / 300, cameraFVal[2] / 300, cameraFVal[3] / 300);

			// Each frame closes 1% of the gap to 10, and scrollSpeed takes the new value.
			cameraFVal[4] = MathHelper.Lerp(cameraFVal[4], 10, 0.01f);
			scrollSpeed = cameraFVal[4];

			// Starting at -4 and shrinking 1% per frame, the value passes -0.05 after about 436
			// frames.
			if (cameraFVal[1] > -0.05f)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Starts a white-out, rolls and zooms for 70 frames, then replaces the camera, speeds up,
		/// swaps the overlay planes and changes the bloom setting.
		/// </summary>
		private bool cameraStage1Boss()
		{

			if (cameraInit)
			{
				//X:x, Y:y, Z:z, val:zoom
				cameraFVal[0] = -0.02f;
				cameraFVal[1] = 8;
				cameraFVal[2] = 4;
				cameraFVal[3] = -2;
				cameraFVal[4] = scrollSpeed;
				
				cameraFVal[5] = 0;

				//ホワイトアウト
				whiteAlphaOutCount = 60;
				whiteAlphaInCount = 120;
				whiteAlphaStopCount = 30;
				whiteAlphaCounter = 0;
				// The ShootingInfo white-out starts only when that counter is idle, so one already
				// running is not restarted.
				if (ShootingInfo.whiteAlphaCounter == -1)
				{
					ShootingInfo.whiteAlphaInCount = 120;
					ShootingInfo.whiteAlphaOutCount = 60;
					ShootingInfo.whiteAlphaStopCount = 30;
					ShootingInfo.whiteAlphaVal = -ShootingInfo.whiteAlphaBaseVal;
					ShootingInfo.whiteAlphaCounter = 0;
				}

				cameraInit = false;

			}

			// The pre-increment makes this fire on the 71st call. The local white-out counter is
			// then 71, inside the hold phase from 60 to 89, so the cut happens while the overlay
			// is at full 255.
			if (++cameraFVal[5] > 70)
			{

				camera = new Camera(new Vector3(-2.921719f, -415.8898f, -0.1433716f), new Vector3(17.30374f, 4.144562f, 98.40437f), new Vector3(0.1780474f, 0.9813375f, -0.07263947f), 0.5061454f, 800, 600, 0.001f, 200000, false);

				scrollSpeed = 20;

				// The swap puts fieldInfo5 in place of fieldInfo2 as the plane drawn over the
				// models.
				fieldInfo2.useFlag = false;
				fieldInfo5.useFlag = true;

				bloomSetting = BloomSettings.settings["background1_2"];


				return true;
			}
			cameraFVal[0] = MathHelper.Lerp(cameraFVal[0], 0, 0.005f);
			camera.zoom(cameraFVal[0]);

			cameraFVal[1] = MathHelper.Lerp(cameraFVal[1], 0, 0.01f);
			cameraFVal[2] = MathHelper.Lerp(cameraFVal[2], 0, 0.01f);
			cameraFVal[3] = MathHelper.Lerp(cameraFVal[3], 0, 0.01f);
			camera.rollCamera(cameraFVal[1] / 300, cameraFVal[2] / 300, cameraFVal[3] / 300);
			return false;
		}

		/// <summary>
		/// For 180 frames it moves the camera along Y by a shrinking step. Until the 500-frame
		/// budget runs out, it pushes the non-fog models outward, adds up the push in cameraFVal[1]
		/// and raises scrollSpeed toward 20.
		/// </summary>
		private bool cameraStage2MiddleBoss()
		{

			if (cameraInit)
			{
				//X:x, Y:y, Z:z,
				cameraFVal[0] = 3;
				cameraFVal[1] = 0;
				cameraFVal[2] = -2;
				cameraFVal[3] = 0;
				cameraFVal[4] = 20;
				cameraFVal[5] = scrollSpeed;

				cameraInit = false;
			}

			// The step starts at 20 and is multiplied by 0.992 before each of the 180 moves, about
			// 1900 units in total.
			if (cameraFVal[3]++ < 180)
			{
				cameraFVal[4] = MathHelper.Lerp(cameraFVal[4], 0, 0.008f);
				camera.move(0, cameraFVal[4], 0);
			}

			// The budget counts from stage 2 init, so a second run of this move returns true at
			// once.
			if (cameraIVal[0] < 500)
			{

				if (cameraIVal[0] > 450)
				{
					cameraFVal[0] = MathHelper.Lerp(cameraFVal[0], 0, 0.01f);
				}
				cameraFVal[1] += cameraFVal[0];
				// Models with positive X go right and the others go left. By the end,
				// cameraFVal[1] has reached about 1470: 451 frames at 3, then 49 decaying steps.
				foreach (ModelInfo info in modelInfoList)
				{
					if (info.modelName != "kiri_model")
					{
						if (info.pos.X > 0)
						{
							info.pos.X += cameraFVal[0];
						}
						else
						{
							info.pos.X -= cameraFVal[0];
						}
					}
				}

				cameraIVal[0]++;
			}
			else
			{
				return true;
			}

			// scrollSpeed moves 1% closer to 20 each frame.
			cameraFVal[5] = MathHelper.Lerp(cameraFVal[5], 20, 0.01f);
			scrollSpeed = cameraFVal[5];

			return false;
		}
		/// <summary>
		/// Starts a white-out with the same roll and zoom pattern as cameraStage1Boss, then
		/// replaces the camera, sets speed 60 and moves the side models back in.
		/// </summary>
		private bool cameraStage2Boss()
		{

			if (cameraInit)
			{
				//X:x, Y:y, Z:z
				cameraFVal[0] = -0.02f;
				cameraFVal[1] = 8;
				cameraFVal[2] = 4;
				cameraFVal[3] = -2;
				cameraFVal[4] = scrollSpeed;
				
				cameraFVal[5] = 0;

				//ホワイトアウト
				whiteAlphaOutCount = 60;
				whiteAlphaInCount = 120;
				whiteAlphaStopCount = 30;
				whiteAlphaCounter = 0;
				if (ShootingInfo.whiteAlphaCounter == -1)
				{
					ShootingInfo.whiteAlphaInCount = 120;
					ShootingInfo.whiteAlphaOutCount = 60;
					ShootingInfo.whiteAlphaStopCount = 30;
					ShootingInfo.whiteAlphaVal = -ShootingInfo.whiteAlphaBaseVal;
					ShootingInfo.whiteAlphaCounter = 0;
				}

				cameraInit = false;

			}

			// The post-increment makes this fire on the 72nd call, when the local white-out
			// counter is 72, still in the full-white hold.
			if (cameraFVal[5]++ > 70)
			{

				camera = new Camera(new Vector3(0, 500, 0), new Vector3(0, 0, 100), Vector3.Up, MathHelper.ToRadians(45), 800, 600, 10, 15000, false);
				scrollSpeed = 60;


				// After 71 decays, cameraFVal[0] is about -0.014 and cameraFVal[1] about 3.9, so
				// each side model moves about 3.9 toward the centre.
				foreach (ModelInfo info in modelInfoList)
				{
					if (info.modelName != "kiri_model")
					{
						if (info.pos.X > 0)
						{
							info.pos.X += (cameraFVal[0] - cameraFVal[1]);
						}
						else
						{
							info.pos.X -= (cameraFVal[0] - cameraFVal[1]);
						}
					}
				}

				camera.zoom(0.4f);
				// Zeroing this removes the sideways offset from the boss-mode tree spawns that
				// follow.
				cameraFVal[1] = 0;

				return true;
			}
			cameraFVal[0] = MathHelper.Lerp(cameraFVal[0], 0, 0.005f);
			camera.zoom(cameraFVal[0]);

			cameraFVal[1] = MathHelper.Lerp(cameraFVal[1], 0, 0.01f);
			cameraFVal[2] = MathHelper.Lerp(cameraFVal[2], 0, 0.01f);
			cameraFVal[3] = MathHelper.Lerp(cameraFVal[3], 0, 0.01f);
			camera.rollCamera(cameraFVal[1] / 300, cameraFVal[2] / 300, cameraFVal[3] / 300);
			return false;
		}

		/// <summary>
		/// Zooms in for 19 frames, sets a new zoom step on frame 90 and zooms out with it
		/// afterwards, while the rolls die out and scrollSpeed moves toward 20.
		/// </summary>
		private bool cameraStage3MiddleBoss()
		{

			if (cameraInit)
			{
				//X:x, Y:y, Z:z, val:zoom
				cameraFVal[0] = -0.0055f;
				cameraFVal[1] = 3;
				cameraFVal[2] = -2;
				cameraFVal[3] = 1;
				cameraFVal[4] = 10;
				cameraIVal[0] = 0;
				cameraInit = false;
			}

			cameraIVal[0]++;

			// The zoom step is not applied on frame 90 itself; it takes effect from frame 91 on.
			if (cameraIVal[0] < 20)
			{
				cameraFVal[0] = MathHelper.Lerp(cameraFVal[0], 0, 0.008f);
				camera.zoom(cameraFVal[0]);
			}
			else if (cameraIVal[0] == 90)
			{
				cameraFVal[0] = 0.0014f;
			}
			else
			{
				cameraFVal[0] = MathHelper.Lerp(cameraFVal[0], 0, 0.008f);
				camera.zoom(cameraFVal[0]);
			}

			cameraFVal[1] = MathHelper.Lerp(cameraFVal[1], 0, 0.01f);
			cameraFVal[2] = MathHelper.Lerp(cameraFVal[2], 0, 0.01f);
			cameraFVal[3] = MathHelper.Lerp(cameraFVal[3], 0, 0.01f);
			camera.rollCamera(cameraFVal[1] / 300, cameraFVal[2] / 300, cameraFVal[3] / 300);

			cameraFVal[4] = MathHelper.Lerp(cameraFVal[4], 20, 0.01f);
			scrollSpeed = cameraFVal[4];

			// From 3, shrinking 1% per frame, this value falls below 0.05 after about 408 frames,
			// so the frame-90 change happens before the end.
			if (cameraFVal[1] < 0.05f)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Same white-out, roll and zoom pattern as cameraStage2Boss, but the roll starts at -8 on
		/// X, and the end brings a camera at the origin and speed 10.
		/// </summary>
		private bool cameraStage3Boss()
		{

			if (cameraInit)
			{
				//X:x, Y:y, Z:z
				cameraFVal[0] = -0.02f;
				cameraFVal[1] = -8;
				cameraFVal[2] = 4;
				cameraFVal[3] = -2;
				cameraFVal[4] = scrollSpeed;
				
				cameraFVal[5] = 0;

				//ホワイトアウト
				whiteAlphaOutCount = 60;
				whiteAlphaInCount = 120;
				whiteAlphaStopCount = 30;
				whiteAlphaCounter = 0;
				if (ShootingInfo.whiteAlphaCounter == -1)
				{
					ShootingInfo.whiteAlphaInCount = 120;
					ShootingInfo.whiteAlphaOutCount = 60;
					ShootingInfo.whiteAlphaStopCount = 30;
					ShootingInfo.whiteAlphaVal = -ShootingInfo.whiteAlphaBaseVal;
					ShootingInfo.whiteAlphaCounter = 0;
				}

				cameraInit = false;

			}

			if (cameraFVal[5]++ > 70)
			{

				camera = new Camera(new Vector3(0, 0, 0), new Vector3(0, 0, 100), Vector3.Up, MathHelper.ToRadians(45), 800, 600, 10, 15000, false);
				scrollSpeed = 10;

				return true;
			}
			cameraFVal[0] = MathHelper.Lerp(cameraFVal[0], 0, 0.005f);
			camera.zoom(cameraFVal[0]);

			cameraFVal[1] = MathHelper.Lerp(cameraFVal[1], 0, 0.01f);
			cameraFVal[2] = MathHelper.Lerp(cameraFVal[2], 0, 0.01f);
			cameraFVal[3] = MathHelper.Lerp(cameraFVal[3], 0, 0.01f);
			camera.rollCamera(cameraFVal[1] / 300, cameraFVal[2] / 300, cameraFVal[3] / 300);
			return false;
		}

		/// <summary>
		/// Same white-out pattern as the other boss moves. The X and Y rolls are negated, and at
		/// the end the bloom setting and the camera are replaced.
		/// </summary>
		private bool cameraStage5MiddleBoss()
		{

			if (cameraInit)
			{
				//X:x, Y:y, Z:z
				cameraFVal[0] = -0.02f;
				cameraFVal[1] = -8;
				cameraFVal[2] = 4;
				cameraFVal[3] = -2;
				cameraFVal[4] = scrollSpeed;
				
				cameraFVal[5] = 0;

				//ホワイトアウト
				whiteAlphaOutCount = 60;
				whiteAlphaInCount = 120;
				whiteAlphaStopCount = 30;
				whiteAlphaCounter = 0;
				if (ShootingInfo.whiteAlphaCounter == -1)
				{
					ShootingInfo.whiteAlphaInCount = 120;
					ShootingInfo.whiteAlphaOutCount = 60;
					ShootingInfo.whiteAlphaStopCount = 30;
					ShootingInfo.whiteAlphaVal = -ShootingInfo.whiteAlphaBaseVal;
					ShootingInfo.whiteAlphaCounter = 0;
				}

				cameraInit = false;

			}

			if (cameraFVal[5]++ > 70)
			{
				bloomSetting = BloomSettings.settings["background5_0"];

				camera = new Camera(new Vector3(0, -1650, 0), new Vector3(0, 6000, 10000), Vector3.Up, MathHelper.ToRadians(75), 800, 600, 10, 15000, false);

				return true;
			}
			cameraFVal[0] = MathHelper.Lerp(cameraFVal[0], 0, 0.005f);
			camera.zoom(cameraFVal[0]);

			cameraFVal[1] = MathHelper.Lerp(cameraFVal[1], 0, 0.01f);
			cameraFVal[2] = MathHelper.Lerp(cameraFVal[2], 0, 0.01f);
			cameraFVal[3] = MathHelper.Lerp(cameraFVal[3], 0, 0.01f);
			camera.rollCamera(-cameraFVal[1] / 300, -cameraFVal[2] / 300, cameraFVal[3] / 300);
			return false;
		}

		/// <summary>
		/// Starts a white-out, zooms for 130 frames, then clears the stage: models, the backdrop
		/// plane and the running particle effects go, and a rolled camera, two new effects and a
		/// new bloom setting come in.
		/// </summary>
		private bool cameraStage5Boss()
		{

			if (cameraInit)
			{
				//X:x, Y:y, Z:z
				cameraFVal[0] = -0.02f;
				cameraFVal[1] = -8;
				cameraFVal[2] = 4;
				cameraFVal[3] = -2;
				cameraFVal[4] = scrollSpeed;
				
				cameraFVal[5] = 0;

				cameraIVal[0] = 0;

				//ホワイトアウト
				whiteAlphaOutCount = 60;
				whiteAlphaInCount = 120;
				whiteAlphaStopCount = 30;
				whiteAlphaCounter = 0;
				if (ShootingInfo.whiteAlphaCounter == -1)
				{
					ShootingInfo.whiteAlphaInCount = 120;
					// The ShootingInfo white-out gets longer rising and hold phases here than the
					// local 60 / 30 / 120.
					ShootingInfo.whiteAlphaOutCount = 160;
					ShootingInfo.whiteAlphaStopCount = 120;
					ShootingInfo.whiteAlphaVal = -ShootingInfo.whiteAlphaBaseVal;
					ShootingInfo.whiteAlphaCounter = 0;
				}

				cameraInit = false;

			}

			// Fires on the 131st call. The local white-out counter is then 131, already in its
			// falling phase: 255 - 255 * 41 / 120 = 168.
			if (cameraIVal[0] == 130)
			{
				fieldInfo4.useFlag = false;

				// Removing every entry through a copy leaves modelInfoList empty without changing
				// it while a loop runs over it.
				List<ModelInfo> ds = new List<ModelInfo>();

				foreach (ModelInfo data in modelInfoList)
				{
					ds.Add(data);
				}
				foreach (ModelInfo data in ds)
				{
					modelInfoList.Remove(data);
				}

				if (runningEffect != null)
				{
					//エフェクトが終了してない場合は強制削除
					foreach (GameEffect effect in runningEffect)
					{
						// Deletes with true, so effects that have not ended are removed.
						EffectManager.deleteEffect(effect, true);
					}
				}
				
				camera = new Camera(new Vector3(-2000, 0, 0), new Vector3(2000, 300, 500), Vector3.Up, MathHelper.ToRadians(75), 800, 600, 10, 15000, false);
				camera.rollCameraAroundOrigin(2.1f, 0.042f, 0.42f);


				fieldInfo2.useFlag = false;

				EffectManager.effect("stage5_boss_back01", 1, 1, 1, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);
				EffectManager.effect("stage5_particle", 400, 0, 10000, new Vector3(0, 0, 0), new Vector3(0, 0, 0), null);


				// From here stageMode stays 2, so stage 5 update stops spawning and moving models.
				bloomSetting = BloomSettings.settings["background5_1"];

				return true;
			}



			cameraIVal[0]++;

			cameraFVal[0] = MathHelper.Lerp(cameraFVal[0], 0, 0.005f);
			camera.zoom(cameraFVal[0]);

			return false;
		}

		//リリース処理
		public void release()
		{
			// Pushes every billboard still owned by a stage entry back into the pool and clears
			// its texture first, so the pool keeps all of its objects for the next stage.
			foreach (StageInfo data in stageInfoList)
			{

				//残ったビルボードをキャッシュに戻すように
				foreach (BillboardInfo info in data.billboardInfoList)
				{
					info.tex = null;
					billboardCache.Push(info);
				}
				data.billboardInfoList.Clear();
			}
			// Emptying these lets the next init load textures again and add to modelList without
			// hitting duplicate keys.
			texMap.Clear();
			activeStageInfoList.Clear();

			stageInfoList.Clear();
			modelList.Clear();
			modelInfoList.Clear();
		}

		private float rand(float min, float max)
		{
			// Uniform in [min, max) when min < max; with min > max the range flips to (max, min],
			// as in rand(-300, -1500).
			return ((float)(random.NextDouble() * (max - min)) + min);
		}


		//カメラ演出の関数ポイントぽいもの
		private delegate bool CameraFunc();
	}
}
