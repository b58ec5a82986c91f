// Stand-in for XNA Framework 3.1: the media library and player. There is one local media source.
// Its library's albums are the subfolders, by name, of the folder named by the environment
// variable XNA_MUSIC (no albums when it is unset or missing); an album's songs are its .wav files,
// by name, each lasting as long as its wave header says. MediaPlayer.Play prints `song NAME`;
// when the playing song has run its length in real time, ActiveSongChanged is raised from the
// game loop.

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;

namespace Microsoft.Xna.Framework.Media
{
    public enum MediaSourceType
    {
        LocalDevice
    }

    public sealed class MediaSource
    {
        internal MediaSource()
        {
        }

        public MediaSourceType MediaSourceType
        {
            get { return MediaSourceType.LocalDevice; }
        }

        public static IList<MediaSource> GetAvailableMediaSources()
        {
            return new List<MediaSource> { new MediaSource() };
        }
    }

    public sealed class Song
    {
        private readonly string name;
        private readonly TimeSpan duration;

        internal Song(string file)
        {
            name = System.IO.Path.GetFileNameWithoutExtension(file);
            duration = ReadDuration(file);
        }

        public string Name { get { return name; } }

        public TimeSpan Duration { get { return duration; } }

        /// <summary>
        /// The size of the "data" chunk divided by the byte rate of the "fmt " chunk; zero when
        /// the file is not a readable wave file.
        /// </summary>
        private static TimeSpan ReadDuration(string file)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
                {
                    if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF")
                    {
                        return TimeSpan.Zero;
                    }
                    reader.ReadUInt32();
                    if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "WAVE")
                    {
                        return TimeSpan.Zero;
                    }
                    uint byteRate = 0;
                    while (reader.BaseStream.Length - reader.BaseStream.Position >= 8)
                    {
                        string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
                        uint size = reader.ReadUInt32();
                        long next = reader.BaseStream.Position + size + (size % 2);
                        if (chunk == "fmt " && size >= 12)
                        {
                            reader.ReadUInt16();
                            reader.ReadUInt16();
                            reader.ReadUInt32();
                            byteRate = reader.ReadUInt32();
                        }
                        else if (chunk == "data")
                        {
                            return byteRate == 0 ? TimeSpan.Zero : TimeSpan.FromSeconds((double)size / byteRate);
                        }
                        reader.BaseStream.Position = next;
                    }
                }
            }
            catch (IOException)
            {
            }
            return TimeSpan.Zero;
        }
    }

    public sealed class SongCollection : ReadOnlyCollection<Song>
    {
        internal SongCollection(IList<Song> songs) : base(songs)
        {
        }
    }

    public sealed class Album
    {
        private readonly SongCollection songs;

        internal Album(string folder)
        {
            List<Song> list = new List<Song>();
            foreach (string file in Sorted(Directory.GetFiles(folder, "*.wav")))
            {
                list.Add(new Song(file));
            }
            songs = new SongCollection(list);
        }

        public SongCollection Songs { get { return songs; } }

        internal static string[] Sorted(string[] paths)
        {
            Array.Sort(paths, StringComparer.Ordinal);
            return paths;
        }
    }

    public sealed class AlbumCollection : ReadOnlyCollection<Album>
    {
        internal AlbumCollection(IList<Album> albums) : base(albums)
        {
        }
    }

    public class MediaLibrary
    {
        private readonly AlbumCollection albums;

        public MediaLibrary(MediaSource mediaSource)
        {
            List<Album> list = new List<Album>();
            string music = Environment.GetEnvironmentVariable("XNA_MUSIC");
            if (!string.IsNullOrEmpty(music) && Directory.Exists(music))
            {
                foreach (string folder in Album.Sorted(Directory.GetDirectories(music)))
                {
                    list.Add(new Album(folder));
                }
            }
            albums = new AlbumCollection(list);
        }

        public AlbumCollection Albums { get { return albums; } }
    }

    public static class MediaPlayer
    {
        private static Song playing;
        private static DateTime started;
        private static float volume = 1f;

        public static event EventHandler ActiveSongChanged;

        public static float Volume
        {
            get { return volume; }
            set { volume = Math.Max(0f, Math.Min(1f, value)); }
        }

        public static void Play(Song song)
        {
            if (song == null)
            {
                throw new ArgumentNullException("song");
            }
            playing = song;
            started = DateTime.Now;
            InputDriver.Print("song " + song.Name);
        }

        public static void Stop()
        {
            playing = null;
        }

        internal static void Reset()
        {
            playing = null;
            volume = 1f;
            ActiveSongChanged = null;
        }

        /// <summary>
        /// Called by the game loop between frames: a song that has run its length ends.
        /// </summary>
        internal static void CheckSong()
        {
            if (playing != null && DateTime.Now - started >= playing.Duration)
            {
                playing = null;
                if (ActiveSongChanged != null)
                {
                    ActiveSongChanged(null, EventArgs.Empty);
                }
            }
        }
    }
}
