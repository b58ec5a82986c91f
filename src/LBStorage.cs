using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace WinSolitaire
{
    /// <summary>
    /// Reads and writes the top-ten leaderboard of each game, one file per game in the
    /// "WSLeaderBoards" container, e.g. "Klondike" gives "KlondikeLB.xml".
    /// </summary>
    class LBStorage
    {
        public LBStorage()
        {
        }

        /// <summary>
        /// Returns the saved table, or ten empty rows when the game has none yet.
        /// </summary>
        public SaveLB Load(string gameType, StorageDevice device)
        {
            string fileName = gameType + "LB.xml";
            StorageContainer container = device.OpenContainer("WSLeaderBoards");
            string filePath = Path.Combine(container.Path, fileName);

            if (!File.Exists(filePath))
            {
                container.Dispose();
                return EmptyTable();
            }

            FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
            XmlSerializer serializer = new XmlSerializer(typeof(SaveLB));
            SaveLB scores = (SaveLB)serializer.Deserialize(stream);
            stream.Close();
            container.Dispose();

            return scores;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so the whole table is replaced.
        /// </summary>
        public void Save(SaveLB scores, string gameType, StorageDevice device)
        {
            string fileName = gameType + "LB.xml";
            StorageContainer container = device.OpenContainer("WSLeaderBoards");
            string filePath = Path.Combine(container.Path, fileName);

            FileStream stream = File.Open(filePath, FileMode.Create);
            XmlSerializer serializer = new XmlSerializer(typeof(SaveLB));
            serializer.Serialize(stream, scores);
            stream.Close();
            container.Dispose();
        }

        /// <summary>
        /// Every row has a score and time of 0, so any win with a score makes the table.
        /// </summary>
        private SaveLB EmptyTable()
        {
            SaveLB scores = new SaveLB();
            scores.Name = new string[10];
            scores.HiScore = new Int32[10];
            scores.Time = new Int32[10];
            scores.HMSTime = new string[10];
            scores.Date = new DateTime[10];
            for (int i = 0; i < 10; i++)
            {
                scores.Name[i] = "";
                scores.HMSTime[i] = "0:00";
                scores.Date[i] = DateTime.Today;
            }
            return scores;
        }
    }
}
