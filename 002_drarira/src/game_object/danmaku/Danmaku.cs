/*
 * Runs a tree of bullet-pattern steps stored in DanmakuInfo objects, with one shared Danmaku
 * handler working on whichever info it is passed. play is called repeatedly. An info with children
 * runs them one at a time in list order, moves on when a child's play returns false, and repeats
 * the list according to loopCount. An info without children defers to playSub, which subclasses
 * can override. A listener gets a start notice on the first play after a reset and a stop notice
 * each time play returns false.
 */
using System;
using System.Linq;

namespace drarira.game_object.danmaku
{
    public class Danmaku
    {
		// シングルトンインスタンス
        private static Danmaku handler = new Danmaku();
        /**
         * 弾幕生成。
         */
        public static DanmakuInfo create()
        {
			// Takes a pooled info and binds it to the shared handler.
			DanmakuInfo info = DanmakuInfo.create ();
			info.handler = handler;
			return info;
        }

        /**
         * 実行。
         * @return 終了したかどうか。
         */
        public bool play(DanmakuInfo di)
        {
            // reset sets firstFlag again, so every reset leads to a fresh start notice.
            if (di.firstFlag)
            {
                this.notifyStart(di);
                di.firstFlag = false;
            }

			bool flag = true;

			// 持っている弾幕
			if (di.list.Count != 0) {
                // ループ回数超過判定
                if (di.loopCount != -1 && di.loopCount >= 0 && di.nowLoopCount > di.loopCount)
                {
                    flag = false;
                }

                if (flag)
                {
                    // インデックス範囲判定
                    if (di.indexSet >= di.list.Count)
                    {
                        flag = false;
                    }

                    if (flag)
                    {

                        // A child whose play returns false has finished. The next child is reset
                        // before its first play.
                        DanmakuInfo dif = di.list[di.indexSet];

                        // アクションが終了したら次のアクションへ移動する
                        if (!dif.handler.play(dif))
                        {
                            ++di.indexSet;

                            // まだあるなら次のアクションをリセットしておく
                            if (di.indexSet < di.list.Count)
                            {
                                di.list[di.indexSet].handler.reset(di.list[di.indexSet]);
                            }
                        }

                        // 終了判定
                        if (di.indexSet >= di.list.Count)
                        {
                            // 必要ならばループする
                            flag = true;
                            ++di.nowLoopCount;
                            // Pass counts: loopCount 0 or 1 ends after one pass (nowLoopCount 1),
                            // 2 ends after two passes, and any negative value never ends by count.
                            if(di.loopCount >= 0 && di.nowLoopCount >= di.loopCount)
                            {
                                flag = false;
                            }

                            // まだ終了していないならインデックスを戻してもう一度
                            if(flag)
                            {
                                this.setIndex(di, 0);
                            }


                        }
                    }
					}
				}
                // ない場合
                else
                {
					// A leaf uses the base playSub, which returns true, so a plain leaf never
					// finishes on its own.
					flag = this.playSub (di);
				}

				// 終了したらあぼーん通知を送る
                if (!flag)
                {
					// For an info with children, indexSet stays at list.Count after the last pass.
					// Later calls therefore also return false and send another stop notice.
					this.notifyStop (di);
				}

				// true means still running; false means finished.
				return flag;
			}

			/**
			 * 実際の実行処理を実装する。
			 * @return 終了したかどうか。
			 */
			protected virtual bool playSub(DanmakuInfo di)
			{
				return true;
			}

			/**
			 * リセットする。
			 */
			public void reset(DanmakuInfo di)
			{
				di.firstFlag = true;
				// resetSub is called through di.handler, so the subclass bound to the info resets
				// its own state. Children are not reset here; each one is reset when play or
				// setIndex reaches it.
				di.handler.resetSub (di);
			}

			/**
			 * 引数の要素のリセット。
			 */
			protected virtual void resetSub(DanmakuInfo di)
			{
				di.indexSet = 0;
                di.nowLoopCount = 0;
			}

			/**
			 * リスナーをセットする。
			 */
			public void setDanmakuListener(DanmakuInfo di, DanmakuListener danmakuListener, string danmakuListenerId)
			{
				di.danmakuListener = danmakuListener;
				di.danmakuListenerId = danmakuListenerId;
			}

			public void setDanmakuListener(DanmakuInfo di, DanmakuListener danmakuListener)
			{
				di.danmakuListener = danmakuListener;
				di.danmakuListenerId = null;
			}

			/**
			 * リスナーを解除する。
			 */
			public void removeDanmakuListener(DanmakuInfo di)
			{
				di.danmakuListener = null;
				di.danmakuListenerId = null;
			}

			/**
			 * 実行通知。
			 */
			protected void notifyStart(DanmakuInfo di)
			{
				if (di.danmakuListener != null) {
					di.danmakuListener.startDanmaku (di.danmakuListenerId);
				}
			}

			/**
			 * 停止通知。
			 */
			protected void notifyStop(DanmakuInfo di)
			{
				if (di.danmakuListener != null) {
					di.danmakuListener.stopDanmaku (di.danmakuListenerId);
				}
			}

			/**
			 * イベント通知。
			 */
			protected void notifyEvent(DanmakuInfo di, int eventId)
			{
				if (di.danmakuListener != null) {
					di.danmakuListener.eventDanmaku (di.danmakuListenerId, eventId);
				}
			}


			/**
			 * 引数の追加。
			 */
			public void add(DanmakuInfo di, DanmakuInfo danmaku)
			{
				di.list.Add (danmaku);
				di.list [di.list.Count - 1].handler.reset (di.list [di.list.Count - 1]);
			}

			/**
			 * 引数の追加。
			 */
			public void add(DanmakuInfo di, int index, DanmakuInfo danmaku)
			{
				if (index < 0 || index >= di.list.Count) {
					di.list.Add (danmaku);
					di.list [di.list.Count - 1].handler.reset (di.list [di.list.Count - 1]);
				} else {
                    di.list.Insert(index, danmaku);
                    di.list[index].handler.reset(di.list[index]);
                    // Inserting at or before the running child shifts indexSet by one so it still
                    // points at that child. That child is then reset and starts over.
                    if (di.indexSet >= index)
                    {
                        ++di.indexSet;
						di.list [di.indexSet].handler.reset (di.list [di.indexSet]);
					}
				}
			}

			/**
			 * 引数の削除。
			 */
			public void remove(DanmakuInfo di)
			{
				// Children are dropped without DanmakuInfo.dispose, and nowLoopCount is left
				// unchanged.
				di.list.Clear ();
				di.indexSet = 0;
			}

			/**
			 * 引数の削除。
			 */
			public void remove(DanmakuInfo di, int index)
			{
				if (index < di.list.Count) {
					di.list.RemoveAt (index);
					// Removing a child before the running one keeps indexSet on the running child
					// and resets it. Removing the running child itself lets the next child slide
					// into its slot without a reset.
					if (di.indexSet > index) {
						--di.indexSet;
						di.list [di.indexSet].handler.reset (di.list [di.indexSet]);
					}
				}
			}

			/**
			 * 引数の取得。
			 */
			public DanmakuInfo get(DanmakuInfo di)
			{
				// Returns null once every child has run.
				if (di.indexSet >= di.list.Count) {
					return null;
				}
				return di.list [di.indexSet];
			}

			/**
			 * 引数の取得。
			 */
			public DanmakuInfo get(DanmakuInfo di, int index)
			{
				if (index >= di.list.Count) {
					return null;
				}
				return di.list [index];
			}

			/**
			 * 引数の数を返す。
			 */
			public int size(DanmakuInfo di)
			{
				return di.list.Count;
			}

			/**
			 * 引数のインデックスを返す。
			 */
			public int getIndex(DanmakuInfo di)
			{
				return di.indexSet;
			}

			/**
			 * 引数のインデックスをセットする。
			 */
			public void setIndex(DanmakuInfo di, int index)
			{
				// An index at or past the end resets nothing, and the next play reports finished.
				di.indexSet = index;
				if (index < di.list.Count) {
					di.list [index].handler.reset (di.list [index]);
				}
			}

			/**
			 * 弾幕のループ回数をセットする。
			 */
			public void setLoop(DanmakuInfo di, int loopCount)
			{

				di.loopCount = loopCount;
			}

			/**
			 * 弾幕のループ回数を取得する。-1ならループなし。
			 * @return ループ回数。-1は無限ループ。
			 */
			public int getLoop(DanmakuInfo di)
			{
				return di.loopCount;
			}
    }

}
