using System;
using System.Collections.Generic;
using System.Threading;
using Solmetia.WinApp.Lib;
using Xunit;

namespace Tests
{
    public class URLShortenerTests
    {
        // A long URL with a query of two fields, so a request that loses part of it shows.
        static readonly Uri LongURL = new Uri("http://example.com/page?a=1&b=2");

        // Per service: the static shorten call and the static expand call.
        static readonly Dictionary<string, Func<Uri, Uri>[]> Services = new Dictionary<string, Func<Uri, Uri>[]>
        {
            { "bit.ly", new Func<Uri, Uri>[] { u => u.ShortenByBitLy("user", "key"), u => u.ExpandFromBitLy("user", "key") } },
            { "j.mp", new Func<Uri, Uri>[] { u => u.ShortenByJMp("user", "key"), u => u.ExpandFromJMp("user", "key") } },
            { "ux.nu", new Func<Uri, Uri>[] { u => u.ShortenByUxNu(), u => u.ExpandFromUxNu() } },
            { "is.gd", new Func<Uri, Uri>[] { u => u.ShortenByIsGd(), u => u.ExpandFromIsGd() } },
            { "tinyurl.com", new Func<Uri, Uri>[] { u => u.ShortenByTinyurlCom(), u => u.ExpandFromTinyurlCom() } },
            { "twurl.nl", new Func<Uri, Uri>[] { u => u.ShortenByTwurlNl(), u => u.ExpandFromTwurlNl() } },
            { "goo.gl", new Func<Uri, Uri>[] { u => u.ShortenByGooGl(), u => u.ExpandFromGooGl() } },
            { "p.tl", new Func<Uri, Uri>[] { u => u.ShortenByPTl("key"), u => u.ExpandFromPTl("key") } },
        };

        /// <summary>
        /// Yields one single-value row per key of Services, so each theory using it runs once per
        /// service; a new entry in Services adds a case.
        /// </summary>
        public static IEnumerable<object[]> ServiceNames()
        {
            foreach (var name in Services.Keys) yield return new object[] { name };
        }

        [Theory]
        [MemberData(nameof(ServiceNames))]
        public void ShortenThenExpandGivesTheLongURLBack(string service)
        {
            StandInHost.EnsureStarted();
            // Index 0 of a service's pair is the shorten call and index 1 the expand call.
            var shortURL = Services[service][0](LongURL);
            // The short URL's host must equal the service key, e.g. "is.gd" for the is.gd entry.
            Assert.Equal(service, shortURL.Host);
            Assert.Equal(LongURL, Services[service][1](shortURL));
        }

        [Theory]
        [MemberData(nameof(ServiceNames))]
        public void NullURLAndShortURLOfAnotherHostAreRefused(string service)
        {
            Assert.Throws<ArgumentNullException>(() => Services[service][0](null));
            Assert.Throws<ArgumentNullException>(() => Services[service][1](null));
            // example.com matches no service key, so each expand call must refuse it with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => Services[service][1](new Uri("http://example.com/abc")));
        }

        [Fact]
        public void EmptyUserOrKeyIsRefused()
        {
            // Only one argument is empty at a time, so user and key must each be checked on their
            // own.
            Assert.Throws<ArgumentException>(() => new BitLyURLShortener("", "key"));
            Assert.Throws<ArgumentException>(() => new BitLyURLShortener("user", ""));
            Assert.Throws<ArgumentException>(() => new JMpURLShortener("", "key"));
            Assert.Throws<ArgumentException>(() => new JMpURLShortener("user", ""));
        }

        [Fact]
        public void AsynchronousShortenThenExpandRaiseTheFinishedEvents()
        {
            StandInHost.EnsureStarted();
            using (var shortener = new TwurlNlURLShortener())
            {
                ShortenURLFinishedEventArgs shortened = null;
                ExpandURLFinishedEventArgs expanded = null;
                // One AutoResetEvent serves both events; WaitOne resets it, so the second wait
                // needs a new Set from ExpandURLFinished, each within 10000 ms.
                var done = new AutoResetEvent(false);
                shortener.ShortenURLFinished += (sender, e) => { shortened = e; done.Set(); };
                shortener.ExpandURLFinished += (sender, e) => { expanded = e; done.Set(); };

                shortener.BeginShortenURL(LongURL);
                Assert.True(done.WaitOne(10000));
                Assert.Null(shortened.Error);
                Assert.Equal("twurl.nl", shortened.URLAfterShortening.Host);

                // Expands the short URL from the first event, so this step rests on the shorten
                // step having passed.
                shortener.BeginExpandURL(shortened.URLAfterShortening);
                Assert.True(done.WaitOne(10000));
                Assert.Null(expanded.Error);
                Assert.Equal(LongURL, expanded.URLAfterExpanding);
            }
        }

        // Per service whose asynchronous expansion reads the final address of its request: a new instance.
        static readonly Dictionary<string, Func<IURLShorten>> Shorteners = new Dictionary<string, Func<IURLShorten>>
        {
            { "is.gd", () => new IsGdURLShortener() }, { "tinyurl.com", () => new TinyurlComURLShortener() }, { "twurl.nl", () => new TwurlNlURLShortener() },
        };

        [Theory]
        [InlineData("is.gd")]
        [InlineData("tinyurl.com")]
        [InlineData("twurl.nl")]
        public void TwoExpandsAtOnceEachGiveTheirOwnLongURL(string service)
        {
            StandInHost.EnsureStarted();
            // Two different long URLs, so results handed to the wrong request would show.
            var longURLs = new[] { new Uri("http://example.com/first"), new Uri("http://example.com/second") };
            // While the pump lives, posted completions wait in its queue, so the handler's
            // List.Add runs only on the test thread inside Pump.Until; the shortener is disposed
            // before the pump restores the saved context.
            using (var pump = new Pump())
            using (var shortener = Shorteners[service]())
            {
                var expanded = new List<ExpandURLFinishedEventArgs>();
                shortener.ExpandURLFinished += (sender, e) => expanded.Add(e);
                // The synchronous calls give both short URLs before either expand starts, so the
                // two expansions are in flight together.
                var shortURLs = new[] { shortener.ShortenURL(longURLs[0]), shortener.ShortenURL(longURLs[1]) };
                shortener.BeginExpandURL(shortURLs[0]);
                shortener.BeginExpandURL(shortURLs[1]);
                // Fails the test if both events have not come within 20 seconds.
                Pump.Until(() => expanded.Count == 2);
                foreach (var e in expanded)
                {
                    Assert.Null(e.Error);
                    Assert.Equal(longURLs[Array.IndexOf(shortURLs, e.URLBeforeExpanding)], e.URLAfterExpanding);
                }
            }
        }

        [Theory]
        [InlineData("is.gd")]
        [InlineData("tinyurl.com")]
        public void AsynchronousShortenOfAShortURLReportsTheServiceError(string service)
        {
            StandInHost.EnsureStarted();
            using (var pump = new Pump())
            using (var shortener = Shorteners[service]())
            {
                ShortenURLFinishedEventArgs shortened = null;
                shortener.ShortenURLFinished += (sender, e) => shortened = e;
                // Both services refuse to shorten a link of a URL shortener, with an error text.
                shortener.BeginShortenURL(shortener.ShortenURL(LongURL));
                // Runs the posted completion on this thread until the event has set shortened.
                Pump.Until(() => shortened != null);
                // The service's error text must come back as an ArgumentException with no short
                // URL.
                Assert.IsType<ArgumentException>(shortened.Error);
                Assert.Null(shortened.URLAfterShortening);
            }
        }
    }
}
