// Stand-in for XNA Framework 3.1: SpriteBatch and SpriteFont. A SpriteBatch records each Draw as
// `sprite NAME X Y` and each DrawString as `text X Y STRING` on its device, in call order. A
// SpriteFont measures every character as a fixed cell 10 pixels wide and 20 high, the same for
// every font: a string's width is its longest line ('\n' splits lines) times 10, its height the
// number of lines times 20.

using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend
    }

    public enum SpriteSortMode
    {
        Deferred
    }

    public enum SaveStateMode
    {
        None
    }

    public enum SpriteEffects
    {
        None
    }

    public class SpriteFont
    {
        internal const int CellWidth = 10;
        internal const int CellHeight = 20;

        internal SpriteFont()
        {
        }

        public Vector2 MeasureString(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Math.Max(longest, line.TrimEnd('\r').Length);
            }
            return new Vector2(longest * CellWidth, lines.Length * CellHeight);
        }
    }

    public class SpriteBatch
    {
        private readonly GraphicsDevice device;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        /// <summary>
        /// Begin and End keep no state in this stub, so Draw works outside a Begin/End pair and a
        /// second Begin is accepted. XNA throws InvalidOperationException in both cases.
        /// </summary>
        public void Begin()
        {
        }

        public void Begin(SpriteBlendMode blendMode)
        {
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
        }

        public void End()
        {
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            RecordSprite(texture, position.X, position.Y);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            // Only the position is recorded. Source rectangle, colour, rotation, origin, scale,
            // effects and depth are ignored.
            RecordSprite(texture, position.X, position.Y);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            // The rectangle's width and height are ignored, though in XNA they size the sprite.
            RecordSprite(texture, destinationRectangle.X, destinationRectangle.Y);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            RecordSprite(texture, destinationRectangle.X, destinationRectangle.Y);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            RecordText(spriteFont, text, position);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            RecordText(spriteFont, text, position);
        }

        private void RecordSprite(Texture2D texture, float x, float y)
        {
            if (texture == null)
            {
                throw new ArgumentNullException("texture");
            }
            device.Record("sprite " + texture.Name + " " + GraphicsDevice.Pixels(x) + " " + GraphicsDevice.Pixels(y));
        }

        private void RecordText(SpriteFont spriteFont, string text, Vector2 position)
        {
            if (spriteFont == null)
            {
                throw new ArgumentNullException("spriteFont");
            }
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            device.Record("text " + GraphicsDevice.Pixels(position.X) + " " + GraphicsDevice.Pixels(position.Y) + " " + text);
        }
    }
}
