using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace WinSolitaire
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Declarations

        private struct DeckCard
        {
            //Create a card for the deck with properties for Suit, Rank and Texture/DrawIMG
            public int Owner;       //0= dead deck,1= computer 1= player
            public string Suit;     //Name of Suit
            public string Name;     //Type of card i.e Ace, 2,3,4,...,Jack,Queen,King
            /// <summary>
            /// Ace is low at 1, and King is 13.
            /// </summary>
            public int Rank;        //Ace=1,2,3,...,Jack=11,Queen=12,King=13
            public Texture2D Texture;   //Image of card rotated in sheet
        }

        /// <summary>
        /// There is one template card for each suit and rank, plus a Joker. Because DeckCard is a
        /// struct, taking a card from here gives a copy, so the template stays unchanged.
        /// </summary>
        private struct DeckProto
        {
            //This is a set of prototype cards for the deck. We store cards here and only copy cards to 
            //the deck as they are used. This could also be done with a set of indexs for each card. 
            public DeckCard AceH, TwoH, ThreeH, FourH, FiveH, SixH, SevenH, EightH, NineH, TenH, JackH, QueenH, KingH;
            public DeckCard AceD, TwoD, ThreeD, FourD, FiveD, SixD, SevenD, EightD, NineD, TenD, JackD, QueenD, KingD;
            public DeckCard AceS, TwoS, ThreeS, FourS, FiveS, SixS, SevenS, EightS, NineS, TenS, JackS, QueenS, KingS;
            public DeckCard AceC, TwoC, ThreeC, FourC, FiveC, SixC, SevenC, EightC, NineC, TenC, JackC, QueenC, KingC;
            public DeckCard Joker;
        }

        private struct CardPile
        {
            //This is the play stack/Pile that sits on your table. Properties include Name/Title of Pile
            //Final/Base card it will build from, Top/Upmost card, The Card of the Pile that will be the first card in the 
            //Deal Pile. Totalcard is the count of cards in the pile. Initial card order and Initial card status stores
            //the Start up information(Where the card was when you dragged it, card Status in status array 0 is value
            //pile, 1 is Player adding card)

            public string Name;         // Name/Title of stack/pile [i.e PileA, PileB, PileC] etc...
            public DeckCard TopCard;    //The current top card of the pile
            public DeckCard BaseCard;   //current bottom of the card
            public int TotalCards;      //Total cards in the pile

            /// <summary>
            /// The pile's starting card order. Cards are removed from it as they are played.
            /// </summary>
            public string[] PackOrder;  //Original State of the pile, remove cards as you play them
            /// <summary>
            /// Face up or face down flag for each card in the pile. It is kept alongside PackOrder.
            /// </summary>
            public int[] PackStatus;    //This one is used to show if the selected card is Face up or face down.

            public Boolean Selected;    //Has the player selected this card yet...

            //These vals are used for draging card over the top of the current vals
            public Vector2 Location;    //Location of Pile on the board
        }
        #endregion
        #region Methods
        /// <summary>
        /// Look through each Sound Store Array, if its time to play the cue, Do so and
        /// clear the cue
        /// </summary>
        void PlaySoundCue()
        {
            // This returns before the volume is set and before the engine update. With sound off,
            // AddSoundCue queues nothing, so there is nothing to play or clear.
            if (GameOptions == null) { return; }
            if (GameOptions.UseSoundFX == false) { return; }    //There Shouldnt be any here
            
            //The XCat volume is dynamic, so we update it
            AudioFX.SetVolume(FXVolume * 12);
            audioengine.Update();

            //Run through each Array and find one with time in it
            for (int i = 0; i < SoundTimeStore.GetLength(0); i++)
            {
                //Exist if this is an unused row, or its not time to play the CUE
                if (SoundTimeStore[i] <= DateTime.Now && SoundCueStore[i] != "none")
                {
                    //OK its time, play the cue and clear this row
                    FXBank.PlayCue(SoundCueStore[i]);

                    //Move the Sound Time store up by one month...thats alot of unused rows
                    SoundTimeStore[i] = DateTime.Now.AddMonths(1);
                    // "none" is the empty-slot marker. Setting it here, together with pushing the
                    // time a month ahead, stops the same cue from playing again on the next call.
                    SoundCueStore[i] = "none";
                }
            }
        }
        #endregion
    }
}
