/*
 * Loads and builds the game's graphics resources and swaps the themed textures the options choose.
 * LoadContent first sets up the camera matrices, the BasicEffect and a card-sized box mesh (vertex
 * buffer plus index arrays). It then chooses HD or SD card faces from the display height and loads
 * menu, card, font and medal assets into the class's shared fields. When draw scaling is on, it
 * also creates an off-screen target. UnloadContent releases all of it, and BackgroundSelect and
 * CardBackSelect reload the background and card-back textures from the strings stored in
 * GameOptions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using ModelViewer;

namespace WinSolitaire
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    /// 

    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The order of the first four calls matters. InitializeEffect copies viewMatrix and
        /// projectionMatrix, so InitializeTransform must run first. InitializePointList sizes the
        /// card mesh with the pixel-to-world helpers.
        /// </summary>
        protected override void LoadContent()
        {
            // Matrix is a struct, so the effect keeps the values it sees now; viewMatrix must
            // already be set when InitializeEffect runs.
            InitializeTransform();
            InitializeEffect();
            InitializePointList();
            InitializeTriangleList();

            // The test is strictly greater than 600 and reads the adapter's current display mode,
            // not the back buffer. A 720-line display gives HD; a 600-line display gives SD.
            if (GraphicsDevice.DisplayMode.Height > 600)
            { UseHD = true; }
            else
            { UseHD = false; }

            // Load textures and sprites
            SplashStar = content.Load<Texture2D>("MenuImages/Ind Star");
            SplashLogo = content.Load<Texture2D>("MenuImages/Ind Logo");
            StartScreen = content.Load<Texture2D>("MenuImages/Start Screen");

            Background = content.Load<Texture2D>("Backgrounds/GreenCanvas");

            CardBack = content.Load<Texture2D>("CardImages/Backs/IndCardBack");
            CardBackFlip = content.Load<Texture2D>("CardImages/Backs/IndCardBack flip");
            // The ace of spades always loads from the HD folder whatever UseHD is. CardBackSelect
            // reloads it from the same path.
            Deck.AceS.Texture = content.Load<Texture2D>("CardImages/HD/AceS");

            Tuffy = content.Load<SpriteFont>("TuffyFont");
            LargeFont = content.Load<SpriteFont>("LargeFont"); 

            // Both batches are created after the graphics device exists, because LoadContent runs
            // only once the device is ready.
            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            primitiveBatch = new PrimitiveBatch(graphics.GraphicsDevice);

            WinnerLbl = content.Load<Texture2D>("CardImages/Winner");
            StockSpaceAllow = content.Load<Texture2D>("CardImages/StockContinue");
            CardSpace = content.Load<Texture2D>("CardImages/CardSpace");
            CardSpaceBan = content.Load<Texture2D>("CardImages/CardSpaceBan");
            CardSpaceKing = content.Load<Texture2D>("CardImages/CardSpaceKing");
            CursorTexture = content.Load<Texture2D>("CardImages/cursor1");
            LeaderBoard = content.Load<Texture2D>("MenuImages/leaderboard");
            LeaderBoardPress = content.Load<Texture2D>("MenuImages/OkBtn Down");
            BuyBtnDown = content.Load<Texture2D>("MenuImages/BuyBtn Down");
            BuyBtn = content.Load<Texture2D>("MenuImages/BuyBtn");
            BuyItPage = content.Load<Texture2D>("MenuImages/BuyItPage");
            CreditsPage = content.Load<Texture2D>("MenuImages/CreditsPage");
            BasicMenuTex = content.Load<Texture2D>("MenuImages/BasicMenu");

            RulesMenuTex = content.Load<Texture2D>("MenuImages/RulesMenu");
            // AboutMenu and BtnBarPatch are assigned only when IsXboxBuild is false. On an Xbox
            // build this method leaves them untouched.
            if (IsXboxBuild == false)
            {
                AboutMenu = content.Load<Texture2D>("MenuImages/BasicMenu BJR");
                BtnBarPatch = content.Load<Texture2D>("MenuImages/BtnBarPatch");
            }
            RadMenu = content.Load<Texture2D>("RadialMenu/Radial menu");
            RadNew = content.Load<Texture2D>("RadialMenu/RadNewGame");
            RadOptions = content.Load<Texture2D>("RadialMenu/RadOptions");
            RadType = content.Load<Texture2D>("RadialMenu/RadGameType");
            RadStats = content.Load<Texture2D>("RadialMenu/RadStats");
            RadRules = content.Load<Texture2D>("RadialMenu/RadRules");
            RadExit = content.Load<Texture2D>("RadialMenu/RadExit");
            LBGreen = content.Load<Texture2D>("MenuImages/LBGreenHighlight");
            LBYellow = content.Load<Texture2D>("MenuImages/LBYellowHighlight");
            MiniMenu = content.Load<Texture2D>("RadialMenu/MiniMenu");
            MiniMenuLeft = content.Load<Texture2D>("RadialMenu/MiniMenuLeft");
            ScrollUpBtnPress = content.Load<Texture2D>("MenuImages/BtnUpScroll Down");
            ScrollUpBtn = content.Load<Texture2D>("MenuImages/BtnUpScroll Up");
            ScrollDownBtnPress = content.Load<Texture2D>("MenuImages/BtnDownScroll Down");
            ScrollDownBtn = content.Load<Texture2D>("MenuImages/BtnDownScroll Up");
            ScrollLeftBtnPress = content.Load<Texture2D>("MenuImages/Scroll Left Down");
            ScrollLeftBtn = content.Load<Texture2D>("MenuImages/Scroll Left Up");
            ScrollRightBtnPress = content.Load<Texture2D>("MenuImages/Scroll Right Down");
            ScrollRightBtn = content.Load<Texture2D>("MenuImages/Scroll Right Up");
            StatsLBBtn = content.Load<Texture2D>("MenuImages/LB Btn");
            StatsLBBtnDown = content.Load<Texture2D>("MenuImages/LB Btn Down");


            // Load card images
            string cardFolder = "CardImages/";

            // cardFolder becomes either "CardImages/HD/" or "CardImages/SD/". For example, with UseHD
            // false the two of hearts loads from "CardImages/SD/TwoH". Only the faces built from
            // cardFolder below follow this choice; the faces with literal paths load from the fixed
            // folder they name.
            if (UseHD == true)
            {cardFolder = cardFolder + "HD/"; }
            else
            {cardFolder = cardFolder + "SD/"; }

            // Aces of every suit come from the HD folder regardless of the cardFolder choice.
            Deck.AceH.Texture = content.Load<Texture2D>("CardImages/HD/AceH");
            Deck.AceD.Texture = content.Load<Texture2D>("CardImages/HD/AceD");
            Deck.AceC.Texture = content.Load<Texture2D>("CardImages/HD/AceC");

            // For each number card from two to ten, hearts and diamonds follow cardFolder, while
            // spades and clubs stay on the fixed HD path.
            Deck.TwoH.Texture = content.Load<Texture2D>(cardFolder + "TwoH");
            Deck.TwoD.Texture = content.Load<Texture2D>(cardFolder + "TwoD");
            Deck.TwoS.Texture = content.Load<Texture2D>("CardImages/HD/TwoS");
            Deck.TwoC.Texture = content.Load<Texture2D>("CardImages/HD/TwoC");

            Deck.ThreeH.Texture = content.Load<Texture2D>(cardFolder + "ThreeH");
            Deck.ThreeD.Texture = content.Load<Texture2D>(cardFolder + "ThreeD");
            Deck.ThreeS.Texture = content.Load<Texture2D>("CardImages/HD/ThreeS");
            Deck.ThreeC.Texture = content.Load<Texture2D>("CardImages/HD/ThreeC");

            Deck.FourH.Texture = content.Load<Texture2D>(cardFolder + "FourH");
            Deck.FourD.Texture = content.Load<Texture2D>(cardFolder + "FourD");
            Deck.FourS.Texture = content.Load<Texture2D>("CardImages/HD/FourS");
            Deck.FourC.Texture = content.Load<Texture2D>("CardImages/HD/FourC");

            Deck.FiveH.Texture = content.Load<Texture2D>(cardFolder + "FiveH");
            Deck.FiveD.Texture = content.Load<Texture2D>(cardFolder + "FiveD");
            Deck.FiveS.Texture = content.Load<Texture2D>("CardImages/HD/FiveS");
            Deck.FiveC.Texture = content.Load<Texture2D>("CardImages/HD/FiveC");

            Deck.SixH.Texture = content.Load<Texture2D>(cardFolder + "SixH");
            Deck.SixD.Texture = content.Load<Texture2D>(cardFolder + "SixD");
            Deck.SixS.Texture = content.Load<Texture2D>("CardImages/HD/SixS");
            Deck.SixC.Texture = content.Load<Texture2D>("CardImages/HD/SixC");

            Deck.SevenH.Texture = content.Load<Texture2D>(cardFolder + "SevenH");
            Deck.SevenD.Texture = content.Load<Texture2D>(cardFolder + "SevenD");
            Deck.SevenS.Texture = content.Load<Texture2D>("CardImages/HD/SevenS");
            Deck.SevenC.Texture = content.Load<Texture2D>("CardImages/HD/SevenC");

            Deck.EightH.Texture = content.Load<Texture2D>(cardFolder + "EightH");
            Deck.EightD.Texture = content.Load<Texture2D>(cardFolder + "EightD");
            Deck.EightS.Texture = content.Load<Texture2D>("CardImages/HD/EightS");
            Deck.EightC.Texture = content.Load<Texture2D>("CardImages/HD/EightC");

            Deck.NineH.Texture = content.Load<Texture2D>(cardFolder + "NineH");
            Deck.NineD.Texture = content.Load<Texture2D>(cardFolder + "NineD");
            Deck.NineS.Texture = content.Load<Texture2D>("CardImages/HD/NineS");
            Deck.NineC.Texture = content.Load<Texture2D>("CardImages/HD/NineC");

            Deck.TenH.Texture = content.Load<Texture2D>(cardFolder + "TenH");
            Deck.TenD.Texture = content.Load<Texture2D>(cardFolder + "TenD");
            Deck.TenS.Texture = content.Load<Texture2D>("CardImages/HD/TenS");
            Deck.TenC.Texture = content.Load<Texture2D>("CardImages/HD/TenC");

            // Jacks of all four suits load from the TorvaTro folder in both HD and SD modes.
            Deck.JackH.Texture = content.Load<Texture2D>("CardImages/TorvaTro/JackH");
            Deck.JackD.Texture = content.Load<Texture2D>("CardImages/TorvaTro/JackD");
            Deck.JackS.Texture = content.Load<Texture2D>("CardImages/TorvaTro/JackS");
            Deck.JackC.Texture = content.Load<Texture2D>("CardImages/TorvaTro/JackC");

            Deck.QueenH.Texture = content.Load<Texture2D>("CardImages/TorvaTro/QueenH");
            Deck.QueenD.Texture = content.Load<Texture2D>("CardImages/TorvaTro/QueenD");
            
            // The SD folder supplies only this queen and KingD among the face cards; the others
            // always come from TorvaTro.
            if (UseHD == true)
            { Deck.QueenS.Texture = content.Load<Texture2D>("CardImages/TorvaTro/QueenS"); }
            else
            { Deck.QueenS.Texture = content.Load<Texture2D>("CardImages/SD/QueenS"); }
            
            Deck.QueenC.Texture = content.Load<Texture2D>("CardImages/TorvaTro/QueenC");

            Deck.KingH.Texture = content.Load<Texture2D>("CardImages/TorvaTro/KingH");
            
            if (UseHD == true)
            { Deck.KingD.Texture = content.Load<Texture2D>("CardImages/TorvaTro/KingD"); }
            else
            { Deck.KingD.Texture = content.Load<Texture2D>("CardImages/SD/KingD"); }
            
            Deck.KingS.Texture = content.Load<Texture2D>("CardImages/TorvaTro/KingS");
            Deck.KingC.Texture = content.Load<Texture2D>("CardImages/TorvaTro/KingC");

            Deck.Joker.Texture = content.Load<Texture2D>("CardImages/Joker");

            // load medal models
            GoldMedal = new ModelClass(this, content.Load<Model>("GoldMedal"), enableWidescreen);
            // Each medal wraps its loaded Model in a ModelClass, together with this game instance
            // and the current enableWidescreen flag. A later change to that flag is therefore not
            // seen by medals already built here.
            SilverMedal = new ModelClass(this, content.Load<Model>("SilverMedal"), enableWidescreen);
            BronzeMedal = new ModelClass(this, content.Load<Model>("BronzeMedal"), enableWidescreen);

            PresentationParameters pp;
            // The off-screen target and its depth buffer exist only when enableDrawScaling is set.
            // They are sized to the fixed drawing resolution and take the back buffer's
            // multisample type and quality, since a depth buffer paired with a render target must
            // match its size and multisampling.
            if (enableDrawScaling)
            {
                pp = graphics.GraphicsDevice.PresentationParameters;
                // The render target has one mip level and Color format, so it can be drawn back as
                // an ordinary texture.
                drawBuffer = new RenderTarget2D(graphics.GraphicsDevice, FixedDrawingWidth, FixedDrawingHeight, 1, SurfaceFormat.Color, pp.MultiSampleType, pp.MultiSampleQuality);
                drawDepthBuffer = new DepthStencilBuffer(graphics.GraphicsDevice, FixedDrawingWidth, FixedDrawingHeight, pp.AutoDepthStencilFormat, pp.MultiSampleType, pp.MultiSampleQuality);
            }
        }

        /// <summary>
        /// The render target and depth buffer were created directly rather than through the
        /// ContentManager, so content.Unload does not free them and they are disposed by hand.
        /// </summary>
        protected override void UnloadContent()
        {
            content.Unload();
            // The null checks cover runs where draw scaling was off and the buffers were never
            // made. Setting each field to null after Dispose stops a second unload from disposing
            // it twice.
            if (drawDepthBuffer != null)
            {
                drawDepthBuffer.Dispose();
                drawDepthBuffer = null;
            }
            if (drawBuffer != null)
            {
                drawBuffer.Dispose();
                drawBuffer = null;
            }
        }

        /// <summary>
        /// The green canvas and a null BackSel are applied first, so an unknown or unmatched option
        /// value leaves the default background with no selection image. The comparisons are exact,
        /// case-sensitive string matches, and the keys are distinct, so at most one branch runs.
        /// For example, "Winter" loads Backgrounds/Winter and Backgrounds/BackSel Winter.
        /// </summary>
        private void BackgroundSelect()
        {
            // ContentManager caches loaded assets by name, so reloading the default here returns
            // the instance already loaded rather than reading the file again.
            Background = content.Load<Texture2D>("Backgrounds/GreenCanvas");
            BackSel = null;

            if (GameOptions.Background == "Wood")
            {
                Background = content.Load<Texture2D>("Backgrounds/Wood");
                BackSel = content.Load<Texture2D>("Backgrounds/BackSel Wood");
            }

            if (GameOptions.Background == "Simple Blue")
            {
                Background = content.Load<Texture2D>("Backgrounds/Simple Blue");
                BackSel = content.Load<Texture2D>("Backgrounds/BackSel Simple Blue");
            }

            if (GameOptions.Background == "Simple Green")
            {
                Background = content.Load<Texture2D>("Backgrounds/Simple Green");
                BackSel = content.Load<Texture2D>("Backgrounds/BackSel Simple Green");
            }

            if (GameOptions.Background == "Autumn")
            {
                Background = content.Load<Texture2D>("Backgrounds/Autumn");
                BackSel = content.Load<Texture2D>("Backgrounds/BackSel Autumn");
            }

            if (GameOptions.Background == "Winter")
            {
                Background = content.Load<Texture2D>("Backgrounds/Winter");
                BackSel = content.Load<Texture2D>("Backgrounds/BackSel Winter");
            }

            if (GameOptions.Background == "Clouds")
            {
                Background = content.Load<Texture2D>("Backgrounds/Clouds");
                BackSel = content.Load<Texture2D>("Backgrounds/BackSel Clouds");
            }
        }

        private void CardBackSelect()
        {
            // The default back is applied first, so an unrecognised CardBack value falls back to
            // this image and the "Renveto" display name. The back image and its flip image are
            // always replaced as a pair.
            CardBack = content.Load<Texture2D>("CardImages/Backs/IndCardBack");
            CardBackFlip = content.Load<Texture2D>("CardImages/Backs/IndCardBack flip");
            // Every branch below reloads the ace of spades from this same HD path, so its face
            // does not change with the chosen back.
            Deck.AceS.Texture = content.Load<Texture2D>("CardImages/HD/AceS");
            CardName = "Renveto";

            // The keys compared here are stored option values, which can differ from the display
            // name; for example, "TorvaTroRed" is shown as "Simple Red".
            if (GameOptions.CardBack == "TorvaTroRed")
            {
                CardBack = content.Load<Texture2D>("CardImages/TorvaTro/TorvaTroRed");
                CardBackFlip = content.Load<Texture2D>("CardImages/TorvaTro/TorvaTroRed Flip");
                Deck.AceS.Texture = content.Load<Texture2D>("CardImages/HD/AceS");
                CardName = "Simple Red";
            }

            if (GameOptions.CardBack == "TorvaTroBlue")
            {
                CardBack = content.Load<Texture2D>("CardImages/TorvaTro/TorvaTroBlue");
                CardBackFlip = content.Load<Texture2D>("CardImages/TorvaTro/TorvaTroBlue Flip");
                Deck.AceS.Texture = content.Load<Texture2D>("CardImages/HD/AceS");
                CardName = "Simple Blue";
            }

            if (GameOptions.CardBack == "Daisy")
            {
                CardBack = content.Load<Texture2D>("CardImages/Backs/Daisy");
                CardBackFlip = content.Load<Texture2D>("CardImages/Backs/Daisy Flip");
                Deck.AceS.Texture = content.Load<Texture2D>("CardImages/HD/AceS");
                CardName = "Daisy";
            }

            if (GameOptions.CardBack == "Green Glow")
            {
                CardBack = content.Load<Texture2D>("CardImages/Backs/GreenLS CardBack");
                CardBackFlip = content.Load<Texture2D>("CardImages/Backs/GreenLS CardBack flip");
                Deck.AceS.Texture = content.Load<Texture2D>("CardImages/HD/AceS");
                CardName = "Green Glow";
            }

            if (GameOptions.CardBack == "Palm")
            {
                CardBack = content.Load<Texture2D>("CardImages/Backs/Palm");
                CardBackFlip = content.Load<Texture2D>("CardImages/Backs/Palm Flip");
                Deck.AceS.Texture = content.Load<Texture2D>("CardImages/HD/AceS");
                CardName = "Palm";
            }

            if (GameOptions.CardBack == "Pebbles")
            {
                CardBack = content.Load<Texture2D>("CardImages/Backs/Pebbles");
                CardBackFlip = content.Load<Texture2D>("CardImages/Backs/Pebble Flip");
                Deck.AceS.Texture = content.Load<Texture2D>("CardImages/HD/AceS");
                CardName = "Pebbles";
            }

            if (GameOptions.CardBack == "Sunset")
            {
                CardBack = content.Load<Texture2D>("CardImages/Backs/Sunset");
                CardBackFlip = content.Load<Texture2D>("CardImages/Backs/Sunset Flip");
                Deck.AceS.Texture = content.Load<Texture2D>("CardImages/HD/AceS");
                CardName = "Sunset";
            }
        }

        private void InitializeTransform()
        {
            // The camera sits 2.424 units out on the positive Z axis and looks at the origin with
            // Y up. Cards drawn at z = 0 face the viewer.
            viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, 2.424f), Vector3.Zero, Vector3.Up);

            // With a 45 degree vertical field of view, the visible half-height at z = 0 is 2.424 ×
            // tan(22.5°) ≈ 1.004 units. At 360 pixels per unit from VertPixelToPersp, the full
            // height at the card plane is about 720 pixels. The 16:9 aspect widens the visible
            // area, and the near and far planes are 1 and 100.
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45), 16f / 9f, 1f, 100f);
        }

        /// <summary>
        /// Dividing by 360 maps pixels to world units at the card plane. For example, a 96-pixel
        /// card height gives 96 / 360 ≈ 0.2667 units.
        /// </summary>
        private float VertPixelToPersp(float VPix)
        {   
            // Converts vertical pixel count to perspective depth.
            VPix = VPix / 360;
            return VPix;
        }

        /// <summary>
        /// The divisor differs from 360 only far past the decimal point. For example, a 71-pixel
        /// card width gives about 0.19722 units.
        /// </summary>
        private float HorizPixelToPersp(float HPix)
        {   // Converts horizontal pixel count to perspective depth.
            HPix = (float)(HPix / 359.9999550000056);
            return HPix;
        }

        /// <summary>
        /// BasicEffect is created with a null effect pool. The View and Projection values set here
        /// stay in the effect until they are assigned again.
        /// </summary>
        private void InitializeEffect()
        {
            vertexDeclaration = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalTexture.VertexElements);

            basicEffect = new BasicEffect(graphics.GraphicsDevice, null);
            // A white diffuse colour multiplies the texture by one, so card images draw with their
            // own colours. Lighting is not turned on here.
            basicEffect.DiffuseColor = new Vector3(1f, 1f, 1f);
            basicEffect.TextureEnabled = true;
            basicEffect.View = viewMatrix;
            basicEffect.Projection = projectionMatrix;
        }

        /// <summary>
        /// Builds one box the size of a card. Vertices 0 to 3 form the face at z = 0 and vertices 4
        /// to 7 the face at z = -depth, both in the order +x+y, -x+y, -x-y, +x-y. Every vertex uses
        /// the Vector3.Forward normal. The corners at positive X take U = 0 and those at negative X
        /// take U = 1.
        /// </summary>
        private void InitializePointList()
        {
            //   TOP-LEFT      VERTICES       TOP_RIGHT
            //    0             | |                 1
            //            FRONT __________ BACK
            //                 /         /|
            //                /_________/ |
            //    3      BOT | |       | | TOP          2
            //           LEFT| |       | |RIGHT
            //               |_|_______| |
            //                | /       | /         
            //                |/________|/
            //    4                      5              7
            //   BOT-LEFT                               BOT_RIGHT

            Vector2 topLeft = new Vector2(0.0f, 0.0f);
            Vector2 topRight = new Vector2(1.0f, 0.0f);
            Vector2 bottomLeft = new Vector2(0.0f, 1.0f);
            Vector2 bottomRight = new Vector2(1.0f, 1.0f);
            // A card is 71 by 96 pixels, so half the height is 0.2667 / 2 ≈ 0.1333 units and half
            // the width is 0.19722 / 2 ≈ 0.0986 units.
            float halfHeight = (VertPixelToPersp(96)) / 2F;
            float halfWidth = (HorizPixelToPersp(71)) / 2F;
            // The depth is a world-unit thickness, not a pixel count, so it does not go through
            // the pixel-to-world helpers.
            float depth = 0.025f;

            vertexDeclaration = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionNormalTexture.VertexElements);

            pointList = new VertexPositionNormalTexture[8];
            pointList[0] = new VertexPositionNormalTexture(new Vector3(halfWidth, halfHeight, 0), Vector3.Forward, topLeft);
            pointList[1] = new VertexPositionNormalTexture(new Vector3(-halfWidth, halfHeight, 0), Vector3.Forward, topRight);
            pointList[2] = new VertexPositionNormalTexture(new Vector3(-halfWidth, -halfHeight, 0), Vector3.Forward, bottomRight);
            pointList[3] = new VertexPositionNormalTexture(new Vector3(halfWidth, -halfHeight, 0), Vector3.Forward, bottomLeft);

            // The back four vertices repeat the front texture coordinates corner for corner, so a
            // texture laid on the back face is not rotated relative to the front.
            pointList[4] = new VertexPositionNormalTexture(new Vector3(halfWidth, halfHeight, -depth), Vector3.Forward, topLeft);
            pointList[5] = new VertexPositionNormalTexture(new Vector3(-halfWidth, halfHeight, -depth), Vector3.Forward, topRight);
            pointList[6] = new VertexPositionNormalTexture(new Vector3(-halfWidth, -halfHeight, -depth), Vector3.Forward, bottomRight);
            pointList[7] = new VertexPositionNormalTexture(new Vector3(halfWidth, -halfHeight, -depth), Vector3.Forward, bottomLeft);

            // The buffer holds exactly eight vertices (SizeInBytes × 8). SetData copies the array
            // into the buffer, so changing pointList afterwards does not alter what is drawn.
            vertexBuffer = new VertexBuffer(graphics.GraphicsDevice, VertexPositionNormalTexture.SizeInBytes * pointList.Length, BufferUsage.None);
            vertexBuffer.SetData<VertexPositionNormalTexture>(pointList);
        }

        /// <summary>
        /// Index values count from the start of the eight-vertex buffer. Each quad face is two
        /// triangles, six entries, placed at offsets 0, 12 and 18 of a 24-entry array.
        /// </summary>
        private void InitializeTriangleList()
        {
            triangleListIndices = new short[4 * 6];

            //These are the relative indexes from the start index 
            //it is hard to see at first, but try drawing it out on paper
            triangleListIndices[1 * 0 + 0] = 0;
            triangleListIndices[1 * 0 + 1] = 3;
            triangleListIndices[1 * 0 + 2] = 1;
            triangleListIndices[1 * 0 + 3] = 1;
            triangleListIndices[1 * 0 + 4] = 3;
            triangleListIndices[1 * 0 + 5] = 2;

            // Edge along +halfHeight: vertices 0, 1, 4 and 5 all sit at the top, joining the front
            // face to the back face across the card's thickness.
            triangleListIndices[1 * 12 + 0] = 0;
            triangleListIndices[1 * 12 + 1] = 4;
            triangleListIndices[1 * 12 + 2] = 5;
            triangleListIndices[1 * 12 + 3] = 1;
            triangleListIndices[1 * 12 + 4] = 0;
            triangleListIndices[1 * 12 + 5] = 5;

            // Edge along +halfWidth: vertices 0, 3, 4 and 7 all sit at positive X, closing that
            // side of the box.
            triangleListIndices[1 * 18 + 0] = 0;
            triangleListIndices[1 * 18 + 1] = 4;
            triangleListIndices[1 * 18 + 2] = 7;
            triangleListIndices[1 * 18 + 3] = 3;
            triangleListIndices[1 * 18 + 4] = 0;
            triangleListIndices[1 * 18 + 5] = 7;

            // The back face at z = -depth, made of triangles 4-5-7 and 5-6-7, is kept in its own
            // index array, separate from the front and edge faces.
            triangleListIndices2 = new short[1 * 6];

            triangleListIndices2[1 * 0 + 0] = 4;
            triangleListIndices2[1 * 0 + 1] = 5;
            triangleListIndices2[1 * 0 + 2] = 7;
            triangleListIndices2[1 * 0 + 3] = 5;
            triangleListIndices2[1 * 0 + 4] = 6;
            triangleListIndices2[1 * 0 + 5] = 7;
        }
    }
}
