/*
 * Holds the serializable settings of an effect and its emitter, the per-particle settings of a
 * particle effect, and StateValue, a scalar that animates toward a target frame by frame.
 * ParticleEffect copies each StateValue setting into every particle it creates. The first action()
 * on that copy runs init(), which fixes the start, middle and end values and the step sizes, and
 * each action() then advances val by one frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace drarira.effect {
	[Serializable]
	public class EffectData {
		//division
		public const int DIV_POINT = 1;
		public const int DIV_LINE = 2;
		public const int DIV_CIRCLE = 3;
		public const int DIV_BALL = 4;

		//direction
		public const int DIRECTION_X = 1;
		public const int DIRECTION_Y = 2;
		public const int DIRECTION_Z = 3;
		public const int DIRECTION_IN = 4;
		public const int DIRECTION_OUT = 5;
		public const int DIRECTION_RANDOM = 6;

		public int delay;//発生時間差
		
		//エミッター
		public int emitterLife;
		public int emitterInterval;//発生間隔
		public int emitterCount;//発生カウント
		public int emitterDiv;//分割パターン
		public bool emitterOutside;//分割外側フラグ
		public int emitterDirectionDiv;//発生方向パターン
		public float emitterRandomDirection;//発生方向ランダム範囲(0～1)
		public float emitterShake;//エミッター位置ランダム範囲
		public float emitterX;
		public float emitterY;
		public float emitterZ;
		/// <summary>
		/// Excluded from both binary and XML serialization, so it is null after loading until
		/// assigned; ParticleEffect.paintSub draws through it.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		public VertexEffectManager vertexEffectManager;
		public int vertexEffectManagerPriority;

		public StateValue emitterDirectionX = new StateValue();
		public StateValue emitterDirectionY = new StateValue();
		public StateValue emitterDirectionZ = new StateValue();
		public StateValue emitterCircleR = new StateValue();//円半径
		public StateValue emitterCircleRotateX = new StateValue();//円回転x
		public StateValue emitterCircleRotateY = new StateValue();//円回転y
		public StateValue emitterCircleRotateZ = new StateValue();//円回転z
		public StateValue emitterCircleAngle = new StateValue();//円分割分後角度量
		
		public StateValue emitterLineLen = new StateValue();//ライン長さ
		public StateValue emitterLineRotateX = new StateValue();//ライン回転x
		public StateValue emitterLineRotateY = new StateValue();//ライン回転y
		public StateValue emitterLineRotateZ = new StateValue();//ライン回転z
	}

	[Serializable]
	public class ParticleEffectData : EffectData {
		public int fadeIn;
		public int life;
		public int fadeOut;
		public bool squareFlag;
		//各プロパティ値ステートマシン

		//重力値
		public float gravityX;
		public float gravityXRandom;//hogehogeRandomよりhogehogeFixRandomが1度だけランダムで設定となる
		public bool gravityXFixRandom;//パーティクル毎でランダム設定
		public float gravityY;
		public float gravityYRandom;
		public bool gravityYFixRandom;
		public float gravityZ;
		public float gravityZRandom;
		public bool gravityZFixRandom;

		public string imageId = "";

		public bool fireRotateFlag;
		public bool billboardFlag;

		public StateValue speed = new StateValue();

		public StateValue colorR = new StateValue();
		public StateValue colorG = new StateValue();
		public StateValue colorB = new StateValue();
		public StateValue colorA = new StateValue();
		public StateValue width = new StateValue();
		public StateValue height = new StateValue();

		public StateValue rotateX = new StateValue();
		public StateValue rotateY = new StateValue();
		public StateValue rotateZ = new StateValue();

		public StateValue rotateR = new StateValue();//回転度
		public StateValue rotateRSpeed = new StateValue();//回転速度
	}

	/// <summary>
	/// div selects how val moves, and a is its step, acceleration or lerp fraction; frame bounds
	/// the run in the modes that test it. NONE, and any other div including the default 0, leaves
	/// val at its start value.
	/// </summary>
	[Serializable]
	public class StateValue {
		public const int UNIFORM1 = 1;
		public const int UNIFORM2 = 2;
		public const int UNIFORM3 = 3;
		public const int ACCELERATE1 = 4;
		public const int ACCELERATE2 = 5;
		public const int LEAP = 6;
		public const int NONE = 7;

		public int div;
		public float startVal;
		public float middleVal;
		public float endVal;
		public float startRandomVal;
		public float middleRandomVal;
		public float endRandomVal;
		public bool middleFlag;//途中値フラグ(通過後は利用不可)
		public bool randomFlag;
		public float a;
		public int frame;

		private bool isInit;
		public float val;
		public int runFrame;
		public float runStartVal;
		public float runMiddleVal;
		public float runEndVal;

		public float speed1;
		public float speed2;
		public bool runMiddleFlag;

		public StateValue() { }

		public StateValue(int v) {
			div = NONE;
			startVal = v;
			endVal = v;
			middleFlag = false;
			randomFlag = false;
		}

		/// <summary>
		/// With randomFlag each run value is drawn by GameEffect.randFloat from the value and its
		/// random counterpart, so every init of a copy can land on different values.
		/// </summary>
		public void init() {
			runFrame = 0;
			if(randomFlag) {
				runStartVal = GameEffect.randFloat(startVal, startRandomVal);
				runMiddleVal = GameEffect.randFloat(middleVal, middleRandomVal);
				runEndVal = GameEffect.randFloat(endVal, endRandomVal);
			} else {
				runStartVal = startVal;
				runMiddleVal = middleVal;
				runEndVal = endVal;
			}
			val = runStartVal;

			// Example with a middle: frame 5, start 0, middle 10, end 4 gives speed1 = 10/2 = 5
			// for frames 0–1 and speed2 = (4-10)/3 = -2 for frames 2–4, so val goes 5, 10, 8, 6,
			// 4.
			if(div == UNIFORM1) {
				if(middleFlag) {
					speed1 = (runMiddleVal - runStartVal) / (frame / 2);
					speed2 = (runEndVal - runMiddleVal) / (frame - frame / 2);
				} else {
					speed1 = (runEndVal - runStartVal) / frame;
				}
			} else if(div == UNIFORM2) {
				speed1 = a;
			} else if(div == UNIFORM3) {
				speed1 = a;
			} else if(div == ACCELERATE1) {
				runMiddleFlag = false;
				speed1 = 0;
				speed2 = Math.Abs(a);
				if(middleFlag) {
					if(runStartVal > runMiddleVal) {
						speed2 *= -1;
					}
				} else {
					if(runStartVal > runEndVal) {
						speed2 *= -1;
					}
				}
			} else if(div == ACCELERATE2) {
				speed1 = 0;
			} else if(div == LEAP) {
				if(middleFlag) {
					runMiddleFlag = false;
				}
			}
			isInit = true;
		}

		/// <summary>
		/// The first call after construction or copy() runs init() and then applies a step at once,
		/// so the first value seen is already one step past runStartVal.
		/// </summary>
		public void action() {
			if(!isInit) {
				init();
			}

			if(div == UNIFORM1) {
				if(middleFlag) {
					if(runFrame < frame / 2) {
						val += speed1;
					} else if(runFrame < frame) {
						val += speed2;
					}
				} else {
					if(runFrame < frame) {
						val += speed1;
					}
				}
			} else if(div == UNIFORM2) {
				// UNIFORM2 ignores frame and steps by a until val reaches or passes runEndVal,
				// then holds it there; the clamp only triggers when a points from the start toward
				// the end.
				if(runStartVal < runEndVal) {
					if(val < runEndVal) {
						val += speed1;
						if(val > runEndVal) {
							val = runEndVal;
						}
					}
				} else {
					if(val > runEndVal) {
						val += speed1;
						if(val < runEndVal) {
							val = runEndVal;
						}
					}
				}
			} else if(div == UNIFORM3) {
				// UNIFORM3, like ACCELERATE2, runs for frame frames, or without end when frame <=
				// 0.
				if(runFrame < frame || frame <= 0) {
					val += speed1;
				}
			} else if(div == ACCELERATE1) {
				// ACCELERATE1 starts at rest with acceleration |a| signed toward its target.
				// Without a middle, start 0, end 10, a 2 gives speed1 2, 4, 6 and val 2, 6, 12,
				// clamped to 10, after which it stops. Reaching the middle resets speed1 to 0 and
				// re-signs the acceleration toward the end.
				if(middleFlag) {
					if(runMiddleFlag) {
						if((speed2 > 0 && val < runEndVal) || (speed2 < 0 && val > runEndVal)) {
							speed1 += speed2;
							val += speed1;
							if((speed2 > 0 && val > runEndVal) || (speed2 < 0 && val < runEndVal)) {
								val = runEndVal;
							}
						}
					} else {
						if((speed2 > 0 && val < runMiddleVal) || (speed2 < 0 && val > runMiddleVal)) {
							speed1 += speed2;
							val += speed1;
							if((speed2 > 0 && val >= runMiddleVal) || (speed2 < 0 && val <= runMiddleVal)) {
								val = runMiddleVal;
								runMiddleFlag = true;
								speed1 = 0;
								speed2 = Math.Abs(a);
								if(runMiddleVal > runEndVal) {
									speed2 *= -1;
								}
							}
						}
					}
				} else {
					if((speed2 > 0 && val < runEndVal) || (speed2 < 0 && val > runEndVal)) {
						speed1 += speed2;
						val += speed1;
						if((speed2 > 0 && val > runEndVal) || (speed2 < 0 && val < runEndVal)) {
							val = runEndVal;
						}
					}
				}
			} else if(div == ACCELERATE2) {
				if(runFrame < frame || frame <= 0) {
					speed1 += a;
					val += speed1;
				}
			} else if(div == LEAP) {
				// LEAP moves the fraction a of the remaining distance each frame. It switches from
				// middle to end after frame frames, or, when frame <= 0, only once val equals
				// runMiddleVal exactly.
				if(middleFlag) {
					if(runMiddleFlag) {
						val = MathHelper.Lerp(val, runEndVal, a);
					} else {
						val = MathHelper.Lerp(val, runMiddleVal, a);
						if(frame <= 0) {
							if(val == runMiddleVal) {
								runMiddleFlag = true;
							}
						} else if(frame <= runFrame) {
							runMiddleFlag = true;
						}
					}
				} else {
					val = MathHelper.Lerp(val, runEndVal, a);
				}
			}

			runFrame++;
		}

		/// <summary>
		/// Copies only the settings and clears isInit, so c's next action() re-runs init() and
		/// draws fresh random values over its old run state.
		/// </summary>
		public void copy(StateValue c) {
			c.div = this.div;
			c.startVal = this.startVal;
			c.middleVal = this.middleVal;
			c.endVal = this.endVal;
			c.startRandomVal = this.startRandomVal;
			c.middleRandomVal = this.middleRandomVal;
			c.endRandomVal = this.endRandomVal;
			c.middleFlag = this.middleFlag;
			c.randomFlag = this.randomFlag;
			c.a = this.a;
			c.frame = this.frame;
			c.isInit = false;
		}
	}
}
