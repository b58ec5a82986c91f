/*
 * Holds the state of one menu bar button: its up and down textures, its two corners, whether it is
 * latched down or pressed at the moment, and whether it shows. It only stores these values;
 * GetRect turns the two corners into one Rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WinSolitaire
{
    /// <summary>
    /// A button of the menu bar. Loc is the top-left corner and Extent the bottom-right corner.
    /// Down is latched (page open, paused, auto on); Pressed is the momentary press.
    /// </summary>
    class MenuBtn
    {
        Texture2D textureup;
        Texture2D texturedown;
        Vector2 loc;
        Vector2 extent;
        bool down;
        bool pressed;
        /// <summary>
        /// Buttons start visible until the Visible setter hides them.
        /// </summary>
        bool visible = true;

        public MenuBtn(Texture2D Up, Texture2D Down, Vector2 Loc, Vector2 Extent)
        {
            textureup = Up;
            texturedown = Down;
            loc = Loc;
            extent = Extent;
        }

        public Texture2D TextureUp
        {
            get { return textureup; }
            set { textureup = value; }
        }

        public Texture2D TextureDown
        {
            get { return texturedown; }
            set { texturedown = value; }
        }

        public Vector2 Loc
        {
            get { return loc; }
            set { loc = value; }
        }

        public Vector2 Extent
        {
            get { return extent; }
            set { extent = value; }
        }

        public bool Down
        {
            get { return down; }
            set { down = value; }
        }

        public bool Pressed
        {
            get { return pressed; }
            set { pressed = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public Rectangle GetRect
        {
            // Width and height are the corner differences, each cast to int after the subtraction,
            // so Loc (10.5, 20) and Extent (110, 60) give Rectangle(10, 20, 99, 40); an Extent
            // above or left of Loc gives a negative size.
            get { return new Rectangle((int)loc.X, (int)loc.Y, (int)(extent.X - loc.X), (int)(extent.Y - loc.Y)); }
        }
    }
}
