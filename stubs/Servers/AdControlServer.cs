// Stand-in for the ad-control server CytarenSdk asks at start (GET /game/getAdEnable/{id}/{version} and /game/getInfo/{id}).
using System.Net;

namespace Servers
{
    /// <summary>Answers plain text, as CytarenSdk.GetServiceAdStatus parses it, from its settings.</summary>
    public class AdControlServer : StubServer
    {
        /// <summary>The ad status answered as an integer: 1 ads on, 99 ads off, 4 test ads only.</summary>
        public int Status { get; set; } = 1;

        /// <summary>The server's game version (first field of getInfo); null is sent as "null", which the game skips.</summary>
        public string GameVersion { get; set; }

        /// <summary>The test-ads switch (second field of getInfo).</summary>
        public bool IsAdTest { get; set; }

        protected override Reply Handle(HttpListenerRequest request, string path, string body)
        {
            if (path.StartsWith("/game/getAdEnable/"))
                return Reply.Text(200, Status.ToString());
            if (path.StartsWith("/game/getInfo/"))
                return Reply.Text(200, (GameVersion ?? "null") + "," + (IsAdTest ? "true" : "false"));
            return Reply.Text(404, "not found");
        }
    }
}
