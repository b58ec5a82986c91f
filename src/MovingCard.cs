/*
 * Holds the on-screen position, velocity, texture and a distance vector for one card in motion.
 * The class has no update or draw logic of its own, so whatever animates the card must read and
 * write all four values through the properties.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace WinSolitaire
{
    class MovingCard
    {
        Vector2 location;
        Vector2 velocity;
        Texture2D texture;
        Vector2 distance;

        /// <summary>
        /// Stores the four values as given, with no checks; Dist is kept alongside the velocity and
        /// is not derived from it.
        /// </summary>
        public MovingCard(Vector2 Loc, Vector2 Vel, Texture2D Tex, Vector2 Dist)
        {
            location = Loc;
            velocity = Vel;
            texture = Tex;
            distance = Dist;
        }

        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        public Vector2 Distance
        {
            get { return distance; }
            set { distance = value; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        public Vector2 Location
        {
            get { return location; }
            set { location = value; }
        }



    }
}
