// Stand-in for the engine's old networking, plain and in one process: this peer is the server or a client, RPCs to others are logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute { }

	public enum RPCMode { Server, Others, All }

	public enum NetworkConnectionError { NoError = 0 }

	public struct NetworkPlayer
	{
		internal readonly int index;

		internal NetworkPlayer(int index) { this.index = index; }

		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object other) { return other is NetworkPlayer && ((NetworkPlayer)other).index == index; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(CultureInfo.InvariantCulture); }
	}

	public struct NetworkViewID
	{
		internal readonly int id;

		internal NetworkViewID(int id) { this.id = id; }

		public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
		public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
		public override bool Equals(object other) { return other is NetworkViewID && ((NetworkViewID)other).id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return id.ToString(CultureInfo.InvariantCulture); }
	}

	public class HostData
	{
		public string gameType;
		public string gameName;
		public string comment;
		public string[] ip;
		public int port;
	}

	public static class Network
	{
		internal static int nextViewID = 1;
		static int listenPort;

		public static NetworkPlayer player { get; private set; }
		public static bool isServer { get; private set; }
		public static bool isClient { get; private set; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			Network.listenPort = listenPort;
			isServer = true;
			player = new NetworkPlayer(0);
			Debug.Log("Server initialized on port " + listenPort);
			Engine.Broadcast("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(HostData host)
		{
			isClient = true;
			player = new NetworkPlayer(1);
			Debug.Log("Connected to " + host.gameName);
			Engine.Broadcast("OnConnectedToServer");
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			if (!isServer && !isClient)
				return;
			isServer = isClient = false;
			player = new NetworkPlayer(0);
			MasterServer.hosts.Clear();
			Engine.Broadcast("OnDisconnectedFromServer");
		}

		/// <summary>
		/// This is always false here, whatever addresses the machine has; Unity checks the
		/// machine's network interfaces.
		/// </summary>
		public static bool HavePublicAddress() { return false; }

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			// The group is ignored and nothing reaches other peers: this is a plain local clone,
			// where Unity also buffers the instantiation and sends it to every connection.
			return Object.Instantiate(prefab, position, rotation);
		}

		/// <summary>
		/// Both bodies are empty here, so nothing is removed or destroyed; Unity drops the player's
		/// buffered RPCs and destroys the objects that player created through Network.Instantiate.
		/// </summary>
		public static void RemoveRPCs(NetworkPlayer playerToRemove) { }
		public static void DestroyPlayerObjects(NetworkPlayer playerToDestroy) { }

		/// <summary>Delivers an RPC from another peer: the named [RPC] method runs on the object's scripts with the arguments converted from text.</summary>
		public static bool Receive(GameObject target, string method, string[] args)
		{
			foreach (Component c in target.components.ToArray())
				foreach (MethodInfo m in Engine.Methods(c.GetType(), method))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (!m.IsDefined(typeof(RPC), false) || ps.Length != args.Length)
						continue;
					Engine.Invoke(m, c, ps.Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
					return true;
				}
			return false;
		}

		static object Convert(string text, Type type)
		{
			if (type == typeof(NetworkPlayer))
				return new NetworkPlayer(int.Parse(text, CultureInfo.InvariantCulture));
			if (type == typeof(NetworkViewID))
				return new NetworkViewID(int.Parse(text, CultureInfo.InvariantCulture));
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		internal static void Clear()
		{
			isServer = isClient = false;
			player = new NetworkPlayer(0);
			nextViewID = 1;
			MasterServer.hosts.Clear();
			MasterServer.polled.Clear();
		}

		internal static int ListenPort { get { return listenPort; } }
	}

	public class NetworkView : Behaviour
	{
		[NonSerialized] NetworkViewID id = new NetworkViewID(Network.nextViewID++);

		public NetworkViewID viewID { get { return id; } }

		/// <summary>Every view in this one process belongs to this peer.</summary>
		public bool isMine { get { return true; } }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.Others || (mode == RPCMode.Server && !Network.isServer))
			{
				Debug.Log("RPC " + name + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ") sent to " + mode);
				return;
			}
			bool found = false;
			foreach (Component c in gameObject.components.ToArray())
			{
				MethodInfo m = Engine.Match(c.GetType(), name, args);
				if (m != null && m.IsDefined(typeof(RPC), false))
				{
					Engine.Invoke(m, c, args);
					found = true;
				}
			}
			if (!found)
				Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to " + gameObject.name);
		}
	}

	public static class MasterServer
	{
		internal static readonly List<HostData> hosts = new List<HostData>();
		internal static readonly List<HostData> polled = new List<HostData>();

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			hosts.Add(new HostData { gameType = gameTypeName, gameName = gameName, comment = comment, ip = new[] { "127.0.0.1" }, port = Network.ListenPort });
			Debug.Log("Registered host " + gameName + " as " + gameTypeName);
		}

		public static void RequestHostList(string gameTypeName)
		{
			polled.Clear();
			polled.AddRange(hosts.Where(h => h.gameType == gameTypeName));
		}

		public static HostData[] PollHostList() { return polled.ToArray(); }
		public static void ClearHostList() { polled.Clear(); }
	}
}
