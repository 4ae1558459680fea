/*
 * Drives the main page through the host: the startup texts, the language and rating dialogs, and
 * players kept in the Properties file across a quit and a fresh Start().
 */
using System.Linq;
using Xunit;

namespace TruthOrDate.Tests
{
    public class MainPageTests : PhoneTest
    {
        [Fact]
        public void StartsThroughMainActivityOnTheMainPageInEnglish()
        {
            var screen = Start();

            Assert.Equal(new[] { "=== MainPage ===", "flag_US.png", "heart.png", "wheel_default.png", "PLAYERS", "Add player +", "START" }, screen);
            Assert.Contains("Svenska", Do("tap flag_US.png"));
            // Tapping ChooseLanguageGrid is a tap outside the language frame, so it closes the
            // dialog.
            Assert.DoesNotContain("Svenska", Do("tap ChooseLanguageGrid"));
            Assert.Equal(5, Do("tap heart.png").Count(line => line == "star_unfilled.png"));
        }

        [Fact]
        public void PlayersAreAddedInOrderDeletedAndKeptAcrossRestarts()
        {
            Start();
            var screen = AddPlayers("Alex", "  ", "Bea");

            // Skip(5) passes over the header, flag, heart, wheel and PLAYERS. The blank second
            // name adds nothing, so Bea becomes player 2.
            Assert.Equal(new[] { "player_1_circle.png", "Alex", "button_delete.png", "player_2_circle.png", "Bea" }, screen.Skip(5).Take(5));
            Assert.DoesNotContain("(keyboard)", screen);
            Assert.Equal(2, screen.Count(line => line == "button_delete.png"));

            var onlyBea = new[] { "player_1_circle.png", "Bea", "button_delete.png", "Add player +" };
            // The first delete button belongs to Alex; once he is gone, Bea is renumbered as
            // player 1.
            Assert.Equal(onlyBea, Do("tap button_delete.png").Skip(5).Take(4));
            // quit saves the Properties, and the next Start() reads Bea back from them.
            Assert.Null(Do("quit"));
            Assert.Equal(onlyBea, Start().Skip(5).Take(4));
        }

        [Fact]
        public void StoredPlayersThatAreNotJsonGiveNoPlayers()
        {
            // A players value that does not parse as a JSON list leaves the list empty and logs
            // the failure, and startup still shows the page.
            WriteProperties("{\"com.elririx.truthordare.key.players\": \"[Alex\"}");

            Assert.DoesNotContain("button_delete.png", Start());
            Assert.Contains("Settings - Failure in Get Players", Log.ToString());
        }

        [Fact]
        public void ChosenLanguageChangesThePagesAndIsKept()
        {
            Start();
            var screen = Do("tap flag_US.png", "tap Svenska");

            Assert.Equal(new[] { "=== MainPage ===", "flag_SW.png", "heart.png", "wheel_default.png", "SPELARE", "Lägg till spelare +", "STARTA" }, screen);
            Assert.Contains("SPELARNAMN", Do("tap Lägg till spelare +"));
            // The level page follows the language as well: in Swedish it shows K L A S S I S K T.
            Assert.Contains("K L A S S I S K T", Do("type Alex", "tap OK", "tap STARTA"));

            Do("back", "quit");
            // After back, quit and a new Start(), the app still opens in Swedish, so the language
            // choice is stored.
            Assert.Contains("Lägg till spelare +", Start());
        }

        [Fact]
        public void HighRatingOpensTheStorePageAndTheHeartIsGone()
        {
            Start();
            // #5 picks the fifth star, which makes a five-star rating and brings up the store
            // prompt. The heart stays until Yes is tapped.
            var screen = Do("tap heart.png", "tap star_unfilled.png #5");

            Assert.Equal(5, screen.Count(line => line == "star_filled.png"));
            Assert.Contains("Would you like to show your support and rate the app in the app store?", screen);
            Assert.Contains("heart.png", screen);

            // Yes asks the system to open the store page and hides both the heart and the dialog,
            // and a restart keeps the heart hidden.
            screen = Do("tap Yes let's do it!");
            Assert.Contains("Context - Start activity Intent { act=android.intent.action.VIEW dat=market://details?id=com.elririx.truthordare flg=NewTask }", Log.ToString());
            Assert.DoesNotContain("heart.png", screen);
            Assert.DoesNotContain("[RateAppGrid]", screen);

            Do("quit");
            Assert.DoesNotContain("heart.png", Start());
        }

        [Fact]
        public void LowRatingAndNoThanksCloseTheDialogWithoutTheStore()
        {
            Start();
            var screen = Do("tap heart.png", "tap star_unfilled.png #2");
            Assert.DoesNotContain("[RateAppGrid]", screen);
            screen = Do("tap heart.png");
            // Reopening the dialog shows the earlier two-star rating: 2 stars filled and 3
            // unfilled.
            Assert.Equal(new[] { 2, 3 }, new[] { "star_filled.png", "star_unfilled.png" }.Select(star => screen.Count(line => line == star)));

            // With 2 stars filled, the third unfilled image is the fifth star, so this makes a
            // five-star rating and brings up the prompt that No thanks then closes.
            screen = Do("tap star_unfilled.png #3", "tap No thanks");
            Assert.DoesNotContain("[RateAppGrid]", screen);
            Assert.Contains("heart.png", screen);
            // No thanks records nothing, so the store is never reached and the heart remains.
            Assert.DoesNotContain("Context - Start activity", Log.ToString());
        }

        [Fact]
        public void StartNeedsAPlayerAndBackFromTheLevelPageReturns()
        {
            Start();
            // Tapping START with no players leaves the main page in place.
            Assert.Equal("=== MainPage ===", Do("tap START")[0]);

            AddPlayers("Alex");
            Assert.Equal("=== SelectModePage ===", Do("tap START")[0]);

            var screen = Do("back");
            Assert.Equal("=== MainPage ===", screen[0]);
            // Coming back from the level page keeps Alex in the list.
            Assert.Contains("Alex", screen);
        }
    }
}
