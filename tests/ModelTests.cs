/*
 * Tests the model without any UI. They check password generation for a fixed secret, empty results
 * when an input is missing, reduction of URLs to a domain, and that StateModel resets its
 * clipboard flag when the site changes.
 */
using System.Collections.Generic;
using PasswordChameleon.Model;
using Xunit;

namespace PasswordChameleon.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Every case uses the secret "hunter2", so the expected passwords hold only for that
        /// secret.
        /// </summary>
        [Theory]
        [InlineData("example.com", "1j&few$#QG")] // no digit: the first character becomes '1'
        [InlineData("reddit.com", "3k@SBvVC7P")] // no symbol: the third character becomes '@'
        [InlineData("github.com", "G$P4po!DXw")] // digit, letter and symbol: kept as it is
        [InlineData("stripe.com", "1n@SaqoHqu")] // the '@' replaces the only digit, so the first character becomes '1'
        [InlineData("EXAMPLE.com", "1j&few$#QG")] // the site name's case is ignored
        public void GeneratePasswordEncodesTheHashOfSecretAndSite(string siteName, string expected)
        {
            Assert.Equal(expected, Chameleon.GeneratePassword("hunter2", siteName));
        }

        /// <summary>
        /// An empty secret and a null site name each yield an empty string instead of a password.
        /// </summary>
        [Fact]
        public void GeneratePasswordNeedsBothValues()
        {
            Assert.Equal("", Chameleon.GeneratePassword("", "example.com"));
            Assert.Equal("", Chameleon.GeneratePassword("hunter2", null));
        }

        [Theory]
        [InlineData("https://example.com", "example.com")]
        [InlineData("example.com:8080", "example.com")]
        [InlineData("example.com/a/b", "example.com")]
        [InlineData("example.com?q=1", "example.com")]
        [InlineData("a.mail.example.com", "example.com")]
        [InlineData("www.bbc.co.uk", "www.bbc.co.uk")]
        public void ShortenUrlKeepsTheDomain(string url, string expected)
        {
            Assert.Equal(expected, UrlShortener.ShortenUrl(url));
        }

        [Fact]
        public void ChangedSiteNameClearsPasswordOnClipboard()
        {
            // The clipboard flag starts true so the test can see it reset.
            var model = new StateModel { SecretPassword = "hunter2", SiteName = "example.com", IsPasswordOnClipboard = true };
            var changed = new List<string>();
            // Record every notified property name, so the test can check that the reset was
            // announced as well as applied.
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            model.SiteName = "example.org";

            Assert.False(model.IsPasswordOnClipboard);
            Assert.Contains("IsPasswordOnClipboard", changed);
        }
    }
}
