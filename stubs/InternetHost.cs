// Stand-in for the internet host that the connection check pings: on 127.0.0.1 it sends each
// datagram sent to Ping.Port back after the latency (ms) it was started with.
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class InternetHost {
	static UdpClient socket;
	public static void Start (int latency) {
		if (socket != null)
			return;
		socket = new UdpClient (new IPEndPoint (IPAddress.Loopback, UnityEngine.Ping.Port));
		new Thread (() => {
			while (true) {
				IPEndPoint from = null;
				byte[] data = socket.Receive (ref from);
				Thread.Sleep (latency);
				socket.Send (data, data.Length, from);
			}
		}) { IsBackground = true }.Start ();
	}
}
