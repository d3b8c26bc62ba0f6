/*
 * Contract for a vertex effect that is updated, drawn through a manager, and released.
 */
using System.Xml.XPath;
using Microsoft.Xna.Framework.Graphics;

namespace drarira.effect
{
    public interface EasyVertexEffect
    {
        bool update();

        void draw(VertexEffectManager manager);

        void release();
    }
}
