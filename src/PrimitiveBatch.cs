using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WinSolitaire
{
    /// <summary>
    /// Collects coloured vertices between Begin and End and draws them in one call, in screen
    /// pixels of the drawing space, alpha-blended so translucent colours show what lies below.
    /// </summary>
    class PrimitiveBatch
    {
        const int MaxVertices = 600;
        VertexPositionColor[] vertices = new VertexPositionColor[MaxVertices];
        int vertexcount;
        PrimitiveType primitivetype;
        GraphicsDevice device;
        BasicEffect effect;
        VertexDeclaration vertexdeclaration;

        public PrimitiveBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
            vertexdeclaration = new VertexDeclaration(device, VertexPositionColor.VertexElements);
            effect = new BasicEffect(device, null);
            effect.VertexColorEnabled = true;
            // Pixel coordinates: (0,0) is the top-left corner of the drawing space.
            effect.Projection = Matrix.CreateOrthographicOffCenter(0, device.Viewport.Width, device.Viewport.Height, 0, 0, 1);
        }

        public void Begin(PrimitiveType primitiveType)
        {
            primitivetype = primitiveType;
            vertexcount = 0;
        }

        public void AddVertex(Vector2 vertex, Color color)
        {
            // A full buffer is drawn first; 600 vertices always end on a whole line or triangle.
            if (vertexcount == MaxVertices)
                Flush();
            vertices[vertexcount] = new VertexPositionColor(new Vector3(vertex.X, vertex.Y, 0), color);
            vertexcount++;
        }

        public void End()
        {
            Flush();
        }

        private void Flush()
        {
            int primitivecount = vertexcount / VerticesPerPrimitive();
            if (primitivecount > 0)
            {
                device.VertexDeclaration = vertexdeclaration;
                device.RenderState.AlphaBlendEnable = true;
                device.RenderState.SourceBlend = Blend.SourceAlpha;
                device.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
                device.RenderState.CullMode = CullMode.None;
                effect.Begin();
                foreach (EffectPass pass in effect.CurrentTechnique.Passes)
                {
                    pass.Begin();
                    device.DrawUserPrimitives<VertexPositionColor>(primitivetype, vertices, 0, primitivecount);
                    pass.End();
                }
                effect.End();
            }
            vertexcount = 0;
        }

        private int VerticesPerPrimitive()
        {
            if (primitivetype == PrimitiveType.LineList)
                return 2;
            return 3;
        }
    }
}
