// Stand-in for the PlayerIOClient library and its server: the members the program calls, answering
// on thread-pool threads from PlayerIO.xml beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace PlayerIOClient
{
    public delegate void Callback<T>(T value);

    public delegate void DisconnectEventHandler(object sender, string message);

    public class PlayerIOError : Exception
    {
        internal PlayerIOError(string message) : base(message)
        {
        }
    }

    public static class PlayerIO
    {
        public static QuickConnect QuickConnect
        {
            get { return new QuickConnect(); }
        }

        internal static IEnumerable<XElement> Data(string kind)
        {
            // In this stub PlayerIO.xml is read again on every call, where PlayerIOClient queries
            // the Player.IO servers.
            return XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlayerIO.xml")).Elements(kind);
        }

        /// <summary>
        /// Every attribute but the named ones, as a property map.
        /// </summary>
        internal static Dictionary<string, string> Properties(XElement element, string first, string second)
        {
            return element.Attributes().Where(a => a.Name != first && a.Name != second).ToDictionary(a => a.Name.LocalName, a => a.Value);
        }

        internal static void Answer<T>(Func<T> work, Callback<T> successCallback, Callback<PlayerIOError> errorCallback)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                T result;
                try
                {
                    result = work();
                }
                catch (PlayerIOError error)
                {
                    errorCallback(error);
                    return;
                }
                successCallback(result);
            });
        }
    }

    public class QuickConnect
    {
        internal QuickConnect()
        {
        }

        /// <summary>
        /// In this stub gameId and playerInsightSegments are ignored, and the login is only checked
        /// against the user elements of PlayerIO.xml, unlike PlayerIOClient, which authenticates
        /// with the Player.IO servers.
        /// </summary>
        public void SimpleConnect(string gameId, string usernameOrEmail, string password, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
        {
            PlayerIO.Answer(delegate
            {
                if (!PlayerIO.Data("user").Any(u => (string)u.Attribute("email") == usernameOrEmail && (string)u.Attribute("password") == password))
                {
                    throw new PlayerIOError("Unknown email or wrong password");
                }
                return new Client();
            }, successCallback, errorCallback);
        }
    }

    public class Client
    {
        internal Client()
        {
        }

        public Multiplayer Multiplayer
        {
            get { return new Multiplayer(); }
        }

        public BigDB BigDB
        {
            get { return new BigDB(); }
        }
    }

    public class Multiplayer
    {
        internal Multiplayer()
        {
        }

        /// <summary>
        /// Keeps the rooms of that type that match every criterion, skips resultOffset and takes resultLimit.
        /// </summary>
        public void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            PlayerIO.Answer(delegate
            {
                return PlayerIO.Data("room")
                    .Where(r => (string)r.Attribute("type") == roomType)
                    .Select(r => new RoomInfo((string)r.Attribute("id"), PlayerIO.Properties(r, "type", "id")))
                    .Where(r => searchCriteria == null || searchCriteria.All(c => r.RoomData.TryGetValue(c.Key, out string value) && value == c.Value))
                    .Skip(resultOffset)
                    .Take(resultLimit)
                    .ToArray();
            }, successCallback, errorCallback);
        }

        public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // This stub ignores the room type, visibility, room data and join data and always
            // succeeds, unlike PlayerIOClient, which creates or joins the room on a server.
            PlayerIO.Answer(() => new Connection(roomId), successCallback, errorCallback);
        }
    }

    public class RoomInfo
    {
        internal RoomInfo(string id, Dictionary<string, string> roomData)
        {
            Id = id;
            RoomData = roomData;
        }

        public string Id { get; private set; }

        public Dictionary<string, string> RoomData { get; private set; }
    }

    public class BigDB
    {
        internal BigDB()
        {
        }

        /// <summary>
        /// Gives null for a key the table doesn't hold.
        /// </summary>
        public void Load(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            PlayerIO.Answer(delegate
            {
                XElement found = PlayerIO.Data("object").FirstOrDefault(o => (string)o.Attribute("table") == table && (string)o.Attribute("key") == key);
                return found == null ? null : new DatabaseObject(PlayerIO.Properties(found, "table", "key"));
            }, successCallback, errorCallback);
        }
    }

    public class DatabaseObject
    {
        private Dictionary<string, string> properties;

        internal DatabaseObject(Dictionary<string, string> properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// Null for a property the object doesn't hold, a null name included.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                return propertyName != null && properties.TryGetValue(propertyName, out string value) ? value : null;
            }
        }
    }

    public class Connection
    {
        private string roomId;
        private bool connected = true;

        internal Connection(string roomId)
        {
            this.roomId = roomId;
        }

        public event DisconnectEventHandler OnDisconnect;

        /// <summary>
        /// Raises OnDisconnect once; a second call does nothing.
        /// </summary>
        public void Disconnect()
        {
            if (connected)
            {
                connected = false;
                if (OnDisconnect != null)
                {
                    OnDisconnect(this, "Disconnected from " + roomId + " by the client");
                }
            }
        }
    }
}
