// Stand-in for the socket.io Unity asset (SocketIOComponent, SocketIOEvent, JSONObject). There is
// no transport: after Start it raises "open" and "connect"; what the game server sends is queued
// with Receive and handed to the handlers in Update, on the main thread; every Emit is written
// out as "emit <event> <json>" for the server side to read.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace SocketIO
{
    public class SocketIOEvent
    {
        public string name { get; set; }
        public JSONObject data { get; set; }

        public SocketIOEvent(string name, JSONObject data = null)
        {
            this.name = name;
            this.data = data;
        }
    }

    public class SocketIOComponent : MonoBehaviour
    {
        readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
        readonly Queue<SocketIOEvent> received = new Queue<SocketIOEvent>();
        static SocketIOComponent s_Current;

        /// <summary>The socket the server side talks to: the last one started.</summary>
        public static SocketIOComponent Current => s_Current;

        public void Start()
        {
            s_Current = this;
            received.Enqueue(new SocketIOEvent("open"));
            received.Enqueue(new SocketIOEvent("connect"));
        }

        public void Update()
        {
            while (received.Count > 0)
            {
                SocketIOEvent ev = received.Dequeue();
                if (!handlers.TryGetValue(ev.name, out List<Action<SocketIOEvent>> list)) continue;
                foreach (Action<SocketIOEvent> handler in list.ToArray())
                {
                    try
                    {
                        handler(ev);
                    }
                    catch (Exception e)
                    {
                        Engine.Report(e);
                    }
                }
            }
        }

        /// <summary>The game server sends an event to this client.</summary>
        public void Receive(string ev, string json)
        {
            received.Enqueue(new SocketIOEvent(ev, json == null ? null : new JSONObject(json)));
        }

        public void On(string ev, Action<SocketIOEvent> callback)
        {
            if (!handlers.TryGetValue(ev, out List<Action<SocketIOEvent>> list))
                handlers[ev] = list = new List<Action<SocketIOEvent>>();
            list.Add(callback);
        }

        public void Off(string ev, Action<SocketIOEvent> callback)
        {
            if (handlers.TryGetValue(ev, out List<Action<SocketIOEvent>> list))
                list.Remove(callback);
        }

        public void Emit(string ev) => Write(ev, null);

        public void Emit(string ev, JSONObject data) => Write(ev, data?.Print());

        public void Emit(string ev, string data) => Write(ev, data);

        void Write(string ev, string json)
        {
            Engine.Out.WriteLine(json == null ? "emit " + ev : "emit " + ev + " " + json);
        }
    }
}

/// <summary>A JSON value as text; Print gives it back compact.</summary>
public class JSONObject
{
    readonly string json;

    public JSONObject(string str)
    {
        using JsonDocument doc = JsonDocument.Parse(str);
        json = JsonSerializer.Serialize(doc.RootElement, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
    }

    public string Print(bool pretty = false) => json;

    public override string ToString() => json;
}
