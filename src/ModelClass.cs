using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ModelViewer
{
    /// <summary>
    /// A medal model that turns about its upright axis. It is drawn with the same camera as the
    /// spinning memory cards, where one world unit is 360 pixels of the 1280x720 drawing space,
    /// either at the win celebration place or at its place on the statistics page.
    /// </summary>
    class ModelClass
    {
        Model model;
        Matrix[] transforms;
        Matrix view;
        Matrix projection;
        float rotation;
        Vector2 location;
        bool atstats;

        public ModelClass(Game Game, Model MyModel, bool Widescreen)
        {
            model = MyModel;
            transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);
            view = Matrix.CreateLookAt(new Vector3(0, 0, 2.424f), Vector3.Zero, Vector3.Up);
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45), 16f / 9f, 1f, 100f);
            ResetStatsLoc(Widescreen);
        }

        /// <summary>
        /// Ticker counts frames since the medal was won; the medal turns 3 degrees a frame.
        /// </summary>
        public void Update(int Ticker, bool Widescreen)
        {
            rotation = MathHelper.ToRadians(Ticker * 3);
            if (!atstats)
                location = WinLocation(Widescreen);
        }

        public void DrawModel()
        {
            // Pixels to world units: the centre of the drawing space is the origin, Y points up.
            Matrix world = Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation((location.X - 640) / 360, (360 - location.Y) / 360, 0);
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transforms[mesh.ParentBone.Index] * world;
                    effect.View = view;
                    effect.Projection = projection;
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Moves the medal beside the challenge text of the statistics page.
        /// </summary>
        public void StatsLoc(bool Widescreen)
        {
            atstats = true;
            location = new Vector2(ScreenCentre(Widescreen) + 170, 330);
        }

        /// <summary>
        /// Moves the medal back to the middle of the screen, where a new medal is shown.
        /// </summary>
        public void ResetStatsLoc(bool Widescreen)
        {
            atstats = false;
            location = WinLocation(Widescreen);
        }

        private Vector2 WinLocation(bool Widescreen)
        {
            return new Vector2(ScreenCentre(Widescreen), 360);
        }

        /// <summary>
        /// Standard screen uses the left 960 pixels of the drawing space.
        /// </summary>
        private float ScreenCentre(bool Widescreen)
        {
            if (Widescreen)
                return 640;
            return 480;
        }
    }
}
