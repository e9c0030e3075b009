// Replacement for BestHTTP.SocketIO: hands on to the NuGet package SocketIOClient; this file holds
// SocketManager (one connection, opened at construction), the event-type enum, the callback delegate and Packet.
using System;
using System.Threading;
using System.Threading.Tasks;
using SocketIOClient;

namespace BestHTTP.SocketIO
{
    public enum SocketIOEventTypes { Connect, Disconnect, Error }

    /// <summary>What a callback gets besides its arguments; the scripts read nothing from it.</summary>
    public sealed class Packet { }

    /// <summary>
    /// A socket.io connection to the URI's host and port; the URI's path is the socket.io path
    /// ("/socket.io/" when the URI has none). Connecting starts here; <see cref="Socket"/> is the root namespace.
    /// </summary>
    public sealed class SocketManager
    {
        readonly SocketIOClient.SocketIO io;
        readonly CancellationTokenSource cts = new CancellationTokenSource();
        public Socket Socket { get; }

        public SocketManager(Uri uri)
        {
            string path = uri.AbsolutePath.TrimEnd('/');
            io = new SocketIOClient.SocketIO(new Uri(uri.GetLeftPart(UriPartial.Authority)),
                new SocketIOOptions { Path = path.Length == 0 ? "/socket.io" : path });
            Socket = new Socket(io);
            Task.Run(async () =>
            {
                try { await io.ConnectAsync(cts.Token); }
                catch (Exception e) { if (!cts.IsCancellationRequested) Socket.Post("error", e.Message); }
            });
        }

        /// <summary>Disconnects (the Disconnect callbacks run on a later frame) and stops any reconnecting.</summary>
        public void Close()
        {
            if (cts.IsCancellationRequested) return;
            cts.Cancel();
            if (Socket.SetClosed(true)) Socket.Post("disconnect", "io client disconnect");
            Task.Run(async () =>
            {
                try { await io.DisconnectAsync(); } catch (Exception) { }
                io.Dispose();
            });
        }
    }
}

namespace BestHTTP.SocketIO.Events
{
    public delegate void SocketIOCallback(BestHTTP.SocketIO.Socket socket, BestHTTP.SocketIO.Packet packet, params object[] args);
}
