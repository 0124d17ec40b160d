// Stand-in for the promotion content servers (functions.example, crosspromote.example, sidebanner.example): the more-apps, push-banner, cross-promote and side-banner JSON, their images, and the remote-config values.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using Newtonsoft.Json;

namespace Servers
{
    /// <summary>
    /// Answers /MoreApps, /MoreAppsV2, /CustomPushNotification, /CrossPromote and /SideAdds (GET or POST)
    /// with the shipped PromoData files, /RemoteConfig with RemoteConfig (PromoData/RemoteConfig.json) as a JSON object, and any *.png
    /// path with a blank 2x2 PNG unless the path is in FailingPaths (then 404).
    /// </summary>
    public class PromoServer : StubServer
    {
        static readonly string[] Routes = { "MoreApps", "MoreAppsV2", "CustomPushNotification", "CrossPromote", "SideAdds" };

        /// <summary>Route path (e.g. "/MoreAppsV2") -> JSON answered; filled from PromoData at start.</summary>
        public Dictionary<string, string> Data { get; } = new Dictionary<string, string>();

        /// <summary>Remote-config values by the keys of InitRemoteConfigBase; read from PromoData at start.</summary>
        public Dictionary<string, string> RemoteConfig { get; }

        /// <summary>Image paths (e.g. "/img/app1.png") answered with 404.</summary>
        public HashSet<string> FailingPaths { get; } = new HashSet<string>();

        public PromoServer()
        {
            foreach (string route in Routes)
                Data["/" + route] = ReadData(route);
            RemoteConfig = JsonConvert.DeserializeObject<Dictionary<string, string>>(ReadData("RemoteConfig"));
        }

        static string ReadData(string name)
        {
            using (var reader = new StreamReader(typeof(PromoServer).Assembly.GetManifestResourceStream("PromoData." + name + ".json")))
                return reader.ReadToEnd();
        }

        protected override Reply Handle(HttpListenerRequest request, string path, string body)
        {
            string json;
            if (Data.TryGetValue(path, out json))
                return Reply.Json(200, json);
            if (path == "/RemoteConfig")
                return Reply.Json(200, JsonConvert.SerializeObject(RemoteConfig));
            if (path.EndsWith(".png") && !FailingPaths.Contains(path))
                return new Reply(200, "image/png", BlankPng(2, 2));
            return Reply.Text(404, "not found");
        }

        /// <summary>A white RGB PNG of the given size.</summary>
        public static byte[] BlankPng(int width, int height)
        {
            var raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0); // filter: none
                for (int x = 0; x < width * 3; x++) raw.WriteByte(255);
            }
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true))
                z.Write(raw.ToArray());
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            Put(ihdr, 0, (uint)width);
            Put(ihdr, 4, (uint)height);
            ihdr[8] = 8; // bit depth
            ihdr[9] = 2; // colour type: RGB
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(MemoryStream png, string type, byte[] data)
        {
            var head = new byte[8];
            Put(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            png.Write(head);
            png.Write(data);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            var tail = new byte[4];
            Put(tail, 0, ~crc);
            png.Write(tail);
        }

        static void Put(byte[] buffer, int at, uint value)
        {
            buffer[at] = (byte)(value >> 24); buffer[at + 1] = (byte)(value >> 16);
            buffer[at + 2] = (byte)(value >> 8); buffer[at + 3] = (byte)value;
        }
    }
}
