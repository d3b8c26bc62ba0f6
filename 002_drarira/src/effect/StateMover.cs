/*
 * Moves one float a step per update: update adds the speed s to val, nudges s toward max by the
 * acceleration a, and stops after divLen updates or divLen units of travel, depending on div. When
 * a mover stops, it seeds child with its final val and then mirrors the child, so movers can be
 * chained into stages. isLive goes false only when the last mover in the chain stops, and with
 * STOP_DIV_NONE a mover never stops.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Debug = System.Diagnostics.Debug;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.XPath;
using Microsoft.Xna.Framework.Content;
using drarira.util;
using drarira.graphics;
using drarira.image;

namespace drarira.effect {
    /** エフェクトの値を動かすための移動クラス */
    public class StateMover {

        /** 分割停止を行わない */
        public const int STOP_DIV_NONE = 0;
        /** 時間で分割停止 */
        public const int STOP_DIV_TIME = 1;
        /** 距離で分割停止 */
        public const int STOP_DIV_LEN = 2;

        /** 子StateMover */
        public StateMover child;
        /** 動かす値 */
        public float val;
        /** 速度 */
        public float s;
        /** 加速度 */
        public float a;
        /** 最高速度（または最低速度） */
        public float max;
        /** 分割停止するかどうか */
        public int div = 0;
        /** 停止タイミング */
        public float divLen;
        /** 生存フラグ */
        public bool isLive = false;
        /** 内部生存フラグ */
        private bool isInnerLive = false;

        /** コンストラクタ */
        public static StateMover create(float val, float s, float a, float max, int div, float divLen, StateMover child) {
            // init must come first because it zeroes every field and drops the child; calling it
            // after the assignments would wipe out the arguments.
            StateMover ret = new StateMover();
            ret.init();
            ret.val = val;
            ret.s = s;
            ret.a = a;
            ret.max = max;
            ret.div = div;
            ret.divLen = divLen;
            ret.child = child;
            return ret;
        }

        /** コンストラクタ */
        public static StateMover create(float val, float s, float a, float max, int div, float divLen = 0) {
            return create(val, s, a, max, div, divLen, null);
        }

        /** コンストラクタ */
        public static StateMover create(float val, float s, int div, float divLen = 0) {
            return create(val, s, 0, 0, div, divLen, null);
        }

        /** 解放する */
        public static void release(StateMover mover) {
            // Nothing is freed here: init puts the mover back into a live, zeroed state, and
            // resets and detaches its child chain recursively.
            mover.init();
        }

        /** 初期化 */
        public void init() {
            
            if (child != null) {
                release(child);
            } 
            child = null;
            isInnerLive = true;
            isLive = true;
            val = 0;
            s = 0;
            a = 0;
            max = 0;
            div = 0;
            divLen = 0;
        }

        /** 処理を更新 */
        public bool update() {
            
            if (isInnerLive) {
                if (div == STOP_DIV_LEN) {
                    // Distance stop, for example with divLen 10 and s 4: the mover steps 4, then 4
                    // (leaving 2), then only the remaining 2 in the direction of s, so it lands
                    // exactly 10 away and stops.
                    if (divLen > Math.Abs(s)) {
                        val += s;
                        divLen -= Math.Abs(s);
                    } else {
                        if (s > 0) {
                            val += divLen;
                        } else {
                            val -= divLen;
                        }
                        divLen = 0;
                    }
                    if (divLen == 0) {
                        isInnerLive = false;
                    }
                } else {
                    val += s;
                }
                // Speed changes after the move, so the change shows from the next update, and it
                // is clamped at max. For example, a 1, s 0 and max 2.5 give s of 1, 2, then 2.5.
                if (a != 0) {
                    if (a > 0 && s < max) {
                        if (a + s > max) {
                            s = max;
                        } else {
                            s += a;
                        }
                    } else if (a < 0 && s > max) {
                        if (a + s < max) {
                            s = max;
                        } else {
                            s += a;
                        }
                    }
                }
                // Time stop counts updates: divLen 3 allows three moves.
                if (div == STOP_DIV_TIME) {
                    divLen--;
                    if (divLen <= 0) {
                        isInnerLive = false;
                    }
                }
                // On stopping, the child starts from this val. The call still returns true, and
                // the child first moves on the next update.
                if (!isInnerLive) {
                    if (child != null) {
                        child.val = val;
                    } else {
                        isLive = false;
                        return false;
                    }
                }
                return true;
            } else {
                // Once stopped, this mover only mirrors its child's val and result.
                if (child != null) {
                    bool ret = child.update();
                    val = child.val;
                    if (!ret) {
                        isLive = false;
                    }
                    return ret;
                } else {
                    isLive = false;
                    return false;
                }
            }
        }

    }

}
