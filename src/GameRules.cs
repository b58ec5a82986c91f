/*
 * Supplies the rules text for each solitaire variant as an array of display lines, one string per
 * line. The constructor picks the source: normally SetRules maps the game name to one of the
 * built-in rules builders; with UseXmlFiles set, the built-in text is first written to an XML file
 * in the "WSRules" storage container and then read back, so the lines come from that file. Each
 * builder writes its result into the shared lines field as well as returning it, and GetLines
 * hands that array to callers. A game name with no match yields an empty array.
 */
using System;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace WinSolitaire
{
    /// <summary>
    /// Holds the rules for one game type, chosen at construction; nothing in the class reassigns
    /// the game name or the storage device afterwards.
    /// </summary>
    internal class GameRules
    {
        /// <summary>
        /// Selects XML-file storage over the built-in text. Nothing in this class assigns it, so it
        /// keeps the default false and the constructor takes the SetRules branch.
        /// </summary>
        bool UseXmlFiles;
        /// <summary>
        /// Current rules text, one display line per element. It is overwritten by SetRules, by each
        /// rules builder as a side effect, and by LoadRules; GetLines returns this same array.
        /// </summary>
        string[] lines;
        /// <summary>
        /// Exact game name, used both to choose the rules builder and to form the XML file name,
        /// e.g. "Yukon" gives "YukonRules.xml".
        /// </summary>
        string gametype;
        /// <summary>
        /// XNA storage device whose "WSRules" container holds the XML files; only Load and Save use
        /// it.
        /// </summary>
        StorageDevice device;

        /// <summary>
        /// Stores the name and device, then fills lines. In the XML branch SaveRules must run
        /// before LoadRules: it writes the built-in text first, so the load finds a file instead of
        /// falling back to an empty profile the first time.
        /// </summary>
        public GameRules(string GameType, StorageDevice SDev)
        {
            device = SDev;
		    gametype = GameType;

            if (UseXmlFiles == true)
            {
                SaveRules();
                LoadRules();
			    return;
            }
            else
            {
                // Default path with no storage access: lines gets the built-in text for gametype,
                // or an empty array for an unmatched name.
                lines = SetRules();
            }
        }

        /// <summary>
        /// Replaces lines with the Lines of the profile that Load returns; when no file exists that
        /// is whatever a newly constructed RulesProfile holds.
        /// </summary>
        public void LoadRules()
        {
            lines = Load().Lines;
            return;
        }

        /// <summary>
        /// Returns the field itself, not a copy, so a caller that changes elements changes this
        /// object's text as well.
        /// </summary>
        public string[] GetLines()
        {
            return lines;
        }


        /// <summary>
        /// Reads gametype + "Rules.xml" from the "WSRules" container, using the same naming as
        /// Save. The container is disposed on both the missing-file path and the success path.
        /// </summary>
        RulesProfile Load()
        {
            // Default result, returned unchanged when no saved file exists.
            RulesProfile rulesProfile = new RulesProfile();
            string filePath;
		    string saveFileName = gametype + "Rules.xml";

		    StorageContainer container = device.OpenContainer("WSRules");
		    filePath = Path.Combine(container.Path, saveFileName);

		    // Checking first lets a missing file give a default profile; File.Open with
		    // FileMode.Open would otherwise throw FileNotFoundException.
		    if(!File.Exists(filePath)) 
		    {
			    container.Dispose();
			    return rulesProfile;
		    }

		    // Opened read-only; the stream is closed before the container is disposed, because the
		    // file lives under the container's path.
		    FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read);
		    // Save serializes the same RulesProfile type, so the root element read here matches
		    // what was written.
		    XmlSerializer xs = new XmlSerializer(typeof(RulesProfile));
		    rulesProfile = (RulesProfile)xs.Deserialize(fs);

		    fs.Close();
		
		    container.Dispose();
		    return rulesProfile;
	    }

	    /// <summary>
	    /// Rebuilds the built-in text for gametype, which also sets lines, and wraps it in a
	    /// profile so Save can serialize it.
	    /// </summary>
	    void SaveRules()
	    {
            lines = SetRules();

            RulesProfile rulesProfile = new RulesProfile();
            rulesProfile.Lines = lines;

            Save(rulesProfile);
	    }

	    /// <summary>
	    /// Writes the profile as XML to gametype + "Rules.xml" in the "WSRules" container, the same
	    /// location Load reads, so the two names must stay in step.
	    /// </summary>
	    void Save(RulesProfile rulesProfile)
	    {
		    string filePath;
		    string saveFileName = gametype + "Rules.xml";

		    StorageContainer container = device.OpenContainer("WSRules");
		    filePath = Path.Combine(container.Path, saveFileName);

		    // FileMode.Create truncates an existing file or creates a new one, so each save fully
		    // replaces the previous rules text.
		    FileStream fs = File.Open(filePath, FileMode.Create);
		    XmlSerializer xs = new XmlSerializer(typeof(RulesProfile));
		    xs.Serialize(fs, rulesProfile);

		    fs.Close();
		    container.Dispose();
	    }



        /// <summary>
        /// Maps the game name to its rules builder by exact, case-sensitive string comparison, and
        /// the first match returns. Several names share a builder: "Legion" gets the Klondike text,
        /// "Spider Two Suit" the Spider text and "Peek" the Osmosis text. Any other name, including
        /// a differently cased one such as "klondike", falls through to the empty array.
        /// </summary>
        string[] SetRules()
        {

            if (gametype == "Batsford")
            {
                return BatsfordRules();
            }

            if (gametype == "Board")
            {
                return BoardRules();
            }

            if (gametype == "Canfield")
            {
                return CanfieldRules();
            }

            if (gametype == "Easthaven")
            {
                return EasthavenRules();
            }

            if (gametype == "FreeCell")
            {
                return FreeCellRules();
            }

            if (gametype == "Klondike")
            {
                return KlondikeRules();
            }

            if (gametype == "Klondike by Threes")
            {
                return Klondike3Rules();
            }

            if (gametype == "Legion")
            {
                return KlondikeRules();
            }

            if (gametype == "Maria")
            {
                return MariaRules();
            }

            if (gametype == "Memory")
            {
                return MemoryRules();
            }

            if (gametype == "Memory Hard")
            {
                return MemoryHardRules();
            }

            if (gametype == "Rainbow")
            {
                return RainbowRules();
            }

            if (gametype == "Spider")
            {
                return SpiderRules();
            }

            if (gametype == "Spider Two Suit")
            {
                return SpiderRules();
            }

            if (gametype == "Spider One Suit")
            {
                return Spider1Rules();
            }

            if (gametype == "Spiderette")
            {
                return SpideretteRules();
            }

            if (gametype == "Stonewall")
            {
                return StonewallRules();
            }

            if (gametype == "Whitehead")
            {
                return WhiteheadRules();
            }

            if (gametype == "Osmosis")
            {
                return OsmosisRules();
            }
            if (gametype == "Peek")
            {
                return OsmosisRules();
            }

            if (gametype == "King Albert")
            {
                return KingAlbertRules();
            }

            if (gametype == "Forty Thieves")
            {
                return FortyThievesRules();
            }

            if (gametype == "Joker Forty Thieves")
            {
                return JokerFortyThievesRules();
            }

            if (gametype == "Beleaguered Castle")
            {
                return BeleagueredCastleRules();
            }
            if (gametype == "Mrs Mop")
            {
                return MrsMopRules();
            }
            if (gametype == "Streets and Alleys")
            {
                return StreetsandAlleysRules();
            }
            if (gametype == "Yukon")
            {
                return YukonRules();
            }
            if (gametype == "Scorpion")
            {
                return ScorpionRules();
            }
            if (gametype == "Ace to King")
            {
                return AcetoKingRules();
            }
            // An empty array rather than null, so callers can loop over the result without a null
            // check and simply show no lines.
            return new string[0];
        }


         

        /// <summary>
        /// Each builder allocates lines with one slot more than the highest index it writes, fills
        /// the slots in order and returns that array; a slot left unwritten would stay null, and an
        /// index past the size would throw IndexOutOfRangeException. Element 0 is a header naming
        /// the game family and deck count, blank strings separate sections, and trailing blanks pad
        /// the end. Here there are 12 slots (0 to 11), and the header files Board under the Forty
        /// Thieves family.
        /// </summary>
        string[] BoardRules()
        {
            lines = new string[12];

            lines[0] = "      Game Type:  Forty Thieves         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:   (4 Piles)";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:   (8 Piles)";
			lines[6] = "    Build down in alternating colour.";
			lines[7] = "    Spaces may be filled by any available card or stack.";
			lines[8] = "    An ordered stack, or part of one, may be moved to another pile.";
			lines[9] = "";
			lines[10] = "";
			lines[11] = "";
			return lines;
		}

        /// <summary>
        /// 17 slots (0 to 16). The multi-card move note wraps across elements 9 and 10, with the
        /// second indented further as a continuation, and the Storage Cells heading follows at 11.
        /// </summary>
        string[] FreeCellRules()
        {
            lines = new string[17];

            lines[0] = "      Game Type:  FreeCell         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:   (8 Piles)";
			lines[6] = "    Build down in alternating colour.";
			lines[7] = "    Spaces may be filled by any available card.";
			lines[8] = "    Technically, only one card may be moved at a time.";
			lines[9] = "    Using the storage cells and spaces however, multiple cards";
			lines[10] = "        may be moved at once.";
			lines[11] = "Storage Cells:   (4 Cells)";
			lines[12] = "    Each cell may hold one card.";
			lines[13] = "    Cards may be played to the Foundations or Tableau where possible";
			lines[14] = "";
			lines[15] = "";
			lines[16] = "";
			return lines;
		}

        /// <summary>
        /// 19 slots (0 to 18) in four sections: Foundations, Tableau, Stock and Waste. It is also
        /// returned for "Legion", and it is the base that Klondike3Rules and BatsfordRules vary.
        /// </summary>
        string[] KlondikeRules()
        {
            lines = new string[19];

            lines[0] = "      Game Type:  Klondike         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:";
			lines[6] = "    Build down in alternating colour.";
			lines[7] = "    Spaces may be filled by a King or King stack.";
			lines[8] = "    An ordered stack, or part of one, may be moved to another pile.";
			lines[9] = "    The top card may be played to the Foundations.";
			lines[10] = "";
			lines[11] = "Stock:";
			lines[12] = "    Turn one card from the Stock to the Waste.";
			lines[13] = "    Unlimited Stock Redeals";
			lines[14] = "";
			lines[15] = "Waste:";
			lines[16] = "    The top card may be played to the Tableau or Foundations.";
			lines[17] = "";
			lines[18] = "";
			return lines;
		}

        /// <summary>
        /// 15 slots (0 to 14): Foundations, Tableau and a 16-card Reserve, with no Stock or Waste
        /// section.
        /// </summary>
        string[] StonewallRules()
        {
            lines = new string[15];

            lines[0] = "      Game Type:  Stonewall         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:    (4 Piles)";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:   (6 Piles)";
			lines[6] = "    Build down in alternating colour.";
			lines[7] = "    Spaces may be filled by any available card or ordered stack.";
			lines[8] = "    An ordered stack, or part of one, may be moved to another pile.";
			lines[9] = "    The top card may be played to the Foundations.";
			lines[10] = "";
			lines[11] = "Reserve    (16 Cards)";
			lines[12] = "   The entire Reserve can be played to the Tableau or Foundations.";
			lines[13] = "";
			lines[14] = "";
			return lines;
		}

        /// <summary>
        /// 20 slots (0 to 19). The tableau builds in the same colour and moves only suited stacks,
        /// and the Stock allows no redeals.
        /// </summary>
        string[] WhiteheadRules()
        {
            lines = new string[20];

            lines[0] = "      Game Type:  Klondike         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:    (4 Piles)";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:    (7 Piles)";
			lines[6] = "    Build down in the same colour.";
			lines[7] = "    Spaces may be filled by any available card or ordered stack.";
			lines[8] = "    Only ordered stacks of the same suit may be moved.";
			lines[9] = "    Any portion of an ordered, suited stack may be moved.";
			lines[10] = "    The top card of a pile may be played to the Foundations.";
			lines[11] = "";
			lines[12] = "Stock:";
			lines[13] = "    Turn one card at a time from the Stock to the Waste.";
			lines[14] = "    No Redeals";
			lines[15] = "";
			lines[16] = "Waste:";
			lines[17] = "    The top card may be played to the Tableau or Foundations.";
			lines[18] = "";
			lines[19] = "";
			return lines;
		}

        /// <summary>
        /// 20 slots, with elements 17 to 19 as trailing blanks; 8 foundation piles against a 6-pile
        /// tableau, one card moved at a time.
        /// </summary>
        string[] MariaRules()
        {
            lines = new string[20];

            lines[0] = "      Game Type:  Forty Thieves         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:    (8 Piles)";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:    (6 Piles)";
			lines[6] = "    Build down in alternating colour.";
			lines[7] = "    Spaces may be filled by any available card.";
			lines[8] = "    Only one card may be moved at a time.";
			lines[9] = "    The top card may be played to the Foundations.";
			lines[10] = "";
			lines[11] = "Stock:";
			lines[12] = "    Turn one card at a time from the Stock to the Waste.";
			lines[13] = "    No Redeals";
			lines[14] = "";
			lines[15] = "Waste:";
			lines[16] = "    The top card may be played to the Tableau or Foundations.";
			lines[17] = "";
			lines[18] = "";
			lines[19] = "";
			return lines;
		}

        /// <summary>
        /// 20 slots; the text matches MariaRules except for a 10-pile tableau that builds down in
        /// suit instead of in alternating colour.
        /// </summary>
        string[] FortyThievesRules()
        {
            lines = new string[20];

            lines[0] = "      Game Type:  Forty Thieves         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:    (8 Piles)";
            lines[3] = "    Build up in suit from Ace to King";
            lines[4] = "";
            lines[5] = "Tableau:    (10 Piles)";
            lines[6] = "    Build down in suit.";
            lines[7] = "    Spaces may be filled by any available card.";
            lines[8] = "    Only one card may be moved at a time.";
            lines[9] = "    The top card may be played to the Foundations.";
            lines[10] = "";
            lines[11] = "Stock:";
            lines[12] = "    Turn one card at a time from the Stock to the Waste.";
            lines[13] = "    No Redeals";
            lines[14] = "";
            lines[15] = "Waste:";
            lines[16] = "    The top card may be played to the Tableau or Foundations.";
            lines[17] = "";
            lines[18] = "";
            lines[19] = "";
            return lines;
        }

        /// <summary>
        /// 27 slots: elements 0 to 16 match FortyThievesRules, then a blank at 17 and a Joker
        /// section at 18 to 24 whose rule text wraps over six elements.
        /// </summary>
        string[] JokerFortyThievesRules()
        {
            lines= new string[27];

            lines[0] = "      Game Type:  Forty Thieves         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:    (8 Piles)";
            lines[3] = "    Build up in suit from Ace to King";
            lines[4] = "";
            lines[5] = "Tableau:    (10 Piles)";
            lines[6] = "    Build down in suit.";
            lines[7] = "    Spaces may be filled by any available card.";
            lines[8] = "    Only one card may be moved at a time.";
            lines[9] = "    The top card may be played to the Foundations.";
            lines[10] = "";
            lines[11] = "Stock:";
            lines[12] = "    Turn one card at a time from the Stock to the Waste.";
            lines[13] = "    No Redeals";
            lines[14] = "";
            lines[15] = "Waste:";
            lines[16] = "    The top card may be played to the Tableau or Foundations.";
            lines[17] = "";
            lines[18] = "Joker:";
            lines[19] = "    The Joker may take the place of any Foundation card,";
            lines[20] = "    except an Ace. Once buried in a Foundation the Joker is locked";
            lines[21] = "    in place until replaced by the true card.";
            lines[22] = "    The Joker may only be moved to a Foundation that has";
            lines[23] = "    an Ace in place (the Foundation may contain other cards).";
            lines[24] = "    No other moves are possible (No tableau building)";
            lines[25] = "";
            lines[26] = "";
            return lines;
        }

        /// <summary>
        /// 27 slots. The Foundations and Tableau sections each add a line on continuous ranking
        /// (Aces after Kings, Kings after Aces), a 13-card Reserve section closes the text, and the
        /// Stock turns three cards with unlimited redeals.
        /// </summary>
        string[] CanfieldRules()
        {
            lines = new string[27];

            lines[0] = "      Game Type:  Canfield         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:    (4 Piles)";
            lines[3] = "    During the deal a card is dealt to the top foundation.";
            lines[4] = "    This card becomes the base card for the remaining foundations.";
            lines[5] =  "    Build up in suit from the base card to the card one rank below.";
            lines[6] = "    Ranking is continuous, Aces follow Kings";
            lines[7] = "";
            lines[8] = "Tableau:    (4 Piles)";
            lines[9] = "    Build down in alternating colour.";
            lines[10] = "    Ranking is continuous, Kings follow Aces";
            lines[11] = "    An ordered stack, or part of one, may be moved to another pile.";
            lines[12] = "    The top card may be played to the Foundations.";
            lines[13] = "    Spaces are first filled automatically from the Reserve.";
            lines[14] = "    When the Reserve is empty spaces are filled from the Waste.";
            lines[15] = "";
            lines[16] = "Stock:";
            lines[17] = "    Turn three cards from the Stock to the Waste.";
            lines[18] = "    Unlimited Stock Redeals";
            lines[19] = "";
            lines[20] = "Waste:";
            lines[21] = "    The top card may be played to the Tableau or Foundations.";
            lines[22] = "";
            lines[23] = "Reserve:    (13 Cards)";
            lines[24] = "    The top card can be played to the Tableau or Foundations.";
            lines[25] = "";
            lines[26] = "";
            return lines;
        }

        /// <summary>
        /// Same 27-slot layout and header as CanfieldRules; only the Stock lines differ: one card
        /// per turn and two redeals, i.e. three passes through the Stock.
        /// </summary>
        string[] RainbowRules()
        {
            lines = new string[27];

            lines[0] = "      Game Type:  Canfield         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:    (4 Piles)";
            lines[3] = "    During the deal a card is dealt to the top foundation.";
            lines[4] = "    This card becomes the base card for the remaining foundations.";
            lines[5] = "    Build up in suit from the base card to the card one rank below.";
            lines[6] = "    Ranking is continuous, Aces follow Kings";
            lines[7] = "";
            lines[8] = "Tableau:    (4 Piles)";
            lines[9] = "    Build down in alternating colour.";
            lines[10] = "    Ranking is continuous, Kings follow Aces";
            lines[11] = "    An ordered stack, or part of one, may be moved to another pile.";
            lines[12] = "    The top card may be played to the Foundations.";
            lines[13] = "    Spaces are first filled automatically from the Reserve.";
            lines[14] = "    When the Reserve is empty spaces are filled from the Waste.";
            lines[15] = "";
            lines[16] = "Stock:";
            lines[17] = "    Turn one card from the Stock to the Waste.";
            lines[18] = "    2 Redeals (3 times through the Stock)";
            lines[19] = "";
            lines[20] = "Waste:";
            lines[21] = "    The top card may be played to the Tableau or Foundations.";
            lines[22] = "";
            lines[23] = "Reserve:    (13 Cards)";
            lines[24] = "    The top card can be played to the Tableau or Foundations.";
            lines[25] = "";
            lines[26] = "";
            return lines;
        }

        /// <summary>
        /// 23 slots: the KlondikeRules text with a two-deck header and an extra Storage section at
        /// 18 to 20 for up to three Kings.
        /// </summary>
        string[] BatsfordRules()
        {
            lines = new string[23];

            lines[0] = "      Game Type:  Klondike         Decks: 2";
            lines[1] = "";
            lines[2] = "Foundations:";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:";
			lines[6] = "    Build down in alternating colour.";
			lines[7] = "    Spaces may be filled by a King or King stack.";
			lines[8] = "    An ordered stack, or part of one, may be moved to another pile.";
			lines[9] = "    The top card may be played to the Foundations.";
			lines[10] = "";
			lines[11] = "Stock:";
			lines[12] = "    Turn one card from the Stock to the Waste.";
			lines[13] = "    Unlimited Stock Redeals";
			lines[14] = "";
			lines[15] = "Waste:";
			lines[16] = "    The top card may be played to the Tableau or Foundations.";
			lines[17] = "";
			lines[18] = "Storage:";
			lines[19] = "   The storage positions may be used to hold up to three Kings.";
			lines[20] = "   Stored Kings may be played to the Tableau or the Foundations.";
			lines[21] = "";
			lines[22] = "";
			return lines;
		}

        /// <summary>
        /// 15 slots; the header has no deck count, and the sections are Layout, Play and Objective
        /// rather than pile rules. Ranks 4 to King are ten ranks, one pair each, which fills the 5
        /// by 4 grid of 20 cards.
        /// </summary>
        string[] MemoryRules()
        {
            lines = new string[15];

            lines[0] = "      Game Type:  Memory";
            lines[1] = "";
            lines[2] = "Layout:";
			lines[3] = "    A random 5 by 4 grid containg ten pairs numbered 4 to King";
			lines[4] = "";
			lines[5] = "Play:";
			lines[6] = "    Select a card to filp face up.";
			lines[7] = "    Select a second card, attempting to find a matching pair.";
			lines[8] = "    If the two cards match in rank they are removed from the layout";
			lines[9] = "    If the two cards fail to match they are turned face down again.";
			lines[10] = "";
			lines[11] = "Objective:";
			lines[12] = "    To remove all cards from the layout in the least attempts.";
			lines[13] = "";
			lines[14] = "";
			return lines;
		}

        /// <summary>
        /// 16 slots: the Layout description spans elements 3 and 4, so every later section sits one
        /// index lower than in MemoryRules; a match here needs rank and suit.
        /// </summary>
        string[] MemoryHardRules()
        {
            lines = new string[16];

            lines[0] = "      Game Type:  Memory";
            lines[1] = "";
            lines[2] = "Layout:";
			lines[3] = "    A random 8 by 4 grid of cards placed face down";
			lines[4] = "    There are twenty pairs, numbered 6 to King in Black and Red.";
			lines[5] = "";
			lines[6] = "Play:";
			lines[7] = "    Select a card to filp face up.";
			lines[8] = "    Select a second card, attempting to find a matching pair.";
			lines[9] = "    If the cards match in rank and suit they are removed from the layout";
			lines[10] = "    If the two cards fail to match they are turned face down again.";
			lines[11] = "";
			lines[12] = "Objective:";
			lines[13] = "    To remove all cards from the layout in the least attempts.";
			lines[14] = "";
			lines[15] = "";
			return lines;
		}

        /// <summary>
        /// 15 slots with no Waste section; the Stock line describes dealing a row straight to the
        /// Tableau.
        /// </summary>
        string[] EasthavenRules()
        {
            lines = new string[15];

            lines[0] = "      Game Type:  Klondike         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:";
			lines[6] = "    Build down in alternating colour.";
			lines[7] = "    Spaces may be filled by any available card or ordered stack.";
			lines[8] = "    An ordered stack, or part of one, may be moved to another pile.";
			lines[9] = "    The top card may be played to the Foundations.";
			lines[10] = "";
			lines[11] = "Stock:";
			lines[12] = "    Clicking the Stock deals a line of cards to the Tableau.";
			lines[13] = "";
			lines[14] = "";
			return lines;
		}

        /// <summary>
        /// Returned for "Klondike by Threes"; same 19-slot layout as KlondikeRules, differing only
        /// in the three-card Stock turn and the wording of the space rule.
        /// </summary>
        string[] Klondike3Rules()
        {
            lines = new string[19];

            lines[0] = "      Game Type:  Klondike         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:";
			lines[6] = "    Build down in alternating colour.";
			lines[7] = "    Spaces may only be filled by a King or a King Stack.";
			lines[8] = "    An ordered stack, or part of one, may be moved to another pile.";
			lines[9] = "    The top card may be played to the Foundations.";
			lines[10] = "";
			lines[11] = "Stock:";
			lines[12] = "    Turn three cards from the Stock to the Waste.";
			lines[13] = "    Unlimited Stock Redeals";
			lines[14] = "";
			lines[15] = "Waste:";
			lines[16] = "    The top card may be played to the Tableau or Foundations.";
			lines[17] = "";
			lines[18] = "";
			return lines;
		}

        /// <summary>
        /// 15 slots laid out like StonewallRules, but with a 9-pile tableau, single-card moves and
        /// a 7-card Reserve.
        /// </summary>
        string[] KingAlbertRules()
        {
            lines = new string[15];

            lines[0] = "      Game Type:  Klondike         Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:    (4 Piles)";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:    (9 Piles)";
			lines[6] = "    Build down in alternating colour.";
			lines[7] = "    Spaces may be filled by any available card.";
			lines[8] = "    Only one card may be moved at a time.";
			lines[9] = "    The top card may be played to the Foundations.";
			lines[10] = "";
			lines[11] = "Reserve    (7 Cards)";
			lines[12] = "   The entire Reserve can be played to the Tableau or Foundations.";
			lines[13] = "";
			lines[14] = "";
			return lines;
		}

        /// <summary>
        /// 18 slots, returned for both "Spider" and "Spider Two Suit". The foundations take no
        /// building: complete King-to-Ace suited runs leave the tableau automatically, and only
        /// suited stacks may move.
        /// </summary>
        string[] SpiderRules()
        {
            lines = new string[18];

            lines[0] = "      Game Type:  Spider         Decks: 2";
			lines[1] = "";
			lines[2] = "Foundations:";
			lines[3] = "    There is no building on the Foundations";
			lines[4] = "    Complete in-suit King-Ace stacks are transferred automatically";
			lines[5] = "    from the Tableau";
			lines[6] = "";
			lines[7] = "Tableau:";
			lines[8] = "    Build down regardless of colour.";
			lines[9] = "    Spaces may be filled by any available card or ordered stack.";
			lines[10] = "    Only ordered stacks of the same suit may be moved.";
			lines[11] = "    Any portion of an ordered, suited stack may be moved.";
			lines[12] = "";
			lines[13] = "Stock:";
			lines[14] = "    Clicking the Stock deals a line of cards to the Tableau.";
			lines[15] = "";
			lines[16] = "";
			lines[17] = "";
			return lines;
		}

        /// <summary>
        /// Same 18-slot text as SpiderRules, with a one-deck header and pile counts added: 4
        /// foundations and 7 tableau piles.
        /// </summary>
        string[] SpideretteRules()
        {
            lines = new string[18];

            lines[0] = "      Game Type:  Spider         Decks: 1";
			lines[1] = "";
			lines[2] = "Foundations:    (4 Piles)";
			lines[3] = "    There is no building on the Foundations";
			lines[4] = "    Complete in-suit King-Ace stacks are transferred automatically";
			lines[5] = "    from the Tableau";
			lines[6] = "";
			lines[7] = "Tableau:    (7 Piles)";
			lines[8] = "    Build down regardless of colour.";
			lines[9] = "    Spaces may be filled by any available card or ordered stack.";
			lines[10] = "    Only ordered stacks of the same suit may be moved.";
			lines[11] = "    Any portion of an ordered, suited stack may be moved.";
			lines[12] = "";
			lines[13] = "Stock:";
			lines[14] = "    Clicking the Stock deals a line of cards to the Tableau.";
			lines[15] = "";
			lines[16] = "";
			lines[17] = "";
			return lines;
		}

        /// <summary>
        /// Returned for "Spider One Suit": the SpiderRules layout with a two-deck header, but the
        /// tableau lines drop the same-suit condition on moving stacks.
        /// </summary>
        string[] Spider1Rules()
        {
            lines = new string[18];

            lines[0] = "      Game Type:  Spider         Decks: 2";
			lines[1] = "";
			lines[2] = "Foundations:";
			lines[3] = "    There is no building on the Foundations";
			lines[4] = "    Complete in-suit King-Ace stacks are transferred automatically";
			lines[5] = "    from the Tableau";
			lines[6] = "";
			lines[7] = "Tableau:";
			lines[8] = "    Build down from King to Ace";
			lines[9] = "    Spaces may be filled by any available card or ordered stack.";
			lines[10] = "    Only ordered stacks may be moved.";
			lines[11] = "    Any portion of an ordered stack may be moved.";
			lines[12] = "";
			lines[13] = "Stock:";
			lines[14] = "    Clicking the Stock deals a line of cards to the Tableau.";
			lines[15] = "";
			lines[16] = "";
			lines[17] = "";
			return lines;
		}

        /// <summary>
        /// 23 slots, shared by "Osmosis" and "Peek". The foundation section spans elements 3 to 9:
        /// the top foundation takes any rank in suit, and a lower one builds only with ranks
        /// already present in the foundation directly above.
        /// </summary>
        string[] OsmosisRules()
        {
            lines = new string[23];

            lines[0] = "      Game Type:  Osmosis         Decks: 1";
			lines[1] = "";
            lines[2] = "Foundations:";
			lines[3] = "    During the deal a card is dealt to the top foundation.";
			lines[4] = "    This card becomes the base card for the remaining foundations.";
			lines[5] = "    Build the top foundation in suit, regardless of rank.";
			lines[6] = "    Base cards are placed on the highest empty foundation.";
			lines[7] = "    Building on lower foundations cannot occur without the base card.";
			lines[8] = "    Building then takes place in suit, provided the same ranked card";
			lines[9] = "    exists in the foundation directly above";
			lines[10] = "";
			lines[11] = "Tableau:";
			lines[12] = "   There is no building on the Tableau.";
			lines[13] = "   Tableau cards may be played to the foundations where possible.";
			lines[14] = "";
			lines[15] = "Stock:";
			lines[16] = "   Clicking deals three cards to the Waste.";
			lines[17] = "   Unlimited Stock Redeals.";
			lines[18] = "";
			lines[19] = "Waste:";
			lines[20] = "   Waste cards may be played to the foundations where possible";
			lines[21] = "";
			lines[22] = "";
			return lines;
		}

        /// <summary>
        /// 12 slots; the same text as BeleagueredCastleRules without the line about dealing the
        /// Aces, so each later index is one lower.
        /// </summary>
        string[] StreetsandAlleysRules()
        {
            lines = new string[12];

            lines[0] = "      Game Type:  Beleaguered Castle     Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:    (4 Piles)";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:        (8 Piles)";
			lines[6] = "    Build down, regardless of suit, from King to Two";
			lines[7] = "    Spaces may be filled by any available card.";
			lines[8] = "    Only a single card may be moved at a time.";
			lines[9] = "";
			lines[10] = "";
			lines[11] = "";
			return lines;
		}

        /// <summary>
        /// 13 slots; the extra element 3 states that the four Aces start on the Foundations.
        /// </summary>
        string[] BeleagueredCastleRules()
        {
            lines = new string[13];

            lines[0] = "      Game Type:  Beleaguered Castle     Decks: 1";
            lines[1] = "";
            lines[2] = "Foundations:    (4 Piles)";
			lines[3] = "    The four Aces are dealt to the Foundations";
			lines[4] = "    Build up in suit from Ace to King";
			lines[5] = "";
			lines[6] = "Tableau:        (8 Piles)";
			lines[7] = "    Build down, regardless of suit, from King to Two";
			lines[8] = "    Spaces may be filled by any available card.";
			lines[9] = "    Only a single card may be moved at a time.";
			lines[10] = "";
			lines[11] = "";
			lines[12] = "";
			return lines;
		}

        /// <summary>
        /// 19 slots in Klondike's section order; the tableau allows moving any face-up card along
        /// with the cards on top of it.
        /// </summary>
        string[] YukonRules()
        {
            lines = new string[19];

            lines[0] = "      Game Type:  Yukon         Decks: 1";
			lines[1] = "";
			lines[2] = "Foundations:";
			lines[3] = "    Build up in suit from Ace to King";
			lines[4] = "";
			lines[5] = "Tableau:        (7 Piles)";
			lines[6] = "    Build down in alternating colour.";
			lines[7] = "    Spaces may be filled by a King or King stack.";
			lines[8] = "    Any face up card may be moved, along with any cards on top of it.";
			lines[9] = "    The top card may be played to the Foundations.";
			lines[10] = "";
			lines[11] = "Stock:";
			lines[12] = "    Turn one card from the Stock to the Waste.";
			lines[13] = "    Unlimited Stock Redeals";
			lines[14] = "";
			lines[15] = "Waste:";
			lines[16] = "    The top card may be played to the Tableau or Foundations.";
			lines[17] = "";
			lines[18] = "";
			return lines;
		}

        /// <summary>
        /// 16 slots; the header names both the Yukon and Spider families, with Yukon-style moves of
        /// any face-up card and Spider-style automatic removal of complete suits. There is no Waste
        /// section, and the Stock deals to the three right-hand piles.
        /// </summary>
        string[] ScorpionRules()
        {
            lines = new string[16];

            lines[0] = "      Game Type:  Yukon/Spider         Decks: 1";
			lines[1] = "";
			lines[2] = "Foundations:";
			lines[3] = "    There is no building on the Foundations";
			lines[4] = "    Complete in-suit King-Ace stacks are transferred automatically";
			lines[5] = "    from the Tableau";
			lines[6] = "";
			lines[7] = "Tableau:         (7 Piles)";
			lines[8] = "    Build down in suit.";
			lines[9] = "    Spaces may be filled by a King or King stack.";
			lines[10] = "    Any face up card may be moved, along with any cards on top of it.";
			lines[11] = "";
			lines[12] = "Stock:";
			lines[13] = "    Click the Stock to deal a card to the right hand three piles";
			lines[14] = "";
			lines[15] = "";
			return lines;
		}

        /// <summary>
        /// 17 slots with no Stock section; elements 12 and 13 are both blank before a note that the
        /// 13-pile layout needs widescreen.
        /// </summary>
        string[] MrsMopRules()
        {
            lines = new string[17];

            lines[0] = "      Game Type:  Spider         Decks: 2";
			lines[1] = "";
			lines[2] = "Foundations:";
			lines[3] = "    There is no building on the Foundations";
			lines[4] = "    Complete in-suit King-Ace stacks are transferred automatically";
			lines[5] = "    from the Tableau";
			lines[6] = "";
			lines[7] = "Tableau:        (13 Piles)";
			lines[8] = "    Build down regardless of colour.";
			lines[9] = "    Spaces may be filled by any available card or ordered stack.";
			lines[10] = "    Only ordered stacks of the same suit may be moved.";
			lines[11] = "    Any portion of an ordered, suited stack may be moved.";
			lines[12] = "";
			lines[13] = "";
			lines[14] = "Due to the number of Tableau piles, Mrs Mop runs in widescreen";
			lines[15] = "";
			lines[16] = "";
			return lines;
		}

        /// <summary>
        /// 16 slots in the Memory family's Layout, Play and Objective form, with 13 cards, one per
        /// rank. The Play text spans elements 6 to 10, and any out-of-sequence card restarts the
        /// run from Ace.
        /// </summary>
        string[] AcetoKingRules()
        {
            lines = new string[16];

            lines[0] = "      Game Type:  Memory";
			lines[1] = "";
			lines[2] = "Layout:";
			lines[3] = "    13 cards numbered Ace to King";
			lines[4] = "";
			lines[5] = "Play:";
			lines[6] = "    Select a card to filp face up, attempting to find an Ace.";
			lines[7] = "    If the card is an Ace it is left face up, now attempt to find";
			lines[8] = "    the next card in sequence (2,3,4, .... Q,K)";
			lines[9] = "    If the card fails to match the next number in the sequence.";
			lines[10] = "    the cards are all turned face down and youstart again from Ace";
			lines[11] = "";
			lines[12] = "Objective:";
			lines[13] = "    Achieve a sequence from Ace to King";
			lines[14] = "";
			lines[15] = "";
			return lines;
        }


    }



}
