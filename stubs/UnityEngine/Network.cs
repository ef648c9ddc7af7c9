// A plain stand-in for the Unity engine's network, which can't be had here: two running copies of the
// game talk over TCP on this machine's loopback, one line a remote call. The NAT service behind useNat
// is not rebuilt: the flag is ignored.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace UnityEngine {

public enum NetworkPeerType { Disconnected, Server, Client }

public enum RPCMode { All }

public struct NetworkPlayer {
	public string ipAddress;
}

public static class Network {
	public static NetworkPeerType peerType;
	public static bool isServer => peerType == NetworkPeerType.Server;
	public static NetworkPlayer player;
	static TcpListener listener;
	static int room;
	/// <summary>The connected peers, each with the part of a line that has come so far.</summary>
	internal static readonly Dictionary<TcpClient, string> peers = new Dictionary<TcpClient, string>();

	public static void InitializeServer(int connections, int listenPort, bool useNat) {
		var server = new TcpListener(IPAddress.Loopback, listenPort);
		server.Start();
		listener = server;
		room = connections;
		player.ipAddress = IPAddress.Loopback.ToString();
		peerType = NetworkPeerType.Server;
		Tell("OnServerInitialized");
	}

	public static void Connect(string ip, int remotePort) {
		var client = new TcpClient();
		try { client.Connect(ip, remotePort); }
		catch (Exception e) {
			Console.Error.WriteLine("Failed to connect to " + ip + ": " + e.Message);
			return;
		}
		peers[client] = "";
		peerType = NetworkPeerType.Client;
		Tell("OnConnectedToServer");
	}

	public static void Disconnect(int timeout) {
		foreach (var c in peers.Keys) c.Close();
		peers.Clear();
		listener?.Stop();
		listener = null;
		peerType = NetworkPeerType.Disconnected;
	}

	/// <summary>On the frame loop: takes a waiting connection and runs the calls that have come.</summary>
	internal static void Poll() {
		while (listener != null && listener.Pending() && peers.Count < room) peers[listener.AcceptTcpClient()] = "";
		foreach (var c in peers.Keys.ToArray()) {
			var bytes = new byte[c.Available];
			c.GetStream().ReadExactly(bytes);
			var lines = (peers[c] + Encoding.UTF8.GetString(bytes)).Split('\n');
			peers[c] = lines[lines.Length - 1];
			foreach (var line in lines.Take(lines.Length - 1)) {
				int space = line.LastIndexOf(' ');
				GameObject.Find(line.Substring(0, space))?.SendMessage(line.Substring(space + 1));
			}
		}
	}

	static void Tell(string message) {
		foreach (var b in Application.Scripts()) b.Call(message);
	}
}

public class NetworkView : Behaviour {
	/// <summary>Runs the method on this object here and on the object of the same name on every peer.</summary>
	public void RPC(string name, RPCMode mode) {
		gameObject.SendMessage(name);
		var line = Encoding.UTF8.GetBytes(gameObject.name + " " + name + "\n");
		foreach (var c in Network.peers.Keys) c.GetStream().Write(line, 0, line.Length);
	}
}
}
