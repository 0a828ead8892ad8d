// Stand-in for the road-information web service, which cannot be had here. It serves the endpoints
// that ColoradoRoads' RestApiService calls, from one data file (road_data.json), on 127.0.0.1 at a
// port chosen at start. Every answer is computed from the request by a few generic rules:
//  - the path's segments walk the JSON tree from the root: on an object a segment is a property
//    name (exact case), on an array it picks the element whose "Id" equals it;
//  - on an array result, ?ids=a|b|c keeps the elements with those Ids, ?road=X those whose
//    "RoadName" is X (a road no element has answers 404), ?category=X those whose "Categories"
//    holds X;
//  - anything not found answers 404; only GET is served.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace RoadInfoServer
{
    public class RoadServer : IDisposable
    {
        private readonly string dataPath;
        private readonly object gate = new object();
        private JsonNode data;
        private HttpListener listener;
        private Task loop;

        public RoadServer(string dataPath = null)
        {
            this.dataPath = dataPath ?? Path.Combine(AppContext.BaseDirectory, "road_data.json");
        }

        /// <summary>The base address while running (ends with '/'), otherwise null.</summary>
        public Uri BaseAddress { get; private set; }

        public Uri Start()
        {
            if (listener != null) return BaseAddress;
            data = JsonNode.Parse(File.ReadAllText(dataPath));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            BaseAddress = new Uri($"http://127.0.0.1:{port}/");
            var running = listener;
            loop = Task.Run(() => Serve(running));
            return BaseAddress;
        }

        public void Stop()
        {
            var running = listener;
            if (running == null) return;
            listener = null;
            BaseAddress = null;
            running.Stop();
            running.Close();
            try { loop?.Wait(TimeSpan.FromSeconds(5)); } catch (AggregateException) { }
        }

        public void Dispose() => Stop();

        private async Task Serve(HttpListener running)
        {
            while (running.IsListening)
            {
                HttpListenerContext context;
                try { context = await running.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; } // stopped
                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            try
            {
                string body;
                lock (gate) body = context.Request.HttpMethod == "GET" ? Find(context.Request.RawUrl) : null;
                context.Response.StatusCode = body == null ? 404 : 200;
                var bytes = Encoding.UTF8.GetBytes(body ?? "{\"Message\":\"Not found\"}");
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception) { context.Response.Abort(); } // the client went away, or we stopped
        }

        /// <summary>The JSON answer for a raw request URL ("/path?query"), or null for 404.</summary>
        private string Find(string rawUrl)
        {
            var parts = (rawUrl ?? "").Split('?', 2);
            var node = data;
            foreach (var segment in parts[0].Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString))
            {
                node = node switch
                {
                    JsonObject obj => obj.TryGetPropertyValue(segment, out var child) ? child : null,
                    JsonArray array => array.FirstOrDefault(item => IdOf(item) == segment),
                    _ => null,
                };
                if (node == null) return null;
            }
            if (node is not JsonArray list) return node.ToJsonString();

            IEnumerable<JsonNode> items = list;
            foreach (var pair in parts.Length > 1 ? parts[1].Split('&', StringSplitOptions.RemoveEmptyEntries) : new string[0])
            {
                var kv = pair.Split('=', 2);
                var key = Uri.UnescapeDataString(kv[0]);
                var value = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
                if (value == "") continue; // an empty filter keeps everything
                if (key == "ids")
                {
                    var ids = value.Split('|');
                    items = items.Where(item => ids.Contains(IdOf(item)));
                }
                else if (key == "road")
                {
                    items = items.Where(item => Text(item?["RoadName"]) == value).ToList();
                    if (!items.Any()) return null;
                }
                else if (key == "category")
                {
                    items = items.Where(item => item?["Categories"] is JsonArray cats && cats.Any(c => Text(c) == value));
                }
            }
            return "[" + string.Join(",", items.Select(item => item?.ToJsonString() ?? "null")) + "]";
        }

        private static string IdOf(JsonNode item) => item is JsonObject obj ? Text(obj["Id"]) : null;

        /// <summary>A JSON value as plain text: a string without quotes, a number as written.</summary>
        private static string Text(JsonNode value) =>
            value is JsonValue v ? (v.TryGetValue<string>(out var s) ? s : v.ToJsonString()) : null;
    }
}
