// Stand-in for the game maker's time service (the page at PostBrutalCloudSync.serverPhpTimeFilepath): a small HTTP
// server on 127.0.0.1 (a free port) that answers every GET with the current Unix time in seconds as plain text.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer
{
	static string url;

	// Starts the server once and returns its address.
	public static string Url()
	{
		if (url != null) return url;
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/GetTime.php";
		new Thread(() => { while (true) try { Answer(listener.AcceptTcpClient()); } catch (System.IO.IOException) { } }) { IsBackground = true }.Start();
		return url;
	}

	static void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream s = client.GetStream())
		{
			var buffer = new byte[4096];
			var request = new StringBuilder();
			while (!request.ToString().Contains("\r\n\r\n"))
			{
				int n = s.Read(buffer, 0, buffer.Length);
				if (n <= 0) return;
				request.Append(Encoding.ASCII.GetString(buffer, 0, n));
			}
			string body = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
			byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
			s.Write(reply, 0, reply.Length);
		}
	}
}
