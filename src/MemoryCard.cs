using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WinSolitaire
{
    /// <summary>
    /// One card of the memory games (Memory, Memory Hard, Ace to King). It holds state only; the
    /// game turns, pairs and moves it.
    /// </summary>
    class MemoryCard
    {
        string name;
        int number;
        Vector2 location;
        Texture2D face;
        int pairnum;
        bool facedown = true;
        bool paired;
        int spinning;

        public MemoryCard(string Name, int Number, Vector2 Loc)
        {
            name = Name;
            number = Number;
            location = Loc;
        }

        public Texture2D Face
        {
            get { return face; }
            set { face = value; }
        }

        public Vector2 Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// The bottom-right corner of the 71 by 96 card, so it follows Location.
        /// </summary>
        public Vector2 Extent
        {
            get { return new Vector2(location.X + 71, location.Y + 96); }
        }

        public int PairNum
        {
            get { return pairnum; }
            set { pairnum = value; }
        }

        public bool FaceDown
        {
            get { return facedown; }
            set { facedown = value; }
        }

        public bool Paired
        {
            get { return paired; }
            set { paired = value; }
        }

        /// <summary>
        /// 0 while the card is still, otherwise the flip slot (1 or 2) turning it.
        /// </summary>
        public int Spinning
        {
            get { return spinning; }
            set { spinning = value; }
        }
    }
}
