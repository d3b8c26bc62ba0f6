/*
 * Loads a stage script of comma-separated rows into ScriptInfo records and hands them out by
 * frame. The constructor skips block comments, short rows and rows marked '#', and reads fields
 * from column 1 onward. Each row after the first may give numeric fields relative to the previous
 * row; the rows are then sorted by counter. A 'debug' row marks where play should start, and
 * initFrame shifts frame numbers so that frame 0 reaches that row. read is called each frame and
 * returns at most one record per call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using drarira.script;

namespace drarira.script
{
    /*
     * ゲームのスクリプトの情報
     */
    public class GameScript
    {
        /// <summary>
        /// 区切り文字
        /// </summary>
        static char[] SEPARATER = {','};

        /// 情報のリスト
        public System.Collections.Generic.List<ScriptInfo> list = new System.Collections.Generic.List<ScriptInfo>();
        /// 現在スクリプトの位置
        private int pointer;
        /// スクリプト開始のカウンタ
        private int counter;
        /// 初期フレーム数
        public int initFrame;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GameScript(string[] input)
        {
            pointer = 0;

            bool inCommentFlag = false;

            ScriptInfo nowInfo = null;

            // Rows are taken in file order, so relative values refer to the previous kept row, not
            // to the sorted order.
            foreach (String str in input)
            {

                // デリミタを設定して、Split()メソッドを実行する
                string[] splitResult = str.Split(SEPARATER);
                if (inCommentFlag)
                {
                    if (str.StartsWith("*/"))
                    {
                        inCommentFlag = false;
                    }
                    continue;
                }

                if (str.StartsWith("/*"))
                {
                    // コメント開始
                    inCommentFlag = true;
                    continue;
                }

                // Rows with fewer than three fields are dropped before splitResult[2] is read.
                if (splitResult.Length <= 2)
                {
                    continue;
                }
                // #で始まる行は読み飛ばす
                if (splitResult[0] == "#")
                {
                    continue;
                }

                // debugならその位置から開始する
                if (splitResult[2] == "debug")
                {
                    // Marks the index the next kept row will get; the debug row itself is not
                    // kept. If several rows say debug, the last one wins.
                    this.pointer = list.Count;
                    continue;
                }

                var info = new ScriptInfo();

                int idx = 1;
                if (nowInfo == null)
                {
                    // The first row needs 45 columns: column 0 is ignored, 1 to 34 hold the named
                    // fields and 35 to 44 the ten val entries. A shorter row throws
                    // IndexOutOfRangeException.
                    info.counter = toInt(splitResult[idx]); idx++;
                    info.div = splitResult[idx]; idx++;
                    info.id = splitResult[idx]; idx++;
                    info.imageId = splitResult[idx]; idx++;
                    info.x = toInt(splitResult[idx]); idx++;
                    info.y = toInt(splitResult[idx]); idx++;
                    info.d = toInt(splitResult[idx]); idx++;
                    info.turnD = toInt(splitResult[idx]); idx++;
                    info.curvePow = toFloat(splitResult[idx]); idx++;
                    info.a = toFloat(splitResult[idx]); idx++;
                    info.aLimit = toFloat(splitResult[idx]); idx++;
                    info.speed = toFloat(splitResult[idx]); idx++;
                    info.stopTime = toInt(splitResult[idx]); idx++;
                    info.stopingTime = toInt(splitResult[idx]); idx++;
                    info.turnA = toFloat(splitResult[idx]); idx++;
                    info.turnALimit = toFloat(splitResult[idx]); idx++;
                    info.turnSpeed = toFloat(splitResult[idx]); idx++;
                    info.bulletTime = toInt(splitResult[idx]); idx++;
                    info.danmakuDiv = splitResult[idx]; idx++;
                    info.bulletDiv = splitResult[idx]; idx++;
                    info.bulletColorR = toInt(splitResult[idx]); idx++;
                    info.bulletColorG = toInt(splitResult[idx]); idx++;
                    info.bulletColorB = toInt(splitResult[idx]); idx++;
                    info.bulletWait = toInt(splitResult[idx]); idx++;
                    info.bulletCount = toInt(splitResult[idx]); idx++;
                    info.bulletS = toFloat(splitResult[idx]); idx++;
                    info.bulletA = toFloat(splitResult[idx]); idx++;
                    info.bulletLimit = toFloat(splitResult[idx]); idx++;
                    info.hp = toInt(splitResult[idx]); idx++;
                    info.itemDiv = splitResult[idx]; idx++;
                    info.score = toInt(splitResult[idx]); idx++;
                    info.elementPow = toFloat(splitResult[idx]); idx++;
                    info.soundMode = splitResult[idx]; idx++;
                    info.soundLoop = toInt(splitResult[idx]); idx++;

                    for (int i = 0; i < 10; i++) {
                        info.val[i] = toFloat(splitResult[idx++]);
                    }

                }
                else
                {
                    // Numeric fields here accept a, m and s prefixes against the previous row;
                    // string fields are always taken as written.
                    info.counter = toInt(  splitResult[idx], nowInfo.counter); idx++;
                    info.div = splitResult[idx]; idx++;
                    info.id = splitResult[idx]; idx++;
                    info.imageId = splitResult[idx]; idx++;
                    info.x = toInt(splitResult[idx], nowInfo.x); idx++;
                    info.y = toInt(splitResult[idx], nowInfo.y); idx++;
                    info.d = toInt(splitResult[idx], nowInfo.d); idx++;
                    info.turnD = toInt(splitResult[idx], nowInfo.turnD); idx++;
                    info.curvePow = toFloat(splitResult[idx], nowInfo.curvePow); idx++;
                    info.a = toFloat(splitResult[idx], nowInfo.a); idx++;
                    info.aLimit = toFloat(splitResult[idx], nowInfo.aLimit); idx++;
                    info.speed = toFloat(splitResult[idx], nowInfo.speed); idx++;
                    info.stopTime = toInt(splitResult[idx], nowInfo.stopTime); idx++;
                    info.stopingTime = toInt(splitResult[idx], nowInfo.stopingTime); idx++;
                    info.turnA = toFloat(splitResult[idx], nowInfo.turnA); idx++;
                    info.turnALimit = toFloat(splitResult[idx], nowInfo.turnALimit); idx++;
                    info.turnSpeed = toFloat(splitResult[idx], nowInfo.turnSpeed); idx++;
                    info.bulletTime = toInt(splitResult[idx], nowInfo.bulletTime); idx++;
                    info.danmakuDiv = splitResult[idx]; idx++;
                    info.bulletDiv = splitResult[idx]; idx++;
                    info.bulletColorR = toInt(splitResult[idx], nowInfo.bulletColorR); idx++;
                    info.bulletColorG = toInt(splitResult[idx], nowInfo.bulletColorG); idx++;
                    info.bulletColorB = toInt(splitResult[idx], nowInfo.bulletColorB); idx++;
                    info.bulletWait = toInt(splitResult[idx], nowInfo.bulletWait); idx++;
                    info.bulletCount = toInt(splitResult[idx], nowInfo.bulletCount); idx++;
                    info.bulletS = toFloat(splitResult[idx], nowInfo.bulletS); idx++;
                    info.bulletA = toFloat(splitResult[idx], nowInfo.bulletA); idx++;
                    info.bulletLimit = toFloat(splitResult[idx], nowInfo.bulletLimit); idx++;
                    info.hp = toInt(splitResult[idx], nowInfo.hp); idx++;
                    info.itemDiv = splitResult[idx]; idx++;
                    info.score = toInt(splitResult[idx], nowInfo.score); idx++;
                    info.elementPow = toFloat(splitResult[idx], nowInfo.elementPow); idx++;
                    info.soundMode = splitResult[idx]; idx++;
                    info.soundLoop = toInt(splitResult[idx], nowInfo.soundLoop); idx++;

                    for (int i = 0; i < 10; i++) {
                        info.val[i] = toFloat(splitResult[idx], nowInfo.val[i]);
                        idx++;
                    }
                }
                this.list.Add(info);

                nowInfo = info;
            }


            // initFrame is the counter of the debug row, or 0 with no marker, a marker on the very
            // first row, or a marker with no row after it. For example, debug before a row with
            // counter 600 makes read(0) return that row.
            initFrame = (this.pointer == 0 || list.Count <= this.pointer ? 0 : list[this.pointer].counter);
            counter = (list.Count <= this.pointer ? -1 : list[this.pointer].counter);

            // List.Sort is not stable, so rows with equal counters may come out in a different
            // order than written.
            this.list.Sort((x, y) => { return x.counter - y.counter; });


            // Sorting moved the rows, so the start is found again as the first row whose counter
            // equals initFrame.
            if (initFrame != 0) {
                for (int i = 0; i < this.list.Count; i++)
                {
                    if (list[i].counter == initFrame)
                    {
                        pointer = i;
                        break;
                    }
                }
            }
            // Counter of the next row to hand out, or -1 when the list is empty or the start lies
            // past its end.
            counter = (list.Count <= this.pointer ? -1 : list[this.pointer].counter);

        }

        public ScriptInfo read(int frame)
        {
            // Rows come out one per call. When the next row has the same counter, the next call
            // with the same frame returns it too, so callers must keep calling until null to get
            // every row of a frame.
            if (this.counter == frame + initFrame)
            {
                int tPointer = this.pointer;
                this.pointer++;
                if (this.pointer == this.list.Count)
                {
                    this.counter = -1;
                } else {
                    this.counter = this.list[this.pointer].counter;
                }

                return this.list[tPointer];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unparsable or empty text gives 0, because TryParse sets the output to 0 on failure; this
        /// integer parse uses the current culture.
        /// </summary>
        private static int toInt(string s) {
            int ret;
            int.TryParse(s, out ret);
            return ret;
        }
        private static float toFloat(string s) {
            float ret;
            float.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ret);
            return ret;
        }
        /// <summary>
        /// Relative form: 'a5' with previous 10 gives 15, 'm5' gives 5, 's' repeats 10, and
        /// anything else is parsed on its own. An empty field gives 0, not the previous value.
        /// </summary>
        private static int toInt(string s, int bi) {
            int ret;
            if (s.StartsWith("a")) {
                //足す
                int.TryParse(s.Substring(1), out ret);
                ret = ret + bi;
            } else if (s.StartsWith("m")) {
                //引く
                int.TryParse(s.Substring(1), out ret);
                ret = bi - ret;
            } else if (s.StartsWith("s")) {
                ret = bi;
            } else {
                int.TryParse(s, out ret);
            }
            return ret;
        }
        /// <summary>
        /// Same prefixes as the integer version, with the numbers parsed in invariant culture.
        /// </summary>
        private static float toFloat(string s, float bf) {
            float ret;
            if (s.StartsWith("a")) {
                //足す
                ret = toFloat(s.Substring(1)) + bf;
            } else if (s.StartsWith("m")) {
                //引く
                ret = bf - toFloat(s.Substring(1));
            } else if (s.StartsWith("s")) {
                ret = bf;
            } else {
                ret = toFloat(s);
            }
            return ret;
        }
    }
}
