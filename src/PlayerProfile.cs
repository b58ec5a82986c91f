/*
 * Serializable data shapes for a player's profile, with its counts kept in int arrays, and for a
 * list of text lines.
 */
using System;
using System.Xml.Serialization;


namespace WinSolitaire
{
    [Serializable]
    public struct PlayerProfile
    {
        public string playername;
        public bool usedragndrop;
        public Int32[] gamesplayed;
        public Int32[] gameswon;
        public Int32[] streak;
        public Int32[] maxstreak;
        public Int32[] medals;
    }

    [Serializable]
    public struct RulesProfile
    {
        public string[] Lines;
    }
}
