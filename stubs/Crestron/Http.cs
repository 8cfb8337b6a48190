// A plain stand-in for the control system's HTTP client, over System.Net.Http: only what ACM200
// calls. See README.md.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Crestron.SimplSharp.Net.Http
{
    public enum RequestType
    {
        Get
    }

    public class HttpHeaders
    {
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public string ContentType { get; set; }

        public void SetHeaderValue(string name, string value)
        {
            Values[name] = value;
        }
    }

    public class UrlParser
    {
        public Uri Uri { get; private set; }

        public void Parse(string url)
        {
            Uri = new Uri(url);
        }
    }

    public class HttpClientRequest
    {
        public readonly HttpHeaders Header = new HttpHeaders();
        public readonly UrlParser Url = new UrlParser();

        public RequestType RequestType { get; set; }
    }

    public class HttpClientResponse
    {
        public int Code { get; set; }
        public string ContentString { get; set; }
    }

    public class HttpClient
    {
        public bool TimeoutEnabled { get; set; }
        /// <summary>In seconds.</summary>
        public int Timeout { get; set; }
        public bool KeepAlive { get; set; }

        /// <summary>
        /// Sends the request and blocks until the answer comes; throws when the server can't be
        /// reached or does not answer in time.
        /// </summary>
        public HttpClientResponse Dispatch(HttpClientRequest request)
        {
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
            using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(request.RequestType.ToString().ToUpperInvariant()), request.Url.Uri))
            {
                if (TimeoutEnabled)
                    client.Timeout = TimeSpan.FromSeconds(Timeout);
                message.Headers.ConnectionClose = !KeepAlive;
                foreach (KeyValuePair<string, string> header in request.Header.Values)
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                if (request.Header.ContentType != null)
                {
                    message.Content = new ByteArrayContent(new byte[0]);
                    message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(request.Header.ContentType);
                }
                using (HttpResponseMessage response = client.Send(message))
                    return new HttpClientResponse { Code = (int)response.StatusCode, ContentString = response.Content.ReadAsStringAsync().Result };
            }
        }
    }
}

namespace Crestron.SimplSharp.Net.Https
{
    // ACM200.cs names this namespace but uses nothing in it; a namespace needs a type to exist.
    internal class Unused
    {
    }
}
