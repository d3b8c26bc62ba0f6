/*
 * Builds a test enemy with 200 hp at (50, 50) that follows a looped spline mover and switches
 * between two image frames. Its move does nothing, and death always returns true.
 */
using Microsoft.Xna.Framework;
using drarira.game_object;
using drarira.game_object.mover.d2;
using drarira.image;

namespace drarira.game_object
{
	public class TestGameObject : GameObject
	{
		private static TestGameObject handler = new TestGameObject();

		public static GameObjectInfo create()
		{
			GameObjectInfo goi = GameObjectManager.createEnemyInfo();
			goi.handler = handler;

			goi.hp = 200;

			goi.pos.X = 50;
			goi.pos.Y = 50;

			goi.bounding.div = 2;
			goi.bounding.w = 20;
			goi.bounding.h = 40;

			goi.moverInfo = mover.Mover.create();
			// The SplineMover is wrapped by setMoverInfo and added to the Mover created above;
			// setLoop(1) sets that Mover's loop count.
			goi.moverInfo.handler.add(goi.moverInfo, mover.MoverInfo.setMoverInfo(game_object.mover.d2.SplineMover.create(245, 80, 5, -0.03f, 3, 60, 200), goi));
			goi.moverInfo.handler.setLoop(goi.moverInfo, 1);

			goi.image = GameImage.create("bossMai");

			return goi;
		}

		protected override void move(GameObjectInfo info)
		{
		}

		protected override void paint(GameObjectInfo info)
		{
			// iVal[8] counts paint calls. With post-increment the test sees 0 to 15, so iVal[9]
			// steps once every 16 calls and the frame iVal[9] % 2 alternates between 0 and 1.
			if (info.iVal[8]++ == 15)
			{
				info.iVal[8] = 0;
				++info.iVal[9];
			}

			info.image.animate(info.iVal[9] % 2);
		}

		public override bool death(GameObjectInfo info)
		{
			return true;
		}

	}
}
