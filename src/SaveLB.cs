/*
 * Serializable score table stored as five arrays, one per column, with no logic of its own.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace WinSolitaire
{
    [Serializable]
    public struct SaveLB
    {
        public string[] Name;
        public Int32[] HiScore;
        public Int32[] Time;
        public string[] HMSTime;
        public DateTime[] Date;
    }
}
