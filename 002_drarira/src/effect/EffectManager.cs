/*
 * Keeps, in static state, the registry of named effect sets and the list of running effects. init
 * loads every compiled effect texture and sets up the effect types. effect() turns a registered
 * set into running GameEffects. action() and paint() run each frame to advance and draw them, and
 * action() drops any effect that reports it has finished.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using drarira.image;
using Microsoft.Xna.Framework.Content;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using drarira.util;

namespace drarira.effect
{
    public class EffectManager
    {
        /// <summary>
        /// Keyed by EffectSet.name, so there is at most one set per name.
        /// </summary>
        private static Dictionary<string, EffectSet> effectSetList = new Dictionary<string, EffectSet>();

        /// <summary>
        /// Running effects in start order, which is also the order paint draws them.
        /// </summary>
        private static List<GameEffect> effectList = new List<GameEffect>();

        public static string[] effectImageNameList;

        /// <summary>
        /// Must run before effect() so that the textures and the per-type setup exist.
        /// </summary>
        public static void init(ContentManager content)
        {
            List<string> nameList = new List<string>();

            string[] fileList = Directory.GetFiles("Content/effect_img/");

            foreach (string f in fileList)
            {
                string fileName = new FileInfo(f).Name;
                // Only ".xnb" files count. Cutting the four-character extension gives the asset
                // name, e.g. "spark.xnb" becomes "spark" and is loaded as "effect_img/spark".
                if (fileName.EndsWith(".xnb"))
                {
                    fileName = fileName.Substring(0, fileName.Length - 4);
                    nameList.Add(fileName);
                }
            }

            effectImageNameList = nameList.ToArray();

            for (int i = 0; i < effectImageNameList.Length; i++)
            {
                GameImageSourceMap.master.add(effectImageNameList[i],
                    new GameImageSource(content.Load<Texture2D>("effect_img/" + effectImageNameList[i])));
            }

            ParticleEffect.init();
            RingEffect.init();
            RayEffect.init();
            BallEffect.init();
            ThunderEffect.init();
        }

        /// <summary>
        /// Effects that are not in the running list are ignored. A listed effect is only marked
        /// here; it leaves the list later, when its action() returns true.
        /// </summary>
        public static void deleteEffect(GameEffect effect, bool fadeout = true)
        {
            if (effectList.Contains(effect))
            {
                effect.delete(fadeout);
            }
        }

        public static void deleteEffectAll(bool fadeout)
        {
            foreach (GameEffect e in effectList)
            {
                e.delete(fadeout);
            }
        }

        /// <summary>
        /// A set whose name is already registered replaces the old set.
        /// </summary>
        public static void regist(EffectSet set)
        {
            if (effectSetList.ContainsKey(set.name))
            {
                effectSetList.Remove(set.name);
            }
            effectSetList.Add(set.name, set);
        }

        public static void action()
        {
            for (int i = 0; i < effectList.Count; i++)
            {
                GameEffect e = effectList[i];
                if (e.action())
                {
                    e.release();
                    effectList.RemoveAt(i);
                    // Stepping i back keeps the loop on the element that slid into slot i. With
                    // [A,B,C], removing A at i=0 means B is checked next, still at i=0.
                    i--;
                }
            }
        }

        public static void paint()
        {
            foreach (GameEffect e in effectList)
            {
                e.paint();
            }
        }

        /// <summary>
        /// An unregistered name makes the dictionary lookup throw KeyNotFoundException. Returns one
        /// effect per entry of the set, and those effects are also added to the running list.
        /// </summary>
        public static GameEffect[] effect(string name, float x, float y, float z, Vector3 d, Vector3 rotate = default, GamePosition target = null)
        {
            EffectSet set = effectSetList[name];
            GameEffect[] effects = set.create(name, x, y, z, d, rotate, target);
            effectList.AddRange(effects);
            return effects;
        }

        public static int getActiveEffectCount()
        {
            return effectList.Count;
        }
    }
}
