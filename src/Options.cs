/*
 * Keeps the game's settings in memory and mirrors them to an XML file in the "WSOptions" storage
 * container. Each constructor loads at once: Load reads the file, or writes and returns defaults
 * when none exists, and LoadOptions copies that struct into the private fields. Every public
 * setter then changes one field and calls OptionsChange, which packs all fields back into a
 * SaveOptions and rewrites the whole file. The storage device must be usable before construction,
 * since loading opens a container on it immediately.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Serialization;

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace WinSolitaire
{
    //structured data to save
    [Serializable]
    public struct SaveOptions
    {
        /// <summary>
        /// XmlSerializer writes these public fields as elements named after them, so renaming one
        /// means a file saved under the old name loads that field with its default.
        /// </summary>
        public bool usewidescreen;
        public bool usedragndrop;

        public bool autologin;
        public string autologinname;
        public bool disableautoatend;
        public bool autonewgame;
        public bool usesoundfx;
        public float soundfxvolume;
        public string lastgameplayed;
        public string cardback;
        public float gamepadspeed;
        public bool dndvision;
        public float musicvolume;
        public bool usemusic;
        public string background;
        public bool freecursor;
    }

    //game options data that can be read/written to disk easily
    public class Options
    {
        //game options
        //stuff that should be default
        bool usewidescreen;
        /// <summary>
        /// Both constructors run LoadOptions, which overwrites these initial values, so with no
        /// file the values that take effect are the ones in UseDefaults, which differ here for
        /// usewidescreen and freecursor.
        /// </summary>
        bool usedragndrop = true;

        //stuff changed from the option screen
        bool autologin;
        string autologinname = "none";
        bool disableautoatend;
        bool usesoundfx = true;
        float soundfxvolume = 0.5f;
        bool autonewgame;
        string lastgameplayed = "Klondike";
        string cardback = "Renveto";
        float gamepadspeed = 15f;
        bool dndvision = true;
        bool usemusic = true;
        float musicvolume = 0.3f;
        string background = "Green Canvas";
        /// <summary>
        /// Empty for the shared options; a profile name is prefixed to the file name, so profile
        /// "P1" reads and writes "P1GameOptions.xml".
        /// </summary>
        string profile = "";
        bool freecursor;
        /// <summary>
        /// Not part of the saved data; every Load and Save opens its container on this device.
        /// </summary>
        StorageDevice device;
        /// <summary>
        /// Set true only by Load when no options file exists; LoadOptions never resets it, so only
        /// the FirstTime setter turns it off.
        /// </summary>
        bool firsttime;

        public bool FirstTime
        {
            get { return firsttime; }
            set { firsttime = value; }
        }

        //constructor
        public Options(StorageDevice StorageDev)
        {
            // Must be assigned before LoadOptions, which opens the container on it.
            device = StorageDev;
            LoadOptions();
        }

        // this is to be used for profile specific options
        public Options(StorageDevice StorageDev, string ProfileName)
        {
            profile = ProfileName;
            device = StorageDev;
            // The profile name starts the file name, so each profile keeps its own options.
            LoadOptions();
        }

        private void LoadOptions()
        {
            // Copies each saved value over the field defaults; profile, device and firsttime are
            // not in the struct and keep their current values.
            SaveOptions options = Load();
            usewidescreen = options.usewidescreen;
            usedragndrop = options.usedragndrop;
            autologin = options.autologin;
            autologinname = options.autologinname;
            disableautoatend = options.disableautoatend;
            soundfxvolume = options.soundfxvolume;
            usesoundfx = options.usesoundfx;
            autonewgame = options.autonewgame;
            lastgameplayed = options.lastgameplayed;
            cardback = options.cardback;
            gamepadspeed = options.gamepadspeed;
            // XmlSerializer leaves a missing element at its default of 0, so a stored or missing
            // speed of 0 is replaced by 15.
            if (gamepadspeed == 0)
                gamepadspeed = 15;
            dndvision = options.dndvision;
            usemusic = options.usemusic;
            musicvolume = options.musicvolume;
            background = options.background;
            freecursor = options.freecursor;
        }


        //get/put data to storage
        private SaveOptions Load()
        {
            SaveOptions save = new SaveOptions();
            string filename = profile + "GameOptions.xml";
            StorageContainer container = device.OpenContainer("WSOptions");
            string filenamepath = System.IO.Path.Combine(container.Path, filename);

            // With no file, UseDefaults writes the defaults to disk and firsttime marks the first
            // run; this container is disposed first because UseDefaults then calls Save, which
            // opens the container again.
            if (!File.Exists(filenamepath))
            {
                container.Dispose();
                save = UseDefaults();
                firsttime = true;
                return save;
            }

            // The existence check above means OpenOrCreate opens the existing file here;
            // Deserialize throws if its content is not SaveOptions XML.
            FileStream fileStream = File.Open(filenamepath, FileMode.OpenOrCreate, FileAccess.Read);
            XmlSerializer serializer = new XmlSerializer(typeof(SaveOptions));
            save = (SaveOptions)serializer.Deserialize(fileStream);
            fileStream.Close();
            container.Dispose();

            return save;
        }

        private SaveOptions UseDefaults()
        {
            SaveOptions options = new SaveOptions();

            // These are the values a new player gets; they are saved right away, so a later
            // Options built on the same device and profile finds the file and leaves firsttime
            // false.
            options.usewidescreen = true;
            options.usedragndrop = true;
            options.autologin = false;
            options.autologinname = "none";
            options.disableautoatend = false;
            options.soundfxvolume = 0.5f;
            options.usesoundfx = true;
            options.autonewgame = false;
            options.lastgameplayed = "Klondike";
            options.cardback = "Renveto";
            options.gamepadspeed = 15f;
            options.dndvision = true;
            options.usemusic = true;
            options.musicvolume = 0.3f;
            options.background = "Green Canvas";
            options.freecursor = true;

            Save(options);
            return options;
        }

        public void OptionsChange()
        {
            // Rebuilds the full struct from the fields, so every change writes all settings, not
            // only the one just set.
            SaveOptions options = new SaveOptions();
            options.usewidescreen = usewidescreen;
            options.usedragndrop = usedragndrop;
            options.autologin = autologin;
            options.autologinname = autologinname;
            options.disableautoatend = disableautoatend;
            options.usesoundfx = usesoundfx;
            options.soundfxvolume = soundfxvolume;
            options.autonewgame = autonewgame;
            options.lastgameplayed = lastgameplayed;
            options.cardback = cardback;
            options.gamepadspeed = gamepadspeed;
            options.dndvision = dndvision;
            options.usemusic = usemusic;
            options.musicvolume = musicvolume;
            options.background = background;
            options.freecursor = freecursor;

            Save(options);
        }

        private void Save(SaveOptions options)
        {
            string filename = profile + "GameOptions.xml";
            StorageContainer container = device.OpenContainer("WSOptions");
            string filenamepath = System.IO.Path.Combine(container.Path, filename);

            // Write the data to the file
            FileStream fileStream = File.Open(filenamepath, FileMode.Create);
            // Because FileMode.Create truncates an existing file, the XML written here replaces
            // the old content entirely.
            XmlSerializer serializer = new XmlSerializer(typeof(SaveOptions));
            serializer.Serialize(fileStream, options);
            fileStream.Close();
            container.Dispose();
        }

        //public access to game options
        public bool UseWidescreen
        {
            get { return usewidescreen; }
            set 
            {  
                usewidescreen = value;
                // Each setter in this class saves at once through OptionsChange, so setting
                // several options in a row writes the file once per property, even when a value is
                // unchanged.
                OptionsChange();
            }
        }

        public bool UseSoundFX
        {
            get { return usesoundfx; }
            set
            {
                usesoundfx = value;
                OptionsChange();
            }
        }

        public float FXVolume
        {
            get { return soundfxvolume; }
            set
            {
                // No range check is made; the volume is stored and saved exactly as given.
                soundfxvolume = value;
                OptionsChange();
            }
        }

        public bool UseMusic
        {
            get { return usemusic; }
            set
            {
                usemusic = value;
                OptionsChange();
            }
        }

        public float MusicVolume
        {
            get { return musicvolume; }
            set
            {
                musicvolume = value;
                OptionsChange();
            }
        }

        public bool UseFreeCursor
        {
            get { return freecursor; }
            set
            {
                freecursor = value;
                OptionsChange();
            }
        }

        public bool UseDragNDrop
        {
            get { return usedragndrop; }
            set
            {
                usedragndrop = value;
                OptionsChange();
            }
        }

        public bool UseAutoLogin
        {
            get { return autologin; }
            set 
            {
                autologin = value;
                OptionsChange();
            }
        }

        public bool DisableAutoAtEnd
        {
            get { return disableautoatend; }
            set 
            { 
                disableautoatend = value;
                OptionsChange();
            }
        }

        public bool AutoNewGame
        {
            get { return autonewgame; }
            set 
            {
                autonewgame = value;
                OptionsChange();
            }
        }

        public bool DndVision
        {
            get { return dndvision; }
            set
            {
                dndvision = value;
                OptionsChange();
            }
        }

        public string AutoLoginName
        {
            get { return autologinname; }
            set
            {
                autologinname = value;
                OptionsChange();
            }
        }

        public string CardBack
        {
            get { return cardback; }
            set
            {
                cardback = value;
                OptionsChange();
            }
        }

        public float GamePadSpeed
        {
            get { return gamepadspeed; }
            set
            {
                // A value of 0 is saved as 0, but the next load turns it into 15.
                gamepadspeed = value;
                OptionsChange();
            }
        }

        public string LastGamePlayed
        {
            get { return lastgameplayed; }
            set
            {
                lastgameplayed = value;
                OptionsChange();
            }
        }

        public string Background
        {
            get { return background; }
            set
            {
                background = value;
                OptionsChange();
            }
        }

        public StorageDevice UpdateDevice
        {
            // Only changes the device used by later Load and Save calls; the current settings are
            // not reloaded, so the next setter writes them to the new device's container.
            set { device = value; }
        }

    }
}
