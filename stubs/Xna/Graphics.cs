// Part of a plain stand-in for the XNA 3.1 framework (XNA 3.1 cannot be had or run here),
// written for this project; it is not the real framework. This file: graphics. Nothing is
// rendered; SpriteBatch records what is drawn so that Game.Run can print the screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color : IEquatable<Color>
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }

        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0, 255); } }
        public static Color Red { get { return new Color(255, 0, 0, 255); } }
        public static Color Green { get { return new Color(0, 128, 0, 255); } }
        public static Color Blue { get { return new Color(0, 0, 255, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0, 255); } }
        public static Color Gray { get { return new Color(128, 128, 128, 255); } }
        public static Color CornflowerBlue { get { return new Color(100, 149, 237, 255); } }
        public static Color TransparentBlack { get { return new Color(0, 0, 0, 0); } }
        public static Color TransparentWhite { get { return new Color(255, 255, 255, 0); } }

        public static bool operator ==(Color a, Color b) { return a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A; }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
        public bool Equals(Color other) { return this == other; }
        public override bool Equals(object obj) { return obj is Color && this == (Color)obj; }
        public override int GetHashCode() { return (A << 24) | (R << 16) | (G << 8) | B; }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return "{R:" + R.ToString(c) + " G:" + G.ToString(c) + " B:" + B.ToString(c) + " A:" + A.ToString(c) + "}";
        }
    }

    public enum SpriteBlendMode { None, AlphaBlend, Additive }

    [Flags]
    public enum SpriteEffects { None = 0, FlipHorizontally = 1, FlipVertically = 256 }

    [Flags]
    public enum ColorWriteChannels { None = 0, Red = 1, Green = 2, Blue = 4, Alpha = 8, All = 15 }

    public enum CompareFunction { Never = 1, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }

    public enum StencilOperation { Keep = 1, Zero, Replace, IncrementSaturation, DecrementSaturation, Invert, Increment, Decrement }

    public enum BlendFunction { Add = 1, Subtract, ReverseSubtract, Min, Max }

    public enum Blend
    {
        Zero = 1, One = 2, SourceColor = 4, InverseSourceColor = 8, SourceAlpha = 16, InverseSourceAlpha = 32,
        DestinationAlpha = 64, InverseDestinationAlpha = 128, DestinationColor = 256, InverseDestinationColor = 512,
    }

    public enum CullMode { None = 1, CullClockwiseFace, CullCounterClockwiseFace }

    public enum SurfaceFormat { Color = 1 }

    public enum DepthFormat { Unknown, Depth24, Depth24Stencil8 }

    public sealed class RenderState
    {
        internal RenderState() { }

        public bool AlphaTestEnable { get; set; }
        public int ReferenceAlpha { get; set; }
        public CompareFunction AlphaFunction { get; set; } = CompareFunction.Always;
        public ColorWriteChannels ColorWriteChannels { get; set; } = ColorWriteChannels.All;
        public bool StencilEnable { get; set; }
        public CompareFunction StencilFunction { get; set; } = CompareFunction.Always;
        public StencilOperation StencilPass { get; set; } = StencilOperation.Keep;
        public int ReferenceStencil { get; set; }
        public BlendFunction AlphaBlendOperation { get; set; } = BlendFunction.Add;
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; } = Blend.One;
        public Blend DestinationBlend { get; set; } = Blend.Zero;
        public bool DepthBufferEnable { get; set; } = true;
        public CullMode CullMode { get; set; } = CullMode.CullCounterClockwiseFace;
    }

    public class GraphicsDevice
    {
        private RenderTarget2D target;
        // What this frame drew to the back buffer, in order.
        internal readonly List<string> FrameItems = new List<string>();

        internal GraphicsDevice() { RenderState = new RenderState(); }

        public RenderState RenderState { get; private set; }

        /// <summary>
        /// The color argument is ignored: this stub only empties the items recorded for the current
        /// target (the render target if one is set, else the frame), whereas XNA fills the buffer
        /// with that color.
        /// </summary>
        public void Clear(Color color)
        {
            if (target != null) target.Items.Clear();
            else FrameItems.Clear();
        }

        // What was last printed; a frame prints only when it differs.
        private List<string> shown;

        // Shows the back buffer as it stands: one screen line when it differs from the last one.
        public void Present()
        {
            if (shown != null && shown.SequenceEqual(FrameItems)) return;
            shown = new List<string>(FrameItems);
            Host.Print(string.Join(" | ", shown));
        }

        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            if (renderTargetIndex < 0 || renderTargetIndex > 3) throw new ArgumentOutOfRangeException("renderTargetIndex");
            // Indices 1 to 3 pass the range check but are then ignored here, whereas XNA binds a
            // further simultaneous render target at those indices.
            if (renderTargetIndex != 0) return;
            target = renderTarget;
            if (target != null) target.Items.Clear();
        }

        internal void BeginFrame()
        {
            FrameItems.Clear();
        }

        internal void Record(string item)
        {
            if (target != null) target.Items.Add(item);
            else FrameItems.Add(item);
        }
    }

    public abstract class GraphicsResource : IDisposable
    {
        internal GraphicsResource(GraphicsDevice graphicsDevice) { GraphicsDevice = graphicsDevice; }

        public GraphicsDevice GraphicsDevice { get; private set; }
        public string Name { get; set; }
        public bool IsDisposed { get; private set; }

        public virtual void Dispose()
        {
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        internal static GraphicsDevice NotNull(GraphicsDevice graphicsDevice)
        {
            if (graphicsDevice == null) throw new ArgumentNullException("graphicsDevice");
            return graphicsDevice;
        }
    }

    public class Texture2D : GraphicsResource
    {
        private Color[] pixels; // null until needed: all transparent black

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height) : base(NotNull(graphicsDevice))
        {
            if (width <= 0) throw new ArgumentOutOfRangeException("width");
            if (height <= 0) throw new ArgumentOutOfRangeException("height");
            Width = width;
            Height = height;
        }

        internal Texture2D(GraphicsDevice graphicsDevice, int width, int height, Color[] pixels, string name) : base(graphicsDevice)
        {
            Width = width;
            Height = height;
            this.pixels = pixels;
            Name = name;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public void GetData<T>(T[] data) where T : struct
        {
            Color[] source = Pixels(data);
            Array.Copy(source, data, source.Length);
        }

        public void SetData<T>(T[] data) where T : struct
        {
            Color[] target = Pixels(data);
            Array.Copy(data, target, target.Length);
        }

        private Color[] Pixels<T>(T[] data)
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
            if (data == null) throw new ArgumentNullException("data");
            // Only Color element arrays are accepted in this stub; XNA also takes other value
            // types, such as uint, when their total size matches the texture.
            if (typeof(T) != typeof(Color)) throw new NotSupportedException("The stand-in Texture2D holds Color data only.");
            if (data.Length != Width * Height)
                throw new ArgumentException("The size of the data passed in is too large or too small for this resource.");
            if (pixels == null) pixels = new Color[Width * Height];
            return pixels;
        }

        // What a draw of this texture shows on the text screen.
        internal string Label { get { return Name ?? "<texture " + Width + "x" + Height + ">"; } }

        public override string ToString() { return Label; }
    }

    public class RenderTarget2D : GraphicsResource
    {
        internal readonly List<string> Items = new List<string>();

        /// <summary>
        /// numberLevels and format are ignored by this stub, while XNA uses them to create mip
        /// levels and pick the pixel format.
        /// </summary>
        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
            : base(NotNull(graphicsDevice))
        {
            if (width <= 0) throw new ArgumentOutOfRangeException("width");
            if (height <= 0) throw new ArgumentOutOfRangeException("height");
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public Texture2D GetTexture()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
            // No pixels are carried over: GetData on the returned texture yields transparent
            // black, unlike XNA, whose texture holds what was rendered to the target.
            return new Texture2D(GraphicsDevice, Width, Height, null, Items.Count == 0 ? null : string.Join(" + ", Items));
        }
    }

    public class SpriteFont
    {
        /// <summary>
        /// Every character measures 12 pixels wide and lines are 24 apart in this stub, whereas XNA
        /// takes glyph widths, kerning and line spacing from the loaded font; for example "ab\ncde"
        /// measures 36 by 48 here.
        /// </summary>
        internal const int CharWidth = 12;

        internal SpriteFont() { LineSpacing = 24; }

        public int LineSpacing { get; set; }

        public Vector2 MeasureString(string text)
        {
            if (text == null) throw new ArgumentNullException("text");
            string[] lines = text.Replace("\r", "").Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Math.Max(longest, line.Length);
            return new Vector2(longest * CharWidth, lines.Length * LineSpacing);
        }
    }

    public class SpriteBatch : GraphicsResource
    {
        private bool inBeginEnd;

        public SpriteBatch(GraphicsDevice graphicsDevice) : base(NotNull(graphicsDevice)) { }

        public void Begin() { Begin(SpriteBlendMode.AlphaBlend); }

        /// <summary>
        /// The blend mode is ignored; XNA applies it to the sprites drawn in the batch.
        /// </summary>
        public void Begin(SpriteBlendMode blendMode)
        {
            if (inBeginEnd) throw new InvalidOperationException("End must be called before Begin can be called again.");
            inBeginEnd = true;
        }

        public void End()
        {
            if (!inBeginEnd) throw new InvalidOperationException("Begin must be called before End can be called.");
            inBeginEnd = false;
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color) { Record(texture); }
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color) { Record(texture); }
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color,
                         float rotation, Vector2 origin, SpriteEffects effects, float layerDepth) { Record(texture); }
        public void Draw(Texture2D texture, Vector2 position, Color color) { Record(texture); }
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color) { Record(texture); }
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color,
                         float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth) { Record(texture); }
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color,
                         float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth) { Record(texture); }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color) { Record(spriteFont, text); }
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color,
                               float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth) { Record(spriteFont, text); }

        private void Record(Texture2D texture)
        {
            if (texture == null) throw new ArgumentNullException("texture");
            CheckBegun();
            // A draw is recorded at once, into whichever target is set now, with position, color
            // and the other arguments ignored; XNA's default deferred mode sends sprites to the
            // device only at End.
            GraphicsDevice.Record(texture.Label);
        }

        private void Record(SpriteFont spriteFont, string text)
        {
            if (spriteFont == null) throw new ArgumentNullException("spriteFont");
            if (text == null) throw new ArgumentNullException("text");
            CheckBegun();
            GraphicsDevice.Record(Host.Quote(text));
        }

        private void CheckBegun()
        {
            if (!inBeginEnd) throw new InvalidOperationException("Begin must be called successfully before a Draw can be called.");
        }
    }

    public class Effect : GraphicsResource
    {
        internal Effect(GraphicsDevice graphicsDevice) : base(graphicsDevice) { }
    }

    public class BasicEffect : Effect
    {
        internal BasicEffect(GraphicsDevice graphicsDevice) : base(graphicsDevice)
        {
            World = View = Projection = Matrix.Identity;
        }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public bool PreferPerPixelLighting { get; set; }

        /// <summary>
        /// Does nothing in this stub, where XNA turns on its standard set of three lights.
        /// </summary>
        public void EnableDefaultLighting() { }
    }

    public sealed class ModelBone
    {
        internal ModelBone(int index, ModelBone parent, Matrix transform) { Index = index; Parent = parent; Transform = transform; }

        public int Index { get; private set; }
        public ModelBone Parent { get; private set; }
        public Matrix Transform { get; set; }
    }

    public sealed class ModelBoneCollection : ReadOnlyCollection<ModelBone>
    {
        internal ModelBoneCollection(IList<ModelBone> bones) : base(bones) { }
    }

    public sealed class ModelEffectCollection : ReadOnlyCollection<Effect>
    {
        internal ModelEffectCollection(IList<Effect> effects) : base(effects) { }
    }

    public sealed class ModelMesh
    {
        internal ModelMesh(ModelBone parentBone, IList<Effect> effects)
        {
            ParentBone = parentBone;
            Effects = new ModelEffectCollection(effects);
        }

        public ModelBone ParentBone { get; private set; }
        public ModelEffectCollection Effects { get; private set; }

        public void Draw() { }
    }

    public sealed class ModelMeshCollection : ReadOnlyCollection<ModelMesh>
    {
        internal ModelMeshCollection(IList<ModelMesh> meshes) : base(meshes) { }
    }

    public sealed class Model
    {
        // A loaded model is empty: no meshes and no bones.
        internal Model()
        {
            Meshes = new ModelMeshCollection(new List<ModelMesh>());
            Bones = new ModelBoneCollection(new List<ModelBone>());
        }

        public ModelMeshCollection Meshes { get; private set; }
        public ModelBoneCollection Bones { get; private set; }
        public ModelBone Root { get { return Bones.Count == 0 ? null : Bones[0]; } }
        public object Tag { get; set; }

        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            if (destinationBoneTransforms == null) throw new ArgumentNullException("destinationBoneTransforms");
            if (destinationBoneTransforms.Length < Bones.Count) throw new ArgumentOutOfRangeException("destinationBoneTransforms");
            foreach (ModelBone bone in Bones)
                destinationBoneTransforms[bone.Index] = bone.Parent == null
                    ? bone.Transform
                    : bone.Transform * destinationBoneTransforms[bone.Parent.Index];
        }
    }
}
