/*
 * Drives movement as either a leaf or a sequence. A MoverInfo with an empty list runs its
 * handler's moveSub each frame; one with children runs them one at a time, advancing when the
 * current child's move returns false and replaying the list according to loopCount. Handler
 * instances are shared and hold no state; cursor, loop counters, flags and listener all sit in the
 * MoverInfo, and calls go through mi.handler so subclass overrides apply. move notifies the
 * listener on its first call and whenever it returns false. The list-editing methods reset
 * whichever child becomes current.
 */
using System;
using Microsoft.Xna.Framework;
namespace drarira.game_object.mover
{
    public class Mover
    {

        private static Mover handler = new Mover();

        public static MoverInfo create()
        {
            MoverInfo mi = MoverInfo.create();
            mi.handler = handler;
            return mi;
        }

        /// <summary>
        /// Returns true while there is more to do; false means this mover has finished, and the
        /// listener is told through notifyStop.
        /// </summary>
        public Boolean move(MoverInfo mi)
        {

            // reset sets firstFlag again, so a reset mover reports its start once more.
            if (mi.firstFlag)
            {
                // 開始時に呼び出す;
                notifyStart(mi);
                mi.firstFlag = false;
            }

            Boolean ret = true;
            if (mi.list.Count != 0)
            {
                // 残りループ数チェック
                if (mi.loopCount != -1 && mi.loopCount >= 0 && mi.nowLoopCount > mi.loopCount)
                {
                    ret = false;
                }
                if (ret)
                {
                    // indexチェック
                    if (mi.indexSet >= mi.list.Count)
                    {
                        ret = false;
                    }
                    if (ret)
                    {
                        MoverInfo m = mi.list[mi.indexSet];
                        // When the current child finishes, the next one is reset here and first
                        // runs on the following call.
                        if (!m.handler.move(m))
                        {
                            mi.indexSet++;
                            if (mi.indexSet < mi.list.Count)
                            {
                                mi.list[mi.indexSet].handler.reset(mi.list[mi.indexSet]);
                            }
                        }
                        ret = (mi.indexSet < mi.list.Count);
                        if (!ret)
                        {
                            ret = true;
                            mi.nowLoopCount++;
                            // Counts finished passes: loopCount 2 plays the list twice, while 0
                            // and 1 both stop after one pass.
                            if (mi.loopCount >= 0 && mi.nowLoopCount >= mi.loopCount)
                            {
                                ret = false;
                            }
                            if (ret)
                            {
                                // setIndex also resets the first child, so each replay starts from
                                // its initial state.
                                setIndex(mi, 0);
                            }
                        }
                    }
                }
            }
            else
            {
                // Leaf case: the subclass supplies the actual motion and stop rule.
                ret = moveSub(mi);
            }

            if (!ret)
            {
                // 停止時に呼び出す;
                notifyStop(mi);
            }
            return ret;
        }

        protected virtual Boolean moveSub(MoverInfo mi)
        {
            return true;
        }

        /// <summary>
        /// Goes through mi.handler rather than this, so the resetSub of the handler bound to the
        /// MoverInfo runs; BasicMover and StopMover override it without calling the base version.
        /// </summary>
        public void reset(MoverInfo mi)
        {
            // 最初の動作を適用
            mi.firstFlag = true;
            mi.handler.resetSub(mi);
        }

        /// <summary>
        /// Only matters for sequences: rewinds the cursor and the pass counter.
        /// </summary>
        protected virtual void resetSub(MoverInfo mi)
        {
            mi.indexSet = 0;
            mi.nowLoopCount = 0;
        }

        public void setMoverListener(MoverInfo mi,MoverListener moverListener, String moverListenerId)
        {
            mi.moverListener = moverListener;
            mi.moverListenerId = moverListenerId;
        }

        public void setMoverListener(MoverInfo mi, MoverListener moverListener)
        {
            mi.moverListener = moverListener;
            mi.moverListenerId = null;
        }

        public void removeMoverListener(MoverInfo mi)
        {
            mi.moverListener = null;
            mi.moverListenerId = null;
        }

        protected void notifyStart(MoverInfo mi)
        {
            if (mi.moverListener != null)
            {
                mi.moverListener.startMover(mi.moverListenerId);
            }
        }

        protected void notifyStop(MoverInfo mi)
        {
            if (mi.moverListener != null)
            {
                mi.moverListener.stopMover(mi.moverListenerId);
            }
        }

        protected void notifyEvent(MoverInfo mi, int eventId)
        {
            if (mi.moverListener != null)
            {
                mi.moverListener.eventMover(mi.moverListenerId, eventId);
            }
        }

        public void add(MoverInfo mi, MoverInfo mover)
        {
            mi.list.Add(mover);
            // Each added child is reset on entry so it starts from its stored initial state.
            mi.list[mi.list.Count - 1].handler.reset(mi.list[mi.list.Count - 1]);
        }

        public void add(MoverInfo mi,int index, MoverInfo mover)
        {
            // An index at or past the end appends.
            if (index >= mi.list.Count)
            {
                mi.list.Add(mover);
                mi.list[mi.list.Count - 1].handler.reset(mi.list[mi.list.Count - 1]);
            }
            else
            {
                mi.list.Insert(index, mover);
                mi.list[index].handler.reset(mi.list[index]);
                // Inserting at or before the running child shifts it one place right; the cursor
                // follows it and that child is reset, so it restarts. With indexSet 2 and index 1,
                // indexSet becomes 3.
                if (mi.indexSet >= index)
                {
                    mi.indexSet++;
                    if (mi.indexSet < mi.list.Count)
                    {
                        mi.list[mi.indexSet].handler.reset(mi.list[mi.indexSet]);
                    }
                }
            }
        }

        public void remove(MoverInfo mi)
        {
            mi.list.Clear();
            mi.indexSet = 0;
        }

        public void remove(MoverInfo mi, int index)
        {
            if (index < mi.list.Count)
            {
                mi.list.RemoveAt(index);
                // Removing a child before the cursor moves the cursor back onto the same running
                // child and resets it. Removing the running child itself leaves the cursor in
                // place, so the next child takes over without a reset.
                if (mi.indexSet > index)
                {
                    mi.indexSet--;
                    if (mi.indexSet < mi.list.Count)
                    {
                        mi.list[mi.indexSet].handler.reset(mi.list[mi.indexSet]);
                    }
                }
            }
        }

        public MoverInfo get(MoverInfo mi)
        {
            // Returns null when the cursor is past the end, as after remove(mi) empties the list.
            if (mi.indexSet >= mi.list.Count)
            {
                return null;
            }
            return mi.list[mi.indexSet];
        }

        public MoverInfo get(MoverInfo mi,int index)
        {
            if (index >= mi.list.Count)
            {
                return null;
            }
            return mi.list[index];
        }

        public int size(MoverInfo mi)
        {
            return mi.list.Count;
        }

        public int getIndex(MoverInfo mi)
        {
            return mi.indexSet;
        }

        public void setIndex(MoverInfo mi, int index)
        {
            mi.indexSet = index;
            // An index past the end has no child to reset, and the next move returns false.
            if (index < mi.list.Count)
            {
                mi.list[index].handler.reset(mi.list[index]);
            }
        }

        public void setLoop(MoverInfo mi, int loopCount)
        {
            mi.loopCount = loopCount;
        }

        public int getLoop(MoverInfo mi)
        {
            return mi.loopCount;
        }
    }
}
