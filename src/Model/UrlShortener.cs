using System.Linq;
using System.Collections.Generic;

namespace PasswordChameleon.Model
{
    /// <summary>
    /// Reduces a URL to a bare domain by cutting off the scheme, port, path and query, then
    /// dropping leading labels.
    /// </summary>
    public static class UrlShortener
    {
        public static string ShortenUrl(string url)
        {
            // Remove '// at beginning
            if (url.IndexOf("//") > -1)
            {
                // Everything up to the first "//", such as "https:", is dropped.
                url = url.Substring(url.IndexOf("//") + 2);
            }

            // Remove trailing port
            if (url.Contains(':'))
            {
                url = url.Split(':')[0];
            }

            // Remove trailing path
            if (url.Contains('/'))
            {
                url = url.Split('/')[0];
            }

            // Remove trailing querystring params
            if (url.Contains('?'))
            {
                url = url.Split('?')[0];
            }

            // Remove subdomains
            List<string> parts = url.Split('.').ToList();
            // Drops the first label while the next one is longer than three characters, so
            // "mail.google.co.uk" becomes "google.co.uk", where "co" stops the loop.
            while (parts.Count() > 1 && parts[1].Length > 3)
            {
                parts.RemoveAt(0);
            }

            return string.Join(".", parts);
        }
    }
}
