/*
 * Holds the state of one bullet pattern or step, along with a pool of reusable instances. create
 * takes an instance from a static stack, which createCache fills once with 100 entries, and
 * allocates only when the stack is empty. dispose first returns every child in the list, then
 * resets the playback fields with init and returns the info itself to the stack.
 */
using System.Collections.Generic;

namespace drarira.game_object.danmaku
{
	public class DanmakuInfo
	{
		/** キャッシュサイズ。 */
		private const int CHACE_SIZE = 100;

        /// <summary>
        /// The Danmaku or subclass whose play and reset act on this info. init does not clear it.
        /// </summary>
        public Danmaku handler;

        public DanmakuListener danmakuListener;

		public string danmakuListenerId;

		public GameObjectInfo goInfo;

        public GameObjectInfo goTarget;

		public int cnt;

		public bool firstFlag;

		public List<DanmakuInfo> list = new List<DanmakuInfo> ();

		/// <summary>
		/// Index of the child play is running; it equals list.Count once the list is done.
		/// </summary>
		public int indexSet;

		/// <summary>
		/// Pass limit read by play. init sets it to 0, which gives one pass.
		/// </summary>
		public int loopCount;

		public int nowLoopCount;

        public bool[] bVal = new bool[10];

        public int[] iVal = new int[10];

        public float[] fVal = new float[15];

		public string imageId;

		public int colorR;

		public int colorG;

		public int colorB;

		/// <summary>
		/// Resets only the listener, playback and list fields. goInfo, goTarget, cnt, the
		/// bVal/iVal/fVal arrays, imageId and the colours keep whatever a previous user left, so
		/// set them after create.
		/// </summary>
		public void init()
		{
			this.danmakuListenerId = null;

			this.danmakuListener = null;

			this.firstFlag = true;

			this.list.Clear();

			this.indexSet = 0;

			this.loopCount = 0;

			this.nowLoopCount = 0;
		}

        /** キャッシュ一発目のフラグ。 */
        private static bool cacheFirst = true;

		/** キャッシュ。 */
		private static Stack<DanmakuInfo> cache = new Stack<DanmakuInfo> ();

        private static List<DanmakuInfo> instanceList = new List<DanmakuInfo> ();

		/**
		 * キャッシュを作る。
		 */
		public static void createCache()
		{
			// cacheFirst makes repeated calls do nothing.
			if (DanmakuInfo.cacheFirst)
			{
				DanmakuInfo.cacheFirst = false;

				for (int i=0; i<CHACE_SIZE; ++i) {
					DanmakuInfo di = new DanmakuInfo ();
					di.init ();
					cache.Push (di);
				}
			}
		}

		/**
		 * 生成。
		 * キャッシュから取り出します。
		 */
		public static DanmakuInfo create()
		{
			DanmakuInfo di;
			if (cache.Count != 0)
            {
				di = cache.Pop ();
			}
			else {
				di = new DanmakuInfo ();
                di.init();
			}
			return di;
		}

		/**
		 * 解放。
		 * キャッシュに返却します。
		 */
		public static void dispose(DanmakuInfo info)
		{
			if (info != null) {
				// Children are returned first because init below clears the list.
				foreach (DanmakuInfo di in info.list) {
					DanmakuInfo.dispose (di);
				}
				info.init();
				cache.Push (info);
			}
		}

        /** 全解放。 */
        public static void disposeAll()
        {
            DanmakuInfo.cache.Clear();
            foreach (DanmakuInfo di in instanceList)
            {
                di.init();
                cache.Push(di);
            }
        }
    }
}
