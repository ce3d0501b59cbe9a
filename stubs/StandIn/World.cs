// Part of the stand-in (see StandInServer.cs): the lives and users of the world file, and the
// comments posted to the lives while the stand-in runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace StandIn
{
    sealed class User
    {
        public string Id;
        public string Password;
        public bool IsBroadcaster;
    }

    sealed class Comment
    {
        public int Number;
        /// <summary>
        /// The logged-in poster's user ID, else the name posted (may be empty).
        /// </summary>
        public string Name;
        /// <summary>
        /// The ID shown for a poster who gave no name and is not logged in; empty otherwise.
        /// </summary>
        public string PosterId;
        public bool IsBroadcaster;
        public string Text;
        public DateTime Posted;
        public string Address;
        /// <summary>
        /// Who posted, for refusing a banned poster: "user:ID" when logged in, else "address:ADDRESS".
        /// </summary>
        public string Poster;
    }

    sealed class Live
    {
        public string StreamId;
        public string Author;
        public string Title;
        public string[] Tags;
        public DateTime Released;
        public DateTime Started;
        public int Viewers;
        public int Visitors;
        public bool IsEnded;
        public List<Comment> Comments = new List<Comment>();
        public SortedSet<int> Banned = new SortedSet<int>();
        /// <summary>
        /// Counts the ban changes, so a held comment request can tell that its ban list is old.
        /// </summary>
        public int BanVersion;
    }

    sealed class World
    {
        public List<Live> Lives = new List<Live>();
        public List<User> Users = new List<User>();

        /// <summary>
        /// Reads a world file; a line it cannot read throws FormatException naming the line.
        /// </summary>
        public static World Read(string path)
        {
            var world = new World();
            var lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var f = line.Split('|').Select(s => s.Trim()).ToArray();
                if (f[0] == "user" && f.Length == 4)
                {
                    world.Users.Add(new User { Id = f[1], Password = f[2], IsBroadcaster = f[3] == "broadcaster" });
                }
                else if (f[0] == "live" && f.Length == 10 && Regex.IsMatch(f[1], "^[a-z0-9]{13}$") && (f[9] == "open" || f[9] == "ended"))
                {
                    world.Lives.Add(new Live
                    {
                        StreamId = f[1],
                        Author = f[2],
                        Title = f[3],
                        Tags = f[4].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray(),
                        Released = DateTime.ParseExact(f[5], "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
                        Started = DateTime.ParseExact(f[6], "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
                        Viewers = int.Parse(f[7], CultureInfo.InvariantCulture),
                        Visitors = int.Parse(f[8], CultureInfo.InvariantCulture),
                        IsEnded = f[9] == "ended"
                    });
                }
                else
                {
                    throw new FormatException(path + " line " + (i + 1) + ": " + lines[i]);
                }
            }
            return world;
        }

        public Live FindLive(string streamId)
        {
            return Lives.FirstOrDefault(l => l.StreamId == streamId);
        }

        public User FindUser(string id)
        {
            return Users.FirstOrDefault(u => u.Id == id);
        }
    }
}
