// Stand-in for the road-information web service, which cannot be had here. It serves the endpoints
// that ColoradoRoads' view models request through RestApiService, from one data file
// (road_data.json), on 127.0.0.1 at a port chosen at start. Every answer is computed from the
// request by a few generic rules:
//  - the path's segments walk the JSON tree from the root: on an object a segment is a property
//    name (exact case), on an array it picks the element whose "Id" equals it;
//  - on an array result, ?ids=a|b|c keeps the elements with those Ids, ?road=X those whose
//    "RoadName" is X, ?category=X those whose "Categories" holds X;
//  - anything not found answers 404.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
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
        private readonly object _gate = new object();
        private JsonNode _data;
        private HttpListener _listener;
        private Task _loop;

        /// <summary>The base address, ending with '/'.</summary>
        public Uri Start()
        {
            _data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "road_data.json")));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var baseAddress = new Uri($"http://127.0.0.1:{port}/");
            _listener = new HttpListener();
            _listener.Prefixes.Add(baseAddress.ToString());
            _listener.Start();
            var running = _listener;
            _loop = Task.Run(() => Serve(running));
            return baseAddress;
        }

        public void Stop()
        {
            var running = _listener;
            if (running == null)
            {
                return;
            }

            _listener = null;
            running.Close();
            _loop.Wait(TimeSpan.FromSeconds(5));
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
                lock (_gate)
                {
                    body = Find(context.Request.Url.AbsolutePath, context.Request.QueryString);
                }

                context.Response.StatusCode = body == null ? 404 : 200;
                var bytes = Encoding.UTF8.GetBytes(body ?? "{\"Message\":\"Not found\"}");
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception) { context.Response.Abort(); } // the client went away, or we stopped
        }

        /// <summary>The JSON answer for a request's path and query, or null for 404.</summary>
        private string Find(string path, NameValueCollection query)
        {
            var node = _data;
            foreach (var segment in path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString))
            {
                node = node switch
                {
                    JsonObject obj => obj.TryGetPropertyValue(segment, out var child) ? child : null,
                    JsonArray array => array.FirstOrDefault(item => IdOf(item) == segment),
                    _ => null,
                };
                if (node == null)
                {
                    return null;
                }
            }
            if (node is not JsonArray list)
            {
                return node.ToJsonString();
            }

            IEnumerable<JsonNode> items = list;
            if (query["ids"] is string ids)
            {
                items = items.Where(item => ids.Split('|').Contains(IdOf(item)));
            }
            if (query["road"] is string road)
            {
                items = items.Where(item => Text(item?["RoadName"]) == road);
            }
            if (query["category"] is string category)
            {
                items = items.Where(item => item?["Categories"] is JsonArray cats && cats.Any(c => Text(c) == category));
            }
            return "[" + string.Join(",", items.Select(item => item?.ToJsonString() ?? "null")) + "]";
        }

        private static string IdOf(JsonNode item) => item is JsonObject obj ? Text(obj["Id"]) : null;

        /// <summary>A JSON value as plain text: a string without quotes, a number as written.</summary>
        private static string Text(JsonNode value) =>
            value is JsonValue v ? (v.TryGetValue<string>(out var s) ? s : v.ToJsonString()) : null;
    }
}
