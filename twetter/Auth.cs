/*
 * Signs requests with OAuth 1.0a and runs the PIN flow. Call GetRequestToken, then show
 * GetAuthorizeUrl, then call GetAccessToken with the PIN the user gets. Each step replaces token
 * and tokenSecret, and Request signs with whatever pair is current. Once the access token is
 * stored, directly or through the six-argument constructor, Post sends signed form posts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace twetter
{
    /// <summary>
    /// OAuth 1.0a client (HMAC-SHA1, PIN flow). TWETTER_API_BASE, when set, replaces Host in every URL.
    /// Failed requests throw (WebException).
    /// </summary>
    public class Auth
    {
        const string Host = "https://api.twitter.com";
        readonly string consumerKey, consumerSecret;
        string token = "", tokenSecret = "";

        public string AccessToken { get; private set; }
        public string AccessTokenSecret { get; private set; }
        public string ScreenName { get; private set; }

        public Auth(string consumerKey, string consumerSecret)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
        }

        public Auth(string consumerKey, string consumerSecret, string accessToken, string accessTokenSecret, string userId, string screenName)
            : this(consumerKey, consumerSecret)
        {
            token = AccessToken = accessToken;
            tokenSecret = AccessTokenSecret = accessTokenSecret;
            ScreenName = screenName;
        }

        static string Url(string url)
        {
            var b = Environment.GetEnvironmentVariable("TWETTER_API_BASE");
            return string.IsNullOrEmpty(b) || !url.StartsWith(Host) ? url : b.TrimEnd('/') + url.Substring(Host.Length);
        }

        public void GetRequestToken()
        {
            // A callback of "oob" asks for the out-of-band PIN flow. The request-token pair stored
            // below then signs the access-token request.
            var r = Send(Host + "/oauth/request_token", "oauth_callback", "oob");
            token = r["oauth_token"];
            tokenSecret = r["oauth_token_secret"];
        }

        public string GetAuthorizeUrl()
        {
            return Url(Host + "/oauth/authorize?oauth_token=" + UrlEncode(token));
        }

        public void GetAccessToken(string passcode)
        {
            var r = Send(Host + "/oauth/access_token", "oauth_verifier", UrlEncode(passcode));
            token = AccessToken = r["oauth_token"];
            tokenSecret = AccessTokenSecret = r["oauth_token_secret"];
            ScreenName = r["screen_name"];
        }

        Dictionary<string, string> Send(string url, string key, string value)
        {
            // Reads a form-encoded response. A pair without '=' gets an empty value, and a
            // repeated name makes ToDictionary throw.
            return Request(url, new Dictionary<string, string>(), key, value).Split('&').Select(p => p.Split('='))
                .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p.Length > 1 ? p[1] : ""));
        }

        /// <summary>Body values must already be encoded with UrlEncode.</summary>
        public string Post(string url, IDictionary<string, string> body)
        {
            return Request(url, body, null, null);
        }

        // key and value: one more OAuth parameter, value encoded.
        string Request(string url, IDictionary<string, string> body, string key, string value)
        {
            // The rewrite comes before signing, so the signature covers the URL actually
            // requested.
            url = Url(url);
            // The timestamp is whole seconds since the Unix epoch, and the nonce is a fresh GUID
            // with no dashes.
            var oauth = new Dictionary<string, string>
            {
                { "oauth_consumer_key", UrlEncode(consumerKey) }, { "oauth_nonce", Guid.NewGuid().ToString("N") },
                { "oauth_signature_method", "HMAC-SHA1" }, { "oauth_version", "1.0" },
                { "oauth_timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString() },
            };
            // Before GetRequestToken, token is empty and oauth_token is left out.
            if (token != "") oauth["oauth_token"] = UrlEncode(token);
            if (key != null) oauth[key] = value;

            // Every name and value here is encoded; body names are unique, so sorting by name is enough.
            var ps = oauth.Concat(body.Select(p => new KeyValuePair<string, string>(UrlEncode(p.Key), p.Value))).OrderBy(p => p.Key, StringComparer.Ordinal);
            // The method is fixed to POST, matching UploadString's default. oauth_signature is not
            // yet in the map, so it is excluded from the signed string.
            var baseString = "POST&" + UrlEncode(url) + "&" + UrlEncode(string.Join("&", ps.Select(p => p.Key + "=" + p.Value)));
            // The key is encoded consumer secret, '&', then encoded token secret. With no token
            // yet, the key ends in '&'.
            using (var h = new HMACSHA1(Encoding.ASCII.GetBytes(UrlEncode(consumerSecret) + "&" + UrlEncode(tokenSecret))))
                oauth["oauth_signature"] = UrlEncode(Convert.ToBase64String(h.ComputeHash(Encoding.ASCII.GetBytes(baseString))));

            using (var wc = new WebClient())
            {
                wc.Headers[HttpRequestHeader.Authorization] = "OAuth " + string.Join(", ", oauth.Select(p => p.Key + "=\"" + p.Value + "\""));
                wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // The body pairs are encoded exactly as in the signature base string. With an
                // empty body, token requests post an empty string.
                return wc.UploadString(url, string.Join("&", body.Select(p => UrlEncode(p.Key) + "=" + p.Value)));
            }
        }

        /// <summary>RFC 3986 percent-encoding of the UTF-8 bytes.</summary>
        public string UrlEncode(string s)
        {
            // Only ASCII letters, digits and "-._~" stay literal. The b < 128 test is needed
            // because char.IsLetterOrDigit also accepts Latin-1 letters such as (char)0xC3. For
            // example, "é" becomes "%C3%A9" and a space becomes "%20".
            return string.Concat(Encoding.UTF8.GetBytes(s).Select(b => b < 128 && (char.IsLetterOrDigit((char)b) || "-._~".IndexOf((char)b) >= 0)
                ? ((char)b).ToString() : "%" + b.ToString("X2")));
        }
    }
}
