// Stand-in for the MessageBird SMS client library, which SMSG_MessageBird sends through.
// It holds only what SMSG_MessageBird calls and sends the message for real, as one HTTP POST
// to the provider's REST API with the access key in the Authorization header.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;

namespace MessageBird
{
    public class Client
    {
        public static string Endpoint = "https://rest.messagebird.com/messages";

        private readonly string accessKey;

        private Client(string accessKey)
        {
            this.accessKey = accessKey;
        }

        public static Client CreateDefault(string accessKey)
        {
            return new Client(accessKey);
        }

        /// <summary>
        /// Sends body from originator to every number; returns the provider's answer.
        /// An HTTP error status throws a WebException.
        /// </summary>
        public Objects.Message SendMessage(string originator, string body, long[] msisdns)
        {
            Models.MessageRequest request = new Models.MessageRequest(originator, body, msisdns);
            using (WebClient wc = new WebClient())
            {
                wc.Headers[HttpRequestHeader.Authorization] = "AccessKey " + accessKey;
                return new Objects.Message(Encoding.UTF8.GetString(wc.UploadValues(Endpoint, "POST", request.Form)));
            }
        }
    }
}

namespace MessageBird.Models
{
    public class MessageRequest
    {
        public readonly NameValueCollection Form = new NameValueCollection();

        public MessageRequest(string originator, string body, long[] msisdns)
        {
            Form["originator"] = originator;
            Form["body"] = body;
            Form["recipients"] = string.Join(",", msisdns.Select(n => n.ToString()));
        }
    }
}

namespace MessageBird.Objects
{
    /// <summary>The provider's answer to a sent message, as it came (JSON).</summary>
    public class Message
    {
        public readonly string Response;

        public Message(string response)
        {
            Response = response;
        }
    }
}
