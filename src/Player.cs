/*
 * Keeps win and loss statistics for one named solitaire player, one slot per game type, and stores
 * them as XML on an XNA storage device. The current game type string is turned into an array slot
 * by GameIndex. The record, query and medal methods all go through that slot. Save and Load write
 * and read a serialized PlayerProfile named after the player inside the "WSProfiles" container.
 * Both constructors size the arrays and then fill them from the file. The one taking IsNewPlayer
 * first overwrites the file with a zeroed profile.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework;

namespace WinSolitaire
{
    class Player
    {
        private int[] gamesplayed;
        private int[] gameswon;
        private int[] maxstreak;
        private int[] streak;
        private int[] medals;
        /// <summary>
        /// The default "Klondike" maps to slot 10, which fits the default count of 11 slots.
        /// </summary>
        private string currentgametype = "Klondike";
        private string name = "Player1";
        /// <summary>
        /// Public and also persisted, so changes made through this field reach the file on the next
        /// SavePlayer.
        /// </summary>
        public bool usedragndrop = true;
        private StorageDevice device;

        /// <summary>
        /// Sets the length of every statistics array; any index GameIndex returns for the types in
        /// use must be below this count.
        /// </summary>
        private int numofgames = 11;
        /// <summary>
        /// Writes a zeroed profile under PlayerName, replacing any existing file of that name, then
        /// reads it back so every field comes from the file.
        /// </summary>
        public Player(string PlayerName, bool IsNewPlayer, int NumGames, StorageDevice StorageDev)
        {
            device = StorageDev;
            numofgames = NumGames;
            gamesplayed = new int[numofgames];
            gameswon = new int[numofgames];
            maxstreak = new int[numofgames];
            streak = new int[numofgames];
            medals = new int[numofgames];
            PlayerProfile store = new PlayerProfile { playername = PlayerName, gamesplayed = gamesplayed, gameswon = gameswon, streak = streak, maxstreak = maxstreak, medals = medals };
           
            name = PlayerName;

            Save(store);
            // load it back again from the file
            LoadPlayer();
        }
        /// <summary>
        /// Opens an existing player: the arrays start at zero and keep those values if no profile
        /// file is found.
        /// </summary>
        public Player(string PlayerName, int NumGames, StorageDevice StorageDev)
        {
            device = StorageDev;
            numofgames = NumGames;
            gamesplayed = new int[numofgames];
            gameswon = new int[numofgames];
            maxstreak = new int[numofgames];
            streak = new int[numofgames];
            medals = new int[numofgames];

            name = PlayerName;

            LoadPlayer();
        }
        /// <summary>
        /// Maps the game type name to its slot by exact, case-sensitive comparison; any name not
        /// listed gives -1, which callers treat as no slot.
        /// </summary>
        public int GameIndex()
        {
            int idx = -1;

            if (currentgametype == "Ace to King")
                return 0;
            if (currentgametype == "Batsford")
                return 1;
            if (currentgametype == "Beleaguered Castle")
                return 2;
            if (currentgametype == "Board")
                return 3;
            if (currentgametype == "Canfield")
                return 4;
            if (currentgametype == "Easthaven")
                return 5;
            if (currentgametype == "Forty Thieves")
                return 6;
            if (currentgametype == "FreeCell")
                return 7;
            if (currentgametype == "Joker Forty Thieves")
                return 8;
            if (currentgametype == "King Albert")
                return 9;
            if (currentgametype == "Klondike")
                return 10;
            if (currentgametype == "Klondike by Threes")
                return 11;
            if (currentgametype == "Legion")
                return 12;
            if (currentgametype == "Maria")
                return 13;
            if (currentgametype == "Memory")
                return 14;
            if (currentgametype == "Memory Hard")
                return 15;
            if (currentgametype == "Osmosis")
                return 16;
            if (currentgametype == "Peek")
                return 17;
            if (currentgametype == "Rainbow")
                return 18;
            if (currentgametype == "Scorpion")
                return 19;
            if (currentgametype == "Spider")
                return 20;
            if (currentgametype == "Spider One Suit")
                return 21;
            if (currentgametype == "Spider Two Suit")
                return 22;
            if (currentgametype == "Spiderette")
                return 23;
            if (currentgametype == "Stonewall")
                return 24;
            if (currentgametype == "Streets and Alleys")
                return 25;
            if (currentgametype == "Whitehead")
                return 26;
            if (currentgametype == "Yukon")
                return 27;
            if (currentgametype == "Mrs Mop")
                return 28;
            return idx;
        }
        /// <summary>
        /// Each updater below silently does nothing when the current type has no slot.
        /// </summary>
        public void IncreasePlayed()
        {
            int idx = GameIndex();
            if (idx == -1) 
                return;
            gamesplayed[idx]++;
        }
        /// <summary>
        /// A win extends the running streak and raises the best streak when it is passed, e.g.
        /// streak 2 and max 2 become 3 and 3.
        /// </summary>
        public void IncreaseWon()
        {
            int idx = GameIndex();
            if (idx == -1)
                return;
            gameswon[idx]++;
            streak[idx]++;
            if (streak[idx] > maxstreak[idx])
                maxstreak[idx] = streak[idx]; 
        }
        /// <summary>
        /// Only the current streak is reset; maxstreak keeps its peak.
        /// </summary>
        public void EndStreak()
        {
            int idx = GameIndex();
            if (idx == -1)
                return;
            streak[idx] = 0;
        }

        
        /// <summary>
        /// Passing -1 selects the current game type; the query getters then return -1 when that
        /// type has no slot.
        /// </summary>
        public int GetGamesPlayed(int n)
        {
            if (n == -1)
                n = GameIndex();
            if (n == -1)
                return -1;
            return gamesplayed[n];
            
        }
        public int GetGamesWon(int n)
        {
            if (n == -1)
                n = GameIndex();
            if (n == -1)
                return -1;
            return gameswon[n];
        }
        public int GetStreak(int n)
        {
            if (n == -1)
                n = GameIndex();
            if (n == -1)
                return -1;
            return streak[n];
        }
        public int GetMaxStreak(int n)
        {
            if (n == -1)
                n = GameIndex();
            if (n == -1)
                return -1;
            return maxstreak[n];
        }
        public int GetMedalState(int n)
        {
            if (n == -1)
                n = GameIndex();
            if (n == -1)
                return -1;
            return medals[n];
        }
        /// <summary>
        /// Unlike the getters, the medal setter only writes to the current game type's slot.
        /// </summary>
        public void SetMedalState(int medstate)
        {
            int idx = GameIndex();
            if (idx == -1)
                return;
            medals[idx] = medstate;
        }

        /// <summary>
        /// Copies the saved values into the existing arrays element by element, so the saved array
        /// length must not exceed the slot count. Name and drag-and-drop are replaced too.
        /// </summary>
        public void LoadPlayer()
        {
            PlayerProfile gamerStats = this.Load();
            // A profile with no gamesplayed array, as when no file exists, leaves the current
            // values untouched.
            if (gamerStats.gamesplayed==null)
            {
                return; // blank
            }
            name = gamerStats.playername;
            usedragndrop = gamerStats.usedragndrop;
            for (int idx = 0; idx < gamerStats.gamesplayed.GetLength(0); idx++)
            {
                gamesplayed[idx] = gamerStats.gamesplayed[idx];
                gameswon[idx] = gamerStats.gameswon[idx];
                maxstreak[idx] = gamerStats.maxstreak[idx];
                streak[idx] = gamerStats.streak[idx];
                medals[idx] = gamerStats.medals[idx];
            }
        }
        /// <summary>
        /// Load and Save open the container through this device on every call, so a replacement
        /// takes effect on the next load or save.
        /// </summary>
        public StorageDevice UpdateDevice
        {
            set { device = value; }
        }
        /// <summary>
        /// File name is the current player name plus "WSP.xml". When that file is absent, the
        /// caller gets a freshly constructed profile.
        /// </summary>
        private PlayerProfile Load()
        {
            // return a new gamerProfile
            PlayerProfile profile = new PlayerProfile();
            string fileName = name + "WSP.xml";
            StorageContainer container = device.OpenContainer("WSProfiles");
            string filePath = Path.Combine(container.Path, fileName);

            if (!File.Exists(filePath))
            {
                container.Dispose();
                return profile;
            }

            FileStream stream = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Read);
            XmlSerializer serializer =
                new XmlSerializer(typeof(PlayerProfile));
            profile = (PlayerProfile)serializer.Deserialize(stream);
            stream.Close();

            container.Dispose();

            return profile;
        }
        /// <summary>
        /// The profile is given the live arrays, so it serializes whatever the counters hold at
        /// this moment.
        /// </summary>
        public void SavePlayer()
        {
            PlayerProfile store = new PlayerProfile { playername = name, usedragndrop = usedragndrop, gamesplayed = gamesplayed, gameswon = gameswon, streak = streak, maxstreak = maxstreak, medals = medals};
            Save(store); 
         }
        private void Save(PlayerProfile profile)
        {
            string fileName = name + "WSP.xml";
            StorageContainer container = device.OpenContainer("WSProfiles");
            string filePath = Path.Combine(container.Path, fileName);

            // FileMode.Create truncates any existing file, so every save replaces the whole
            // profile.
            FileStream stream = File.Open(filePath, FileMode.Create);
            XmlSerializer serializer =
                new XmlSerializer(typeof(PlayerProfile));
            serializer.Serialize(stream, profile);
            stream.Close();

            container.Dispose();

        }
        public string CurrentType
        {
            get
            {
                return currentgametype;
            }
            set
            {
                currentgametype = value;
            }
        }
        /// <summary>
        /// Changing the name changes which file later saves and loads use; the statistics in memory
        /// stay the same.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

    }
}
