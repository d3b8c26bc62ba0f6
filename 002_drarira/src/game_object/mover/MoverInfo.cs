/*
 * Holds the per-instance state for movers and keeps a pool of spare instances, so movers can be
 * handed out and returned without new allocations. create pops from the pool, falling back to a
 * new object. dispose walks a mover tree, reinitialising every node and pushing it back. init
 * clears only the listener, sequence, target and stop-distance state, so each factory must set
 * every other field its handler reads.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
namespace drarira.game_object.mover
{
    public class MoverInfo
    {
        private const int CHACE_SIZE = 3000;

        /// <summary>
        /// Makes Mover.move send the start notification on its next call.
        /// </summary>
        public bool firstFlag = true;
        private static Boolean cacheFirst = true;
        private static Stack<MoverInfo> cache = new Stack<MoverInfo>();
        private static List<MoverInfo> instanceList = new List<MoverInfo>();
        public MoverListener moverListener = null;
        public String moverListenerId;
        public GameObjectInfo goInfo = null;
        public GameObjectInfo goTarget = null;
        public int cnt = 0;
        public Mover handler = null;
        /// <summary>
        /// d is the per-frame velocity, nd its unit direction and inputD the velocity restored on
        /// reset.
        /// </summary>
        public Vector3 d = new Vector3();
        public Vector3 inputD = new Vector3();
        public Vector3 nd = new Vector3();
        public float a = 0;
        public float limit = 0;
        public int stopDiv = 0;
        public float stopLimit = 0;
        public float stopLen = 0;
        public int indexSet = 0;
        /// <summary>
        /// Every path through create and createCache runs init, which sets -1, meaning no loop
        /// limit.
        /// </summary>
        public int loopCount = 0;
        public int nowLoopCount = 0;
        public List<MoverInfo> list = new List<MoverInfo>();
        /// <summary>
        /// Generic slots whose meaning depends on the handler: BasicMover uses bVal[0] and bVal[1]
        /// as targeting flags and fVal[0] as target speed, and StopMover uses iVal[0] and iVal[1].
        /// init does not clear them.
        /// </summary>
        public Boolean[] bVal = new Boolean[10];
        public int[] iVal = new int[10];
        public float[] fVal = new float[15];

        public void init()
        {
            moverListenerId = null;
            this.moverListener = null;
            this.firstFlag = true;
            this.stopDiv = 0;
            this.list.Clear();
            this.indexSet = 0;
            this.loopCount = -1;
            this.nowLoopCount = 0;
            this.stopLen = 0;
            this.goInfo = null;
            this.goTarget = null;
        }

        public static void createCache()
        {
            // Fills the pool once; later calls do nothing.
            if (cacheFirst)
            {
                cacheFirst = false;
                for (int i = 0; i < CHACE_SIZE; i++)
                {
                    MoverInfo mi = new MoverInfo();
                    mi.init();
                    cache.Push(mi);
                }
            }
        }

        public static MoverInfo create()
        {
            MoverInfo mi;
            if (cache.Count != 0)
            {
                mi = cache.Pop();
            }
            else
            {
                mi = new MoverInfo();
                mi.init();
            }
            return mi;
        }

        public static void dispose(MoverInfo info)
        {
            if (info != null)
            {
                // Children go back to the pool before init clears the list that holds them.
                foreach (MoverInfo mi in info.list)
                {
                    dispose(mi);
                }
                info.init();
                cache.Push(info);
            }
        }

        public static void disposeAll()
        {
            // Drops every pooled object and refills the pool from instanceList, reinitialising
            // each entry.
            cache.Clear();
            foreach (MoverInfo mi in instanceList)
            {
                mi.init();
                cache.Push(mi);
            }
        }

        public static MoverInfo setMoverInfo(MoverInfo m, GameObjectInfo info)
        {
            setMoverInfoSub(m, info);
            return m;
        }

        /// <summary>
        /// Only leaves receive goInfo, since only leaf moveSub code moves the object; sequence
        /// nodes pass it down to every descendant.
        /// </summary>
        private static void setMoverInfoSub(MoverInfo m, GameObjectInfo info)
        {
            if (m.list.Count != 0)
            {
                for (int i = 0; i < m.list.Count; i++)
                {
                    setMoverInfoSub(m.list[i], info);
                }
            }
            else
            {
                m.goInfo = info;
            }
        }
    }
}
