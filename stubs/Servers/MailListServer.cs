// Stand-in for the mail list API the newsletter plug-in posts to (POST /3.0/lists/{list}/members with "Authorization: apikey <key>").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    /// <summary>
    /// Keeps each list's members in memory. A wrong key gets 401, a new address 200 with the member,
    /// a known one 400 "Member Exists"; errors are JSON in the API's problem shape. Each answer is printed after its request line.
    /// </summary>
    public class MailListServer : StubServer
    {
        readonly Dictionary<string, List<string>> m_Lists = new Dictionary<string, List<string>>();

        /// <summary>The key the requests must carry; set it to the game's configured key.</summary>
        public string ApiKey { get; set; }

        /// <summary>The addresses of a list, in the order they were added.</summary>
        public string[] MembersOf(string listId)
        {
            lock (m_Lists)
            {
                List<string> members;
                return m_Lists.TryGetValue(listId, out members) ? members.ToArray() : new string[0];
            }
        }

        protected override Reply Handle(HttpListenerRequest request, string path, string body)
        {
            string[] parts = path.Trim('/').Split('/');
            if (request.HttpMethod != "POST" || parts.Length != 4 || parts[0] != "3.0" || parts[1] != "lists" || parts[3] != "members")
                return Error(404, "Resource Not Found", "The requested resource could not be found.");

            string auth = request.Headers["Authorization"] ?? "";
            int space = auth.IndexOf(' ');
            string key = space > 0 && auth.Substring(0, space).Equals("apikey", StringComparison.OrdinalIgnoreCase) ? auth.Substring(space + 1).Trim() : "";
            if (key.Length == 0 || key != ApiKey)
                return Error(401, "API Key Invalid", "Your API key may be invalid, or you've attempted to access the wrong datacenter.");

            JObject member;
            try { member = JObject.Parse(body); }
            catch (JsonException) { return Error(400, "Invalid Resource", "The resource submitted could not be validated."); }
            string email = (string)member["email_address"];
            if (string.IsNullOrEmpty(email) || !email.Contains("@"))
                return Error(400, "Invalid Resource", "Please provide a valid email address.");

            string listId = parts[2];
            lock (m_Lists)
            {
                List<string> members;
                if (!m_Lists.TryGetValue(listId, out members)) m_Lists[listId] = members = new List<string>();
                if (members.Any(m => string.Equals(m, email, StringComparison.OrdinalIgnoreCase)))
                    return Error(400, "Member Exists", email + " is already a list member. Use PUT to insert or update list members.");
                members.Add(email);
            }
            Console.WriteLine("[MailListServer] 200 member added: " + email + " to list " + listId);
            string id = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(email.ToLowerInvariant()))).ToLowerInvariant();
            return Reply.Json(200, JsonConvert.SerializeObject(new
            {
                id = id,
                email_address = email,
                unique_email_id = id.Substring(0, 10),
                status = (string)member["status"] ?? "subscribed",
                list_id = listId,
            }));
        }

        static Reply Error(int status, string title, string detail)
        {
            Console.WriteLine("[MailListServer] " + status + " " + title + ": " + detail);
            return Reply.Json(status, JsonConvert.SerializeObject(new
            {
                type = "https://mailchimp.com/developer/marketing/docs/errors/",
                title = title,
                status = status,
                detail = detail,
                instance = Guid.NewGuid().ToString(),
            }));
        }
    }
}
