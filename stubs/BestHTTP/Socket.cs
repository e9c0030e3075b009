// Replacement for BestHTTP.SocketIO: hands on to the NuGet package SocketIOClient; this file holds Socket
// (On / Emit on the root namespace) and the conversion of received JSON to BestHTTP's plain objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using BestHTTP.SocketIO.Events;

namespace BestHTTP.SocketIO
{
    /// <summary>
    /// Callbacks never run on a socket thread: each received event is converted there, then handed to
    /// UnityEngine.EngineHost.Post, so the frame loop runs it. Emits wait (in order) until the connection is open.
    /// </summary>
    public sealed class Socket
    {
        static readonly string[] TypeNames = { "connect", "disconnect", "error" };
        readonly Dictionary<string, List<SocketIOCallback>> handlers = new Dictionary<string, List<SocketIOCallback>>();
        readonly SocketIOClient.SocketIO io;
        readonly object gate = new object();
        TaskCompletionSource<bool> opened = NewGate(); // completes while the connection is open
        Task sending = Task.CompletedTask;             // the emits, chained so that they go out in order
        bool open, closed;

        internal Socket(SocketIOClient.SocketIO io)
        {
            this.io = io;
            io.OnConnected += (s, e) =>
            {
                lock (gate) { if (closed) return; open = true; opened.TrySetResult(true); }
                Post("connect");
            };
            io.OnDisconnected += (s, reason) => { if (SetClosed(false)) Post("disconnect", reason); };
            io.OnError += (s, message) => { if (!IsClosed) Post("error", message); };
            io.OnAny((name, ctx) =>
            {
                if (!IsClosed) Post(name, ToArgs(ctx.RawText));
                return Task.CompletedTask;
            });
        }

        public void On(string eventName, SocketIOCallback callback)
        {
            lock (handlers)
            {
                if (!handlers.TryGetValue(eventName, out var list)) handlers[eventName] = list = new List<SocketIOCallback>();
                list.Add(callback);
            }
        }

        public void On(SocketIOEventTypes type, SocketIOCallback callback) => On(TypeNames[(int)type], callback);

        /// <summary>Sends the event with args as JSON; before the connection is open it is queued.</summary>
        public Socket Emit(string eventName, params object[] args)
        {
            object[] data = args ?? Array.Empty<object>();
            lock (gate)
                sending = sending.ContinueWith(async _ =>
                {
                    Task ready;
                    lock (gate) ready = opened.Task;
                    await ready;
                    await io.EmitAsync(eventName, data);
                }, TaskScheduler.Default).Unwrap();
            return this;
        }

        static TaskCompletionSource<bool> NewGate() => new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        bool IsClosed { get { lock (gate) return closed; } }

        // Marks the connection not open (for good if final); true if it was open.
        internal bool SetClosed(bool final)
        {
            lock (gate)
            {
                bool was = open;
                open = false;
                closed |= final;
                if (was) opened = NewGate();
                if (final) opened.TrySetCanceled();
                return was;
            }
        }

        internal void Post(string name, params object[] args)
        {
            var packet = new Packet();
            UnityEngine.EngineHost.Post(() =>
            {
                if (name != "disconnect" && IsClosed) return; // Close() drops what had not run yet
                SocketIOCallback[] list;
                lock (handlers)
                {
                    if (!handlers.TryGetValue(name, out var l)) return;
                    list = l.ToArray();
                }
                foreach (var cb in list)
                {
                    try { cb(this, packet, args); }
                    catch (Exception e) { UnityEngine.Debug.Log("SocketIO callback for '" + name + "' threw: " + e); }
                }
            });
        }

        // RawText is the socket.io event array: ["name", arg0, arg1, ...].
        static object[] ToArgs(string rawText)
        {
            using var doc = JsonDocument.Parse(rawText);
            return doc.RootElement.EnumerateArray().Skip(1).Select(ToObject).ToArray();
        }

        /// <summary>object → Dictionary (keys in text order), array → List, number → double, string, bool, null.</summary>
        static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var d = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) d[p.Name] = ToObject(p.Value);
                    return d;
                case JsonValueKind.Array:
                    var l = new List<object>();
                    foreach (var x in e.EnumerateArray()) l.Add(ToObject(x));
                    return l;
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
