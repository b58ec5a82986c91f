// Stand-in for XNA Framework 3.1: the graphics device and its resources (colours, render state,
// textures, render targets, effects, vertex types). Nothing is rendered. The device keeps, for
// the frame being drawn, one line per draw call, which the input driver's `screen` command
// prints for the last whole frame:
//   sprite NAME X Y        a SpriteBatch.Draw (NAME is the texture's asset name)
//   text X Y STRING        a SpriteBatch.DrawString
//   shape X1 Y1 X2 Y2      a DrawUserPrimitives / DrawUserIndexedPrimitives: the bounding box of
//                          the vertices used, through World * View * Projection of the effect
//                          whose pass is begun, on the 1280x720 viewport (raw X, Y without one)
//   model NAME             a ModelMesh.Draw
// Numbers are whole pixels. Draws into a render target go to the same list. Placeholder textures
// are 64x64; the texture of a render target is named "RenderTarget2D".

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        public static Color Black { get { return new Color(0, 0, 0, 255); } }
        public static Color DarkGray { get { return new Color(169, 169, 169, 255); } }
        public static Color DimGray { get { return new Color(105, 105, 105, 255); } }
        public static Color LightBlue { get { return new Color(173, 216, 230, 255); } }
        public static Color Red { get { return new Color(255, 0, 0, 255); } }
        public static Color Silver { get { return new Color(192, 192, 192, 255); } }
        public static Color White { get { return new Color(255, 255, 255, 255); } }
    }

    public enum Blend
    {
        Zero,
        One,
        SourceAlpha,
        InverseSourceAlpha
    }

    public enum CullMode
    {
        None,
        CullClockwiseFace,
        CullCounterClockwiseFace
    }

    public enum PrimitiveType
    {
        PointList = 1,
        LineList = 2,
        LineStrip = 3,
        TriangleList = 4,
        TriangleStrip = 5
    }

    [Flags]
    public enum ClearOptions
    {
        DepthBuffer = 2
    }

    public enum BufferUsage
    {
        None
    }

    public enum DepthFormat
    {
        Depth24Stencil8
    }

    public enum MultiSampleType
    {
        None
    }

    public enum SurfaceFormat
    {
        Color
    }

    /// <summary>
    /// Only ever passed as null.
    /// </summary>
    public class EffectPool
    {
    }

    public class DisplayMode
    {
        private readonly int width;
        private readonly int height;

        internal DisplayMode(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int Width { get { return width; } }
        public int Height { get { return height; } }
    }

    /// <summary>
    /// The one adapter: a 1280x720 widescreen display.
    /// </summary>
    public class GraphicsAdapter
    {
        private static readonly GraphicsAdapter defaultAdapter = new GraphicsAdapter();

        private GraphicsAdapter()
        {
        }

        public static GraphicsAdapter DefaultAdapter { get { return defaultAdapter; } }

        /// <summary>
        /// Always true here, whatever the display, unlike XNA, where it depends on the display the
        /// adapter drives.
        /// </summary>
        public bool IsWideScreen { get { return true; } }

        public DisplayMode CurrentDisplayMode
        {
            get { return new DisplayMode(GraphicsDevice.DisplayWidth, GraphicsDevice.DisplayHeight); }
        }
    }

    public class GraphicsDeviceCreationParameters
    {
        internal GraphicsDeviceCreationParameters()
        {
        }

        public GraphicsAdapter Adapter { get { return GraphicsAdapter.DefaultAdapter; } }
    }

    public class PresentationParameters
    {
        internal PresentationParameters()
        {
            BackBufferWidth = GraphicsDevice.DisplayWidth;
            BackBufferHeight = GraphicsDevice.DisplayHeight;
        }

        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public bool IsFullScreen { get; set; }
        public DepthFormat AutoDepthStencilFormat { get; set; }
        public MultiSampleType MultiSampleType { get; set; }
        public int MultiSampleQuality { get; set; }
    }

    public class RenderState
    {
        internal RenderState()
        {
            DepthBufferEnable = true;
            SourceBlend = Blend.One;
            DestinationBlend = Blend.Zero;
            CullMode = CullMode.CullCounterClockwiseFace;
        }

        public bool DepthBufferEnable { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
        public CullMode CullMode { get; set; }
    }

    public struct Viewport
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class GraphicsDevice
    {
        internal const int DisplayWidth = 1280;
        internal const int DisplayHeight = 720;

        private readonly PresentationParameters presentationParameters = new PresentationParameters();
        private readonly GraphicsDeviceCreationParameters creationParameters = new GraphicsDeviceCreationParameters();
        private readonly RenderState renderState = new RenderState();
        private List<string> frame = new List<string>();
        private List<string> lastFrame = new List<string>();

        /// <summary>
        /// The effect whose pass is begun, if any.
        /// </summary>
        internal Effect ActiveEffect;

        internal GraphicsDevice()
        {
            Viewport = new Viewport { Width = DisplayWidth, Height = DisplayHeight };
        }

        public PresentationParameters PresentationParameters { get { return presentationParameters; } }

        public GraphicsDeviceCreationParameters CreationParameters { get { return creationParameters; } }

        public DisplayMode DisplayMode { get { return GraphicsAdapter.DefaultAdapter.CurrentDisplayMode; } }

        public RenderState RenderState { get { return renderState; } }

        public Viewport Viewport { get; set; }

        public VertexDeclaration VertexDeclaration { get; set; }

        public DepthStencilBuffer DepthStencilBuffer { get; set; }

        /// <summary>
        /// Does nothing, unlike XNA, which fills the current render target with the colour; the
        /// draw list is not emptied either, as only BeginFrame and EndFrame start a new one.
        /// </summary>
        public void Clear(Color color)
        {
        }

        /// <summary>
        /// Also does nothing, where XNA clears the chosen buffers to the given colour, depth and
        /// stencil values.
        /// </summary>
        public void Clear(ClearOptions options, Color color, float depth, int stencil)
        {
        }

        /// <summary>
        /// Ignores both arguments, unlike XNA, which binds the target at that index (or the back
        /// buffer for null), so a recorded line carries no mark of which target it went to.
        /// </summary>
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
        }

        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct
        {
            // Draws nothing, unlike XNA; the vertices XNA would read are listed instead: a
            // TriangleStrip of 4 primitives from vertexOffset 2 uses 6 vertices, indices 2 to 7.
            int count = VertexCount(primitiveType, primitiveCount);
            List<int> used = new List<int>();
            for (int i = 0; i < count; i++)
            {
                used.Add(vertexOffset + i);
            }
            RecordShape(vertexData, used);
        }

        public void DrawUserIndexedPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int numVertices, short[] indexData, int indexOffset, int primitiveCount) where T : struct
        {
            // numVertices is ignored; each index is added to vertexOffset, so a TriangleList of 1
            // primitive with indexData {5, 6, 7} at indexOffset 0 and vertexOffset 10 reads
            // vertices 15, 16 and 17.
            int count = VertexCount(primitiveType, primitiveCount);
            List<int> used = new List<int>();
            for (int i = 0; i < count; i++)
            {
                used.Add(vertexOffset + indexData[indexOffset + i]);
            }
            RecordShape(vertexData, used);
        }

        internal IList<string> LastFrame { get { return lastFrame; } }

        internal void BeginFrame()
        {
            frame = new List<string>();
        }

        internal void EndFrame()
        {
            lastFrame = frame;
            frame = new List<string>();
        }

        internal void Record(string line)
        {
            frame.Add(line);
        }

        internal static string Pixels(float value)
        {
            double rounded = Math.Round((double)value);
            if (double.IsNaN(rounded) || double.IsInfinity(rounded))
            {
                return value.ToString(CultureInfo.InvariantCulture);
            }
            return ((long)rounded).ToString(CultureInfo.InvariantCulture);
        }

        private static int VertexCount(PrimitiveType primitiveType, int primitiveCount)
        {
            switch (primitiveType)
            {
                case PrimitiveType.PointList:
                    return primitiveCount;
                case PrimitiveType.LineList:
                    return primitiveCount * 2;
                case PrimitiveType.LineStrip:
                    return primitiveCount + 1;
                case PrimitiveType.TriangleStrip:
                    return primitiveCount + 2;
                default:
                    return primitiveCount * 3;
            }
        }

        private void RecordShape<T>(T[] vertexData, List<int> used)
        {
            float left = float.MaxValue;
            float top = float.MaxValue;
            float right = float.MinValue;
            float bottom = float.MinValue;
            bool any = false;
            foreach (int index in used)
            {
                // A vertex struct other than the two in this file does not implement the internal
                // interface and adds nothing, so a draw of only such vertices records no line.
                IVertexPosition vertex = vertexData[index] as IVertexPosition;
                if (vertex == null)
                {
                    continue;
                }
                Vector2 point = Project(vertex.GetPosition());
                left = Math.Min(left, point.X);
                top = Math.Min(top, point.Y);
                right = Math.Max(right, point.X);
                bottom = Math.Max(bottom, point.Y);
                any = true;
            }
            if (any)
            {
                Record("shape " + Pixels(left) + " " + Pixels(top) + " " + Pixels(right) + " " + Pixels(bottom));
            }
        }

        /// <summary>
        /// Takes a vertex position to viewport pixels through the active BasicEffect.
        /// </summary>
        private Vector2 Project(Vector3 position)
        {
            BasicEffect effect = ActiveEffect as BasicEffect;
            if (effect == null)
            {
                return new Vector2(position.X, position.Y);
            }
            Matrix worldViewProjection = effect.World * effect.View * effect.Projection;
            System.Numerics.Vector4 clip = worldViewProjection.TransformPoint(position);
            float w = clip.W == 0f ? 1f : clip.W;
            return new Vector2((clip.X / w + 1f) / 2f * Viewport.Width,
                               (1f - clip.Y / w) / 2f * Viewport.Height);
        }
    }

    public abstract class GraphicsResource : IDisposable
    {
        /// <summary>
        /// Frees nothing and leaves the object usable, unlike XNA, where a disposed resource
        /// reports IsDisposed and can no longer be used.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A blank placeholder carrying its asset name.
    /// </summary>
    public class Texture2D : GraphicsResource
    {
        internal const int PlaceholderSize = 64;

        private readonly string name;
        private readonly int width;
        private readonly int height;

        internal Texture2D(string name, int width, int height)
        {
            this.name = name;
            this.width = width;
            this.height = height;
        }

        public string Name { get { return name; } }
        public int Width { get { return width; } }
        public int Height { get { return height; } }
    }

    public class RenderTarget2D : GraphicsResource
    {
        private readonly Texture2D texture;

        /// <summary>
        /// Only width and height are used; the device, level count, format and multisampling
        /// settings are ignored.
        /// </summary>
        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format, MultiSampleType multiSampleType, int multiSampleQuality)
        {
            texture = new Texture2D("RenderTarget2D", width, height);
        }

        /// <summary>
        /// Gives the same blank placeholder on every call, whatever was drawn into the target,
        /// where XNA gives the rendered contents.
        /// </summary>
        public Texture2D GetTexture()
        {
            return texture;
        }
    }

    public class DepthStencilBuffer : GraphicsResource
    {
        public DepthStencilBuffer(GraphicsDevice graphicsDevice, int width, int height, DepthFormat format, MultiSampleType multiSampleType, int multiSampleQuality)
        {
        }
    }

    public class EffectPass
    {
        private readonly Effect effect;

        internal EffectPass(Effect effect)
        {
            this.effect = effect;
        }

        public void Begin()
        {
            if (effect.Device != null)
            {
                effect.Device.ActiveEffect = effect;
            }
        }

        public void End()
        {
            effect.Release();
        }
    }

    public class EffectPassCollection : IEnumerable<EffectPass>
    {
        private readonly List<EffectPass> passes = new List<EffectPass>();

        internal EffectPassCollection(EffectPass pass)
        {
            passes.Add(pass);
        }

        public IEnumerator<EffectPass> GetEnumerator()
        {
            return passes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class EffectTechnique
    {
        private readonly EffectPassCollection passes;

        internal EffectTechnique(Effect effect)
        {
            passes = new EffectPassCollection(new EffectPass(effect));
        }

        public EffectPassCollection Passes { get { return passes; } }
    }

    /// <summary>
    /// An effect with one technique of one pass.
    /// </summary>
    public class Effect : GraphicsResource
    {
        internal readonly GraphicsDevice Device;

        internal Effect(GraphicsDevice graphicsDevice)
        {
            Device = graphicsDevice;
            CurrentTechnique = new EffectTechnique(this);
        }

        public EffectTechnique CurrentTechnique { get; set; }

        /// <summary>
        /// Does nothing, unlike XNA, where Begin applies the effect; here only a pass's Begin makes
        /// the effect the one that shapes are projected through.
        /// </summary>
        public void Begin()
        {
        }

        public void End()
        {
            Release();
        }

        internal void Release()
        {
            if (Device != null && Device.ActiveEffect == this)
            {
                Device.ActiveEffect = null;
            }
        }
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device, EffectPool effectPool) : base(device)
        {
            World = Matrix.Identity;
            View = Matrix.Identity;
            Projection = Matrix.Identity;
            DiffuseColor = new Vector3(1f, 1f, 1f);
        }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Texture2D Texture { get; set; }
        public bool TextureEnabled { get; set; }
        public bool VertexColorEnabled { get; set; }
        public Vector3 DiffuseColor { get; set; }

        /// <summary>
        /// Lighting changes nothing in the draw list.
        /// </summary>
        public void EnableDefaultLighting()
        {
        }
    }

    /// <summary>
    /// One element of a vertex layout: where it starts in the vertex and what it holds.
    /// </summary>
    public struct VertexElement
    {
        internal readonly short Offset;
        internal readonly string Usage;

        internal VertexElement(short offset, string usage)
        {
            Offset = offset;
            Usage = usage;
        }
    }

    public class VertexDeclaration : GraphicsResource
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
            if (elements == null || elements.Length == 0)
            {
                throw new ArgumentNullException("elements");
            }
        }
    }

    /// <summary>
    /// Lets the device read the position of any vertex type.
    /// </summary>
    internal interface IVertexPosition
    {
        Vector3 GetPosition();
    }

    public struct VertexPositionNormalTexture : IVertexPosition
    {
        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 TextureCoordinate;

        public static readonly VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement(0, "Position"),
            new VertexElement(12, "Normal"),
            new VertexElement(24, "TextureCoordinate")
        };

        public VertexPositionNormalTexture(Vector3 position, Vector3 normal, Vector2 textureCoordinate)
        {
            Position = position;
            Normal = normal;
            TextureCoordinate = textureCoordinate;
        }

        public static int SizeInBytes { get { return 32; } }

        Vector3 IVertexPosition.GetPosition()
        {
            return Position;
        }
    }

    public struct VertexPositionColor : IVertexPosition
    {
        public Vector3 Position;
        public Color Color;

        public static readonly VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement(0, "Position"),
            new VertexElement(12, "Color")
        };

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }

        public static int SizeInBytes { get { return 16; } }

        Vector3 IVertexPosition.GetPosition()
        {
            return Position;
        }
    }

    public class VertexBuffer : GraphicsResource
    {
        private readonly int sizeInBytes;

        public VertexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage)
        {
            this.sizeInBytes = sizeInBytes;
        }

        /// <summary>
        /// The data must fit in the buffer; it is not kept, as nothing draws from the buffer.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct
        {
            if (data.Length * Marshal.SizeOf<T>() > sizeInBytes)
            {
                throw new ArgumentException("The data does not fit in the vertex buffer.", "data");
            }
        }
    }
}
