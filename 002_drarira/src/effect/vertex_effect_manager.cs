/*
 * Batches textured, coloured triangle strips per image and draws them with a BasicEffect.
 * VertexEffectManager owns one vertex array and gives each image a fixed slice of it on first use.
 * A frame runs begin to rewind every slice, then addVertex calls, then end, which sets render
 * state and the camera and draws each non-empty slice as one strip. EasyVertexEffectManager groups
 * effects by manager, updates them, and releases and drops those whose update reports they are
 * finished. OldRingEffect is a pooled effect that animates an arc or ring through StateMover
 * values and writes its vertices into a manager under its own world matrix.
 */
using System;
using System.Collections.Generic;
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
    /** 頂点エフェクトを管理するクラス */
    public class VertexEffectManager {

        /** 描画モード種別 */
        public enum DrawMode {
            /** 通常 */
            NORMAL
            /** 加算 */
            ,ADD
            /** 減算 */
            ,SUBTRACT
        }

        /** 頂点キャッシュ配列 */
        private VertexPositionColorTexture[] vertexCache;
        /** 頂点キャッシュで使用済みの座標 */
        private int vertexCacheUseMemPos = 0;
        /** ワールド座標 */
        public Matrix world;
        /** ワールド座標で頂点を登録するかどうか */
        public Boolean isWorld = false;
        /** カメラ */
        public Camera camera;
        /** 頂点管理クラス */
        private Dictionary<GameImageSource, VertexManagerData> vertexCacheManagerData = new Dictionary<GameImageSource, VertexManagerData>();
        /** ベーシックエフェクト */
        private BasicEffect basicEffect;
        /** 頂点情報 */
        private VertexDeclaration vertexDeclaration = null;
        /** 減算: ReverseSubtract computes dest - src*alpha, which darkens what is already drawn. */
        private static readonly BlendState subtractBlend = new BlendState {
            ColorBlendFunction = BlendFunction.ReverseSubtract, AlphaBlendFunction = BlendFunction.ReverseSubtract,
            ColorSourceBlend = Blend.SourceAlpha, AlphaSourceBlend = Blend.SourceAlpha,
            ColorDestinationBlend = Blend.One, AlphaDestinationBlend = Blend.One };
        /** グラフィックデバイス */
        private GraphicsDevice graphicsDevice;
        /** スクリーンの横幅 */
        private float screenWidth;
        /** スクリーンの高さ */
        private float screenHeight;
        /** 描画モード */
        private DrawMode drawMode;

        /** 初期化を行う */
        public void init(GraphicsDevice gd, float w, float h, int size, DrawMode mode) {
            // init must run before any other call. size has to cover every slice handed out later,
            // which is 3000 vertices for each image first seen by addVertex.
            graphicsDevice = gd;
            screenWidth = w;
            screenHeight = h;
            drawMode = mode;
            vertexCache = new VertexPositionColorTexture[size];
            for (int i = 0; i < vertexCache.Length; i++) {
                vertexCache[i] = new VertexPositionColorTexture();
            }

            // Vertex colour is enabled here, but texturing is switched on only in end, just before
            // drawing.
            basicEffect = new BasicEffect(graphicsDevice);
            basicEffect.VertexColorEnabled = true;
            vertexDeclaration = VertexPositionColorTexture.VertexDeclaration;
        }

        /** 解放を行う */
        public void dispose() {

        }

        /** 頂点を追加する */
        public VertexManagerData addVertex(GameImageSource imageSrc, Vector3 pos, Color c, Vector2 uv) {

            VertexManagerData data = null;
            // The first vertex for a new image reserves a 3000-vertex slice after all earlier
            // slices. For example, the second image gets cacheIndex 3000.
            if (vertexCacheManagerData.ContainsKey(imageSrc)) {
                data = vertexCacheManagerData[imageSrc];
            } else {
                data = createVertexManagerData(imageSrc, 3000);
            }

            // When the slice already holds size vertices this frame, the vertex is dropped without
            // error and the slice is still returned.
            if (data.nowPos >= data.size) {
                return data;
            }

            vertexCache[data.cacheIndex + data.nowPos].Color = c;
            // When isWorld is set (OldRingEffect.draw sets it around its own calls), the position
            // is stored after being transformed by world; otherwise it is stored as given.
            if (isWorld) {
                vertexCache[data.cacheIndex + data.nowPos].Position = Vector3.Transform(pos, world);
            } else {
                vertexCache[data.cacheIndex + data.nowPos].Position = pos;
            }
            vertexCache[data.cacheIndex + data.nowPos].TextureCoordinate = uv;

            // nowPos is both the write cursor and the vertex count that end draws.
            data.nowPos++;
            return data;
        }

        /** 頂点を管理するクラスを生成 */
        public VertexManagerData createVertexManagerData(GameImageSource imageSrc, int size) {
            // Slices are carved from the array in order and are never handed back. Dictionary.Add
            // throws if imageSrc already has a slice, so calling this directly for an image
            // already in use fails.
            VertexManagerData ret = new VertexManagerData(vertexCacheUseMemPos, size);
            vertexCacheUseMemPos += size;
            vertexCacheManagerData.Add(imageSrc, ret);
            return ret;
        }

        /** 描画を開始 */
        public void begin() {
            // Only the counts are rewound; the old vertex data stays in the array and is
            // overwritten by the next addVertex calls. This must run every frame before vertices
            // are added, or slices keep filling until they drop vertices.
            foreach (GameImageSource imageSrc in vertexCacheManagerData.Keys) {
                vertexCacheManagerData[imageSrc].nowPos = 0;
            }
        }

        /** 描画を終了 */
        public void end() {

            // Culling is off, so a strip shows from both sides whatever its rotation or the
            // direction its vertices were emitted in.
            graphicsDevice.RasterizerState = RasterizerState.CullNone;
            // Depth is disabled in every mode, so ring draw order alone decides overlap.
            graphicsDevice.DepthStencilState = DepthStencilState.None;

            // The blend mode fixed in init applies to every slice this manager draws.
            if (drawMode == DrawMode.NORMAL) {
                // Normal blending is standard alpha blending.
                graphicsDevice.BlendState = BlendState.NonPremultiplied;
            } else if (drawMode == DrawMode.ADD) {
                graphicsDevice.BlendState = BlendState.Additive;
            } else if (drawMode == DrawMode.SUBTRACT) {
                graphicsDevice.BlendState = subtractBlend;
            }

            // View and projection come from the assigned camera, or from a default one created on
            // first use.
            Camera camera = getCamera();
            basicEffect.View = camera.view;
            basicEffect.Projection = camera.projection;

            // Each slice sets its own image below, so texturing and vertex colour are combined for
            // all of them.
            basicEffect.TextureEnabled = true;
            basicEffect.VertexColorEnabled = true;

            foreach (GameImageSource imageSrc in vertexCacheManagerData.Keys) {
                VertexManagerData data = vertexCacheManagerData[imageSrc];
                // A slice with no vertices this frame is skipped, so unused images cost no draw
                // call.
                if (data.nowPos == 0) {
                    continue;
                }
                Texture2D texture = imageSrc.image;
                basicEffect.Texture = texture;

                foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes) {
                    pass.Apply();
                    // The sampler is set after pass.Apply, so LinearWrap is the state in force for
                    // the draw. Wrapping makes texture coordinates pushed past 0..1 by the scroll
                    // offsets repeat the image.
                    graphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

                    // Each image's vertices form one strip, and n vertices yield n - 2 triangles,
                    // so 12 vertices draw 10. Consecutive effects sharing an image are joined into
                    // the same strip.
                    graphicsDevice.DrawUserPrimitives<VertexPositionColorTexture>(PrimitiveType.TriangleStrip, vertexCache, data.cacheIndex, data.nowPos - 2);
                }
            }

        }

        /** カメラを取得 */
        public Camera getCamera() {

            // A camera assigned to the public field is used as is. Otherwise one is built once and
            // cached, placed on the positive z axis at 1748.5 * tan(pi/8) and aimed along negative
            // z with a pi/4 field of view.
            if (camera == null) {
                float cameraLen = (float)(1748.5 * Math.Tan((MathHelper.Pi / 8)));
                Vector3 cameraPosition = new Vector3(0, 0, cameraLen);
                Vector3 cameraTarget = new Vector3(0, 0, -cameraLen);
                camera = new Camera(cameraPosition, cameraTarget, Vector3.Up,
                        (float)(Math.PI / 4), screenWidth, screenHeight,
                        1, 1110000, true);
            }

            return camera;
        }

    }

    /** 頂点エフェクトの管理データ */
    public class VertexManagerData {
        /** キャッシュの配列での位置 */
        public int cacheIndex;
        /** サイズ */
        public int size;
        /** 座標 */
        public int nowPos;
        /** コンストラクタ */
        public VertexManagerData(int cacheIndex, int size) {
            // nowPos starts at 0, so a new slice is empty until addVertex writes to it.
            this.cacheIndex = cacheIndex;
            this.size = size;
        }
    }

    /** 簡単に頂点エフェクトを管理できるクラス */
    public class EasyVertexEffectManager {

        /** 管理用のマップ */
        private Dictionary<VertexEffectManager, List<EasyVertexEffect>> map = new Dictionary<VertexEffectManager,List<EasyVertexEffect>>();

        /** 追加 */
        public void add(VertexEffectManager manager, EasyVertexEffect effect) {
            // The effect list for a manager is created on its first add.
            if (!map.ContainsKey(manager)) {
                map.Add(manager, new List<EasyVertexEffect>());
            }
            map[manager].Add(effect);
        }

        /** 更新 */
        public void update() {
            List<EasyVertexEffect> list = null;
            foreach (VertexEffectManager manager in map.Keys) {
                list = map[manager];
                for (int i = 0; i < list.Count; i++) {
                    // update returning true means the effect has finished. It is released and
                    // removed, and i is stepped back so the element that moved into slot i is not
                    // skipped.
                    if (list[i].update()) {
                        list[i].release();
                        list.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /** 描画 */
        public void draw(VertexEffectManager manager) {
            // A manager with no registered effects draws nothing; otherwise every effect in its
            // list is drawn in insertion order.
            if (!map.ContainsKey(manager)) {
                return;
            }
            List<EasyVertexEffect> list = map[manager];
            for (int i = 0; i < list.Count; i++) {
                list[i].draw(manager);
            }
        }

        /** 解放 */
        public void dispose() {
            // Every effect is released and each list is emptied, but the managers stay as keys, so
            // later adds reuse those lists.
            List<EasyVertexEffect> list = null;
            foreach (VertexEffectManager manager in map.Keys) {
                list = map[manager];
                for (int i = 0; i < list.Count; i++) {
                    list[i].release();
                }
                list.Clear();
            }
        }

    }

    /** 輪の形をしたエフェクト */
    public class OldRingEffect : EasyVertexEffect {

        /** キャッシュサイズ */
        private const int CHACE_SIZE = 500;
        /** キャッシュ */
        public static Stack<OldRingEffect> cache = new Stack<OldRingEffect>();
        /** 三角形の数 */
        public int triangleCount = 0;
        /** 一周の頂点の数 */
        public int vertex;
        /** 外側の半径StateMover */
        public StateMover outerState;
        /** 真ん中の半径StateMover */
        public StateMover middleState;
        /** 内側の半径StateMover */
        public StateMover innerState;
        /** 外側の高さStateMover */
        public StateMover outerHeightState;
        /** 真ん中の高さStateMover */
        public StateMover middleHeightState;
        /** 内側の高さStateMover */
        public StateMover innerHeightState;
        /** 外側の色 */
        public Color outerColor;
        /** 真ん中の色 */
        public Color middleColor;
        /** 内側の色 */
        public Color innerColor;
        /** 外側の透明度StateMover */
        public StateMover outerAlphaState;
        /** 真ん中の透明度StateMover */
        public StateMover middleAlphaState;
        /** 内側の透明度StateMover */
        public StateMover innerAlphaState;
        /** U方向の長さ */
        public float uLen;
        /** V方向の長さ */
        public float vLen;
        /** U方向のスクロールStateMover */
        public StateMover uScrollState;
        /** V方向のスクロールStateMover */
        public StateMover vScrollState;
        /** X軸の回転StateMover */
        public StateMover rotateXState;
        /** Y軸の回転StateMover */
        public StateMover rotateYState;
        /** Z軸の回転StateMover */
        public StateMover rotateZState;
        /** ワールド座標 */
        public Matrix worldTrans;
        /** 使用する画像 */
        public GameImageSource image;
        /** 開始時の角度 */
        public float startD;
        /** 回転する角度 */
        public float angle;
        /** 真ん中の半径StateMoverが存在するかどうか */
        private Boolean middleFlag;

        /** コンストラクタ */
        public static OldRingEffect create(
            int vertex, float startD, float angle,
            StateMover outerState, StateMover middleState, StateMover innerState
            , StateMover outerHeightState, StateMover middleHeightState, StateMover innerHeightState
            , Color outerColor, Color middleColor, Color innerColor
            , StateMover outerAlphaState, StateMover middleAlphaState, StateMover innerAlphaState
            , float uLen, float vLen, StateMover uScrollState, StateMover vScrollState
            , StateMover rotateXState, StateMover rotateYState, StateMover rotateZState, Vector3 pos, GameImageSource image) {

            // Instances come from the pool filled by init. Stack.Pop throws on an empty stack, so
            // init must have run and at most CHACE_SIZE rings can be out at once.
            OldRingEffect ret = cache.Pop();
            ret.middleFlag = true;
            ret.vertex = vertex;
            // The start angle and sweep are stored negated, and draw uses them as stored, in
            // radians.
            ret.startD = -startD;
            ret.angle = -angle;
            ret.outerState = outerState;
            ret.middleState = middleState;
            ret.innerState = innerState;
            ret.outerHeightState = outerHeightState;
            ret.middleHeightState = middleHeightState;
            ret.innerHeightState = innerHeightState;
            ret.outerColor = outerColor;
            ret.middleColor = middleColor;
            ret.innerColor = innerColor;
            ret.outerAlphaState = outerAlphaState;
            ret.middleAlphaState = middleAlphaState;
            ret.innerAlphaState = innerAlphaState;
            ret.uLen = uLen;
            ret.vLen = vLen;
            ret.uScrollState = uScrollState;
            ret.vScrollState = vScrollState;
            ret.rotateXState = rotateXState;
            ret.rotateYState = rotateYState;
            ret.rotateZState = rotateZState;
            // The translation shifts x by -400 and y by -300 and negates y. For example, pos (400,
            // 300, 0) maps to the origin, and a larger pos.Y moves the ring down.
            ret.worldTrans = Matrix.CreateTranslation(new Vector3(pos.X - 400, -(pos.Y - 300), pos.Z));
            ret.image = image;
            // triangleCount follows vertex. For example, vertex 8 gives 2*8*4+1 = 65 here and
            // 2*8*2-1 = 31 in the two-band overload.
            ret.triangleCount = 2 * ret.vertex * 4 + 1;

            return ret;
        }

        /** コンストラクタ */
        public static OldRingEffect create(int vertex, float startD, float angle,
            StateMover outerState, StateMover innerState
            , StateMover outerHeightState, StateMover innerHeightState
            , Color outerColor, Color innerColor
            , StateMover outerAlphaState, StateMover innerAlphaState
            , float uLen, float vLen, StateMover uScrollState, StateMover vScrollState
            , StateMover rotateXState, StateMover rotateYState, StateMover rotateZState, Vector3 pos, GameImageSource image) {

            OldRingEffect ret = cache.Pop();
            // In the two-band form the inner arguments go into the middle slots, so draw's single
            // band runs from the outer radius to the given inner one. The inner fields stay as
            // release left them, which is null.
            ret.middleFlag = false;
            ret.vertex = vertex;
            ret.startD = -startD;
            ret.angle = -angle;
            ret.outerState = outerState;
            ret.middleState = innerState;
            ret.outerHeightState = outerHeightState;
            ret.middleHeightState = innerHeightState;
            ret.outerColor = outerColor;
            ret.middleColor = innerColor;
            ret.outerAlphaState = outerAlphaState;
            ret.middleAlphaState = innerAlphaState;
            ret.uLen = uLen;
            ret.vLen = vLen;
            ret.uScrollState = uScrollState;
            ret.vScrollState = vScrollState;
            ret.rotateXState = rotateXState;
            ret.rotateYState = rotateYState;
            ret.rotateZState = rotateZState;
            ret.worldTrans = Matrix.CreateTranslation(new Vector3(pos.X - 400, -(pos.Y - 300), pos.Z));
            ret.image = image;
            ret.triangleCount = 2 * ret.vertex * 2 - 1;

            return ret;
        }

        /** 更新 */
        public bool update() {
            // Each mover that is still live is stepped once. Null movers are allowed here, but
            // draw reads most of them without checks.
            if (outerState != null && outerState.isLive) {
                outerState.update();
            }
            if (middleState != null && middleState.isLive) {
                middleState.update();
            }
            if (innerState != null && innerState.isLive) {
                innerState.update();
            }
            if (outerHeightState != null && outerHeightState.isLive) {
                outerHeightState.update();
            }
            if (middleHeightState != null && middleHeightState.isLive) {
                middleHeightState.update();
            }
            if (innerHeightState != null && innerHeightState.isLive) {
                innerHeightState.update();
            }
            if (outerAlphaState != null && outerAlphaState.isLive) {
                outerAlphaState.update();
            }
            if (middleAlphaState != null && middleAlphaState.isLive) {
                middleAlphaState.update();
            }
            if (innerAlphaState != null && innerAlphaState.isLive) {
                innerAlphaState.update();
            }
            if (uScrollState != null && uScrollState.isLive) {
                uScrollState.update();
            }
            if (vScrollState != null && vScrollState.isLive) {
                vScrollState.update();
            }
            if (rotateXState != null && rotateXState.isLive) {
                rotateXState.update();
            }
            if (rotateYState != null && rotateYState.isLive) {
                rotateYState.update();
            }
            if (rotateZState != null && rotateZState.isLive) {
                rotateZState.update();
            }
            // The ring counts as finished (true) only when every non-null mover has stopped. While
            // any is still live it returns false and stays in the manager's list.
            if ((outerState != null && outerState.isLive)
             || (middleState != null && middleState.isLive)
             || (innerState != null && innerState.isLive)
             || (outerHeightState != null && outerHeightState.isLive)
             || (middleHeightState != null && middleHeightState.isLive)
             || (innerHeightState != null && innerHeightState.isLive)
             || (outerAlphaState != null && outerAlphaState.isLive)
             || (middleAlphaState != null && middleAlphaState.isLive)
             || (innerAlphaState != null && innerAlphaState.isLive)
             || (uScrollState != null && uScrollState.isLive)
             || (vScrollState != null && vScrollState.isLive)
             || (rotateXState != null && rotateXState.isLive)
             || (rotateYState != null && rotateYState.isLive)
             || (rotateZState != null && rotateZState.isLive)
              ) {
                return false;
            } else {
                return true;
            }
        }

        /** 描画 */
        public void draw(VertexEffectManager manager) {

            // gakudo is the angle per segment. The outer edge gets two vertices per segment (a
            // corner and an extra point) and the inner edge one, hence u = uLen/(2*vertex) against
            // u2 = uLen/vertex. For example, vertex 4 and uLen 1 give u 0.125 and u2 0.25.
            float gakudo = (float)(angle / vertex);
            float u = (float)(uLen / (vertex * 2));
            float u2 = (float)(uLen / (vertex));
            float v = 0;
            float v2 = 0;
            // With a middle ring, the first band uses the upper half of v, from vLen/2 to vLen,
            // leaving the lower half for the second band. A two-band ring spans the whole range
            // from 0 to vLen.
            if (middleFlag) {
                v = vScrollState.val + vLen / 2;
                v2 = vScrollState.val + vLen;
            } else {
                v = vScrollState.val;
                v2 = vScrollState.val + vLen;
            }

            // The first outer and middle corners sit at startD on circles of the current radii, in
            // the plane where z is the height value.
            float outerPx = outerState.val * (float)Math.Cos(startD);
            float outerPy = outerState.val * (float)Math.Sin(startD);

            float middlePx = middleState.val * (float)Math.Cos(startD);
            float middlePy = middleState.val * (float)Math.Sin(startD);

            float loadX = 0;
            float loadY = 0;
            float nextX = 0;
            float nextY = 0;

            // rotateXState is passed as yaw, rotateYState as pitch and rotateZState as roll, all
            // in degrees. Multiplying by worldTrans afterwards rotates the ring about its own
            // centre before moving it into place.
            Matrix afterTrans = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(rotateXState.val), MathHelper.ToRadians(rotateYState.val), MathHelper.ToRadians(rotateZState.val)) * worldTrans;

            // The manager transforms every following vertex by this matrix until isWorld is
            // cleared at the end of draw.
            manager.isWorld = true;
            manager.world = afterTrans;

            // The first band's inner edge is the middle ring, so its colour comes from middleColor
            // with the middle alpha mover. The alpha values are cast to byte and act as 0 to 255.
            Color innerColor = new Color(middleColor.R, middleColor.G, middleColor.B, (byte)middleAlphaState.val);

            Color outerColor = new Color(this.outerColor.R, this.outerColor.G, this.outerColor.B, (byte)outerAlphaState.val);

            //1周目

            //こっちは外側
            manager.addVertex(image, new Vector3(outerPx, outerPy, outerHeightState.val), outerColor, new Vector2(uScrollState.val, v2));

            //1周目のメインループ
            for (int i = 0; i < vertex; i++) {
                // Each segment emits outer corner i, middle corner i, an extra outer point, then
                // middle corner i+1. On i = 0 the outer corner repeats the vertex just emitted, so
                // each ring opens with a doubled vertex that keeps the join triangles from the
                // previous ring in the shared strip at zero area.
                manager.addVertex(image, new Vector3(outerPx, outerPy, outerHeightState.val), outerColor, new Vector2(u * (i * 2) + uScrollState.val, v2));
                manager.addVertex(image, new Vector3(middlePx, middlePy, middleHeightState.val), innerColor, new Vector2(u2 * i + uScrollState.val, v));

                loadX = outerPx;
                loadY = outerPy;
                // The previous outer corner is kept in loadX/loadY before the corners move on to
                // angle startD + gakudo*(i+1).
                outerPx = outerState.val * (float)Math.Cos(startD + gakudo * (i + 1));
                outerPy = outerState.val * (float)Math.Sin(startD + gakudo * (i + 1));

                middlePx = middleState.val * (float)Math.Cos(startD + gakudo * (i + 1));
                middlePy = middleState.val * (float)Math.Sin(startD + gakudo * (i + 1));

                //中線
                float hankei = Util.length(outerPx, outerPy, loadX, loadY) / 2;
                // The extra outer vertex is built from the new corner and the previous one through
                // Util.toVector. It takes the odd u step i*2+1 between the two corners' even
                // steps.
                Vector2 centerC = new Vector2(outerPx, outerPy) + Util.toVector(outerPx, outerPy, loadX, loadY);//中線の長さ(ベクトル）
                nextX = centerC.X;
                nextY = centerC.Y;

                //こっちが外側の
                manager.addVertex(image, new Vector3(nextX, nextY, outerHeightState.val), outerColor, new Vector2(u * (i * 2 + 1) + uScrollState.val, v2));
                manager.addVertex(image, new Vector3(middlePx, middlePy, middleHeightState.val), innerColor, new Vector2(u2 * (i + 1) + uScrollState.val, v));
            }

            //最後の点を収穫
            outerPx = outerState.val * (float)Math.Cos(startD + angle);
            // startD + angle is the same angle as startD + gakudo*vertex, the far end of the
            // sweep, and it takes u = uLen.
            outerPy = outerState.val * (float)Math.Sin(startD + angle);

            manager.addVertex(image, new Vector3(outerPx, outerPy, outerHeightState.val), outerColor, new Vector2(uLen + uScrollState.val, v2));

            // The middle vertex at the far end closes the first band. It is emitted only when
            // there is a second band, which starts from this corner.
            if (middleFlag) {
                manager.addVertex(image, new Vector3(middlePx, middlePy, middleHeightState.val), innerColor, new Vector2(u2 * vertex + uScrollState.val, v));
                //２周目

                v = vScrollState.val;
                // The second band uses the lower half of v and runs between the middle and inner
                // rings, starting at the far end of the sweep.
                v2 = vScrollState.val + vLen / 2;

                //計算
                outerPx = middleState.val * (float)Math.Cos(startD + gakudo * vertex);
                outerPy = middleState.val * (float)Math.Sin(startD + gakudo * vertex);

                middlePx = innerState.val * (float)Math.Cos(startD + gakudo * vertex);
                middlePy = innerState.val * (float)Math.Sin(startD + gakudo * vertex);

                loadX = 0;
                loadY = 0;
                nextX = 0;
                nextY = 0;

                // In the second band the middle ring is the outer edge and the inner ring the
                // inner edge, so the colours are rebuilt from middleColor and innerColor with
                // their alpha movers.
                innerColor = new Color(this.innerColor.R, this.innerColor.G, this.innerColor.B, (byte)innerAlphaState.val);
                outerColor = new Color(this.middleColor.R, this.middleColor.G, this.middleColor.B, (byte)middleAlphaState.val);

                //２周目のメインループ
                for (int i = 0, j = vertex; i < vertex; i++, j--) {
                    //こっちは外側
                    manager.addVertex(image, new Vector3(outerPx, outerPy, middleHeightState.val), outerColor, new Vector2(u * (j * 2) + uScrollState.val, v2));
                    manager.addVertex(image, new Vector3(middlePx, middlePy, innerHeightState.val), innerColor, new Vector2(u2 * j + uScrollState.val, v));

                    loadX = outerPx;
                    loadY = outerPy;
                    // j counts down from vertex to 1, so the band is traced back from the end
                    // angle to startD and the strip continues from where the first band stopped.
                    // The u steps j*2, j*2-1 and j mirror the first band, so the texture lines up
                    // across both bands.
                    outerPx = middleState.val * (float)Math.Cos(startD + gakudo * (j - 1));
                    outerPy = middleState.val * (float)Math.Sin(startD + gakudo * (j - 1));

                    middlePx = innerState.val * (float)Math.Cos(startD + gakudo * (j - 1));
                    middlePy = innerState.val * (float)Math.Sin(startD + gakudo * (j - 1));

                    //中線
                    float hankei = Util.length(outerPx, outerPy, loadX, loadY) / 2;
                    // The extra point between middle-ring corners is built the same way as in the
                    // first band, at the odd u step j*2-1.
                    Vector2 centerC = new Vector2(outerPx, outerPy) + Util.toVector(outerPx, outerPy, loadX, loadY);//中線の長さ(ベクトル）
                    nextX = centerC.X;
                    nextY = centerC.Y;

                    //こっちが外側の
                    manager.addVertex(image, new Vector3(nextX, nextY, middleHeightState.val), outerColor, new Vector2(u * (j * 2 - 1) + uScrollState.val, v2));
                    manager.addVertex(image, new Vector3(middlePx, middlePy, innerHeightState.val), innerColor, new Vector2(u2 * (j - 1) + uScrollState.val, v));
                }

                //最後の点を収穫
                outerPx = middleState.val * (float)Math.Cos(startD);
                outerPy = middleState.val * (float)Math.Sin(startD);

                // The closing middle corner at startD is emitted twice. The repeat, like the
                // doubled vertex at the start, leaves zero-area triangles where the next ring
                // using this image joins the strip.
                manager.addVertex(image, new Vector3(outerPx, outerPy, middleHeightState.val), outerColor, new Vector2(uScrollState.val, v2));
                manager.addVertex(image, new Vector3(outerPx, outerPy, middleHeightState.val), outerColor, new Vector2(uScrollState.val, v2));
            } else {
                // In the two-band form the far outer corner from above is emitted a second time,
                // which doubles the ring's last vertex in the same way.
                manager.addVertex(image, new Vector3(outerPx, outerPy, outerHeightState.val), outerColor, new Vector2(uLen + uScrollState.val, v2));
            }

            // isWorld is cleared so later addVertex calls on this manager store positions
            // untransformed again.
            manager.isWorld = false;
        }

        /// <summary>
        /// Fills the pool with CHACE_SIZE instances. It must run before the first create, and
        /// calling it again adds another batch.
        /// </summary>
        public static void init() {
            for (int i = 0; i < CHACE_SIZE; i++) {
                OldRingEffect effect = new OldRingEffect();
                cache.Push(effect);
            }
        }
        
        /// <summary>
        /// Every mover is reset by StateMover.release, which puts it back into a live, zeroed state
        /// and detaches its children. The fields are then cleared and the ring goes back to the
        /// pool.
        /// </summary>
        public void release() {
            if (outerState != null) {
                StateMover.release(outerState);
            }
            if (middleState != null) {
                StateMover.release(middleState);
            }
            if (innerState != null) {
                StateMover.release(innerState);
            }
            if (outerHeightState != null) {
                StateMover.release(outerHeightState);
            }
            if (middleHeightState != null) {
                StateMover.release(middleHeightState);
            }
            if (innerHeightState != null) {
                StateMover.release(innerHeightState);
            }
            if (outerAlphaState != null) {
                StateMover.release(outerAlphaState);
            }
            if (middleAlphaState != null) {
                StateMover.release(middleAlphaState);
            }
            if (innerAlphaState != null) {
                StateMover.release(innerAlphaState);
            }
            if (uScrollState != null) {
                StateMover.release(uScrollState);
            }
            if (vScrollState != null) {
                StateMover.release(vScrollState);
            }
            if (rotateXState != null) {
                StateMover.release(rotateXState);
            }
            if (rotateYState != null) {
                StateMover.release(rotateYState);
            }
            if (rotateZState != null) {
                StateMover.release(rotateZState);
            }
            outerState = null;
            middleState = null;
            innerState = null;
            outerHeightState = null;
            middleHeightState = null;
            innerHeightState = null;
            outerAlphaState = null;
            middleAlphaState = null;
            innerAlphaState = null;
            uScrollState = null;
            vScrollState = null;
            rotateXState = null;
            rotateYState = null;
            rotateZState = null;
            image = null;
            // Once pushed, the instance can be handed out again by create, so nothing may keep
            // using it after release.
            cache.Push(this);
        }

    }

}
