/*
 * Spawns an emitter that circles via RotateMover around (x, y) from angle d and leaves a trail of
 * slowly accelerating bullets while it stays at least 15 units inside the screen. Its emission
 * angle starts opposite d and turns after each shot in the direction set by leftFlag. bulletDiv
 * picks the colour; any value other than DIV0 or DIV1 also gives a longer period and a wider turn.
 */
namespace drarira.game_object
{
	using drarira.game_object.mover.d2;
	using drarira.image;
	using Microsoft.Xna.Framework;
	using drarira.game_object.mover;
	using drarira.util;
	using drarira.manager;
	
	public class YamiRotBullet : GameObject
	{
		public const int DIV0 = 0;
		public const int DIV1 = 1;
		
		private static YamiRotBullet handler;
		static YamiRotBullet()
		{
			{
				handler = new YamiRotBullet();
			}
		}
		
		
		/// <summary>
		/// iVal[9] stores leftFlag as 1 or 0, fVal[2] the emission angle and iVal[1] the division
		/// that move reads.
		/// </summary>
		public static GameObjectInfo create(float x, float y, float d, bool leftFlag, int bulletDiv)
		{
			
			GameObjectInfo info = GameObjectManager.createEffect2Info();
			if (bulletDiv == YamiRotBullet.DIV0 || bulletDiv == YamiRotBullet.DIV1)
			{
				info.moverInfo = MoverInfo.setMoverInfo(RotateMover.create(x, y, d, leftFlag?0.6f:-0.6f, 0, 0, 2, 0.1f, 6, 1.0f, 1.0f, 0, 0.0f), info);
			}
			else
			{
				info.moverInfo = MoverInfo.setMoverInfo(RotateMover.create(x, y, d, leftFlag?0.6f:-0.6f, 0, 0, 2, 0.1f, 6, 1.0f, 1.0f, 0, 0.0f), info);
			}
			info.handler = YamiRotBullet.handler;
			info.hp = 1;
			info.imageId = "mb1_red";
			info.pos.X = x;
			info.pos.Y = y;
			info.image = GameImage.create(info.imageId);
			info.image.alpha(255);
			info.image.addMode = true;
			info.iVal[9] = leftFlag ? 1 : 0;
			info.fVal[2] = d + 180.0f;
			info.iVal[1] = bulletDiv;
			
			return info;
		}
		
		protected override void  move(GameObjectInfo info)
		{
			float th = 15;
			int spa;
			if (info.iVal[1] == YamiRotBullet.DIV0 || info.iVal[1] == YamiRotBullet.DIV1)
			{
				spa = 5;
			}
			else
			{
				spa = 6;
			}
			// Fires every spa counts once count passes 5, so for DIV0 the first shot comes at
			// count 10. Each shot uses the angle from before the turn, so a left-turning DIV0
			// emitter fires at d + 180, then d + 173.5, and so on.
			if (info.count % spa == 0 && info.count > 5)
			{
				if (info.pos.X - th > 0 && info.pos.X + th < GameManager.width)
				{
					if (info.pos.Y - th > 0 && info.pos.Y + th < GameManager.height)
					{
						float angle = info.fVal[2];
						if (info.iVal[1] == YamiRotBullet.DIV0 || info.iVal[1] == YamiRotBullet.DIV1)
						{
							if (info.iVal[9] == 1)
								info.fVal[2] += -6.5f;
							else
								info.fVal[2] += 6.5f;
						}
						else
						{
							if (info.iVal[9] == 1)
								info.fVal[2] += -7f;
							else
								info.fVal[2] += 7f;
						}
						if (info.iVal[1] == YamiRotBullet.DIV0)
							BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(angle, 0.1f, 0.04f, 4), "vb1_red");
						else if (info.iVal[1] == YamiRotBullet.DIV1)
							BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(angle, 0.1f, 0.04f, 4), "vb1_purple");
						else
							BasicBullet.create(GameObjectManager.createEnemyBInfo(), info.pos.X, info.pos.Y, BasicMover.create(angle, 0.1f, 0.04f, 4), "vb1_blue");
					}
				}
			}
		}
		protected override void  paint(GameObjectInfo info)
		{
		}
		public override bool death(GameObjectInfo info)
		{
			return true;
		}
	}
}
