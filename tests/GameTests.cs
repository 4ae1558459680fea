/*
 * Plays rounds through the host and checks each shown question against the question bank for its
 * level. The bank is read straight from the embedded JSON resource, so the checks hold whatever
 * the bank contains.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TruthOrDate.Tests
{
    public class GameTests : PhoneTest
    {
        /// <summary>
        /// Returns the bank entries at [level][language][kind], for example Questions("2", "DK",
        /// "Dares"). If the resource is absent, the null stream makes StreamReader throw.
        /// </summary>
        private static string[] Questions(string level, string language, string kind)
        {
            using (var reader = new StreamReader(typeof(App).Assembly.GetManifestResourceStream("TruthOrDate.Questions.json")))
            {
                return JObject.Parse(reader.ReadToEnd())[level][language][kind].Values<string>().ToArray();
            }
        }

        [Fact]
        public void RoundsNameThePlayersInTurnWithTheLevelsQuestions()
        {
            Start();
            AddPlayers("Alex", "Bea", "Cy");
            var screen = Do("tap START", "tap C L A S S I C");

            // The screen lines are the header, the wheel, the current player, and then the
            // question once one is chosen. C L A S S I C draws its questions from level 1.
            Assert.Equal(new[] { "=== GamePage ===", "wheel_default.png", "Alex", "TRUTH", "DARE", "[AdBanner]" }, screen);
            Assert.Contains("GamePage - Spinning the wheel", Log.ToString());
            Assert.Contains(Do("tap TRUTH")[3], Questions("1", "EN", "Truths"));
            Assert.Equal("Bea", Do("tap NEXT")[2]);
            Assert.Contains(Do("tap DARE")[3], Questions("1", "EN", "Dares"));
            Assert.Equal("Cy", Do("tap NEXT")[2]);
            // With three players the turn wraps around, so Alex comes again after Cy.
            Assert.Equal("Alex", Do("tap TRUTH", "tap NEXT")[2]);

            Assert.Equal("=== SelectModePage ===", Do("back")[0]);
        }

        [Fact]
        public void QuestionsAndLabelsFollowTheLanguageAndLevel()
        {
            Start();
            AddPlayers("Alex");
            var screen = Do("tap flag_US.png", "tap Dansk", "tap START", "tap F R Æ K T");

            Assert.Equal(new[] { "Alex", "SANDHED", "KONSEKVENS" }, screen.Skip(2).Take(3));
            screen = Do("tap KONSEKVENS");
            Assert.Contains(screen[3], Questions("2", "DK", "Dares"));
            Assert.Equal("NÆSTE", screen[4]);
        }

        [Fact]
        public void AnAdComesEveryFifthRoundAndItsClosingStartsTheNext()
        {
            Start();
            AddPlayers("Alex", "Bea");
            Do("tap START", "tap C L A S S I C");
            for (var round = 1; round < 5; round++)
            {
                Do("tap TRUTH", "tap NEXT");
            }

            Assert.DoesNotContain("InterstitialAd - Showing ad", Log.ToString());
            var screen = Do("tap TRUTH", "tap NEXT");
            Assert.Contains("InterstitialAd - Showing ad", Log.ToString());
            // Two players alternate, so round five ends on Alex. The ad closes as soon as it is
            // shown, which leaves Bea's new round waiting on TRUTH.
            Assert.Equal(new[] { "Bea", "TRUTH" }, screen.Skip(2).Take(2));
        }
    }
}
