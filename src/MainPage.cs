/*
 * Builds the start screen. It loads the stored player names into the shared GameManager list and a
 * row of PlayerItem views, keeps the two in step on every add and delete, and saves the whole list
 * each time. The dialogs (player name, language, rating) are grids that are shown and hidden
 * through IsVisible, and one outside-tap handler closes whichever grid sent the tap. A language
 * choice is stored first, and SetupLabels then reads it back, so every text on the page comes from
 * the stored setting.
 */
using System;
using TruthOrDate.CustomViews;
using TruthOrDate.Helpers;
using TruthOrDate.Tools;
using Xamarin.Forms;

namespace TruthOrDate
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// These are the page's views, read from the constructor onward, so InitializeComponent
        /// must fill them first. The host also uses these field names as tap names, as in tap
        /// ChooseLanguageGrid.
        /// </summary>
        private Image FlagImage;
        private Frame InitiateRateAppFrame;
        private Image MenuWheel;
        private CustomLabel PlayersLabel;
        private StackLayout PlayerStackLayout;
        private CustomLabel AddPlayerLabel;
        private Frame StartButtonFrame;
        private CustomLabel StartLabel;
        private Grid AddPlayerGrid;
        private Frame AddPlayerFrame;
        private CustomLabel PlayerNameLabel;
        private CustomEntry PlayerNameEntry;
        private CustomLabel OKLabel;
        private Grid ChooseLanguageGrid;
        private Frame ChooseLanguageFrame;
        private CustomLabel LanguageLabel;
        private Grid RateAppGrid;
        private Frame RateAppFrame;
        private CustomLabel HowWasTheAppLabel;
        private Image Star1Image;
        private Image Star2Image;
        private Image Star3Image;
        private Image Star4Image;
        private Image Star5Image;
        private Frame HighRatingFrame;
        private CustomLabel HighRatingHeaderLabel;
        private CustomLabel HighRatingContentLabel;
        private CustomLabel HighRatingYesLabel;
        private CustomLabel HighRatingNoLabel;

        private static MainPage instance;
        public static MainPage Instance()
        {
            if (instance == null)
            {
                instance = new MainPage();
            }
            return instance;
        }

        public MainPage()
        {
            InitializeComponent();
            instance = this;

            // The shared player list can outlive this page. Clearing it first stops the stored
            // names from being added on top of entries left by an earlier page.
            GameManager.Instance().Players.Clear();
            foreach (var name in Settings.GetPlayers())
            {
                AddPlayer(new Player(name));
            }
            UpdatePlayerItems();

            InitiateRateAppFrame.IsVisible = !Settings.HasRated();
            SetupLabels();
        }

        /// <summary>
        /// Keeps the list and the row in step: each player gets exactly one PlayerItem, appended in
        /// the same order as the list. Saving is left to the caller.
        /// </summary>
        private void AddPlayer(Player player)
        {
            GameManager.Instance().Players.Add(player);
            PlayerStackLayout.Children.Add(new PlayerItem(player));
        }

        /// <summary>
        /// Removes the player from the shared list, saves the shorter list, then drops the matching
        /// item and renumbers the rest. The loop stops right after the removal, so it never keeps
        /// enumerating a collection it has just changed.
        /// </summary>
        public void DeletePlayer(Player player)
        {
            Console.WriteLine("MainPage - Deleting player " + player.Name);
            GameManager.Instance().Players.Remove(player);
            Settings.SavePlayers(GameManager.Instance().Players);

            foreach (PlayerItem item in PlayerStackLayout.Children)
            {
                if (item.Player == player)
                {
                    PlayerStackLayout.Children.Remove(item);
                    break;
                }
            }
            UpdatePlayerItems();
        }

        /// <summary>
        /// Each item is refreshed after a change. The tests show the effect: with Alex and Bea,
        /// deleting Alex turns Bea's player_2_circle.png into player_1_circle.png.
        /// </summary>
        private void UpdatePlayerItems()
        {
            foreach (PlayerItem item in PlayerStackLayout.Children)
            {
                item.Update();
            }
        }

        void OnAddPlayerClicked(object sender, EventArgs args)
        {
            PlayerNameEntry.Text = "";
            AddPlayerGrid.IsVisible = true;
        }

        void OnOkButtonClicked(object sender, EventArgs args)
        {
            RandomTools.KeyboardHider.instance.HideKeyboard();
            // The dialog closes and the keyboard goes away before the name is checked, so OK
            // always closes the dialog, even when no player is added.
            AddPlayerGrid.IsVisible = false;

            // Null text and blank names both come out empty: "  " trims to "" and adds no player,
            // while " Alex " is stored as "Alex".
            var name = PlayerNameEntry.Text?.Trim();
            if (string.IsNullOrEmpty(name))
            {
                Console.WriteLine("MainPage - No name entered, no player added");
                return;
            }

            AddPlayer(new Player(name));
            Settings.SavePlayers(GameManager.Instance().Players);
            UpdatePlayerItems();
        }

        void OnStartButtonClicked(object sender, EventArgs args)
        {
            if (GameManager.Instance().Players.Count == 0)
            {
                Console.WriteLine("MainPage - No players, staying on main page");
                return;
            }
            PageManager.Instance().SwitchToSelectModePage();
        }

        void OnLanguageTapped(object sender, EventArgs args)
        {
            ChooseLanguageGrid.IsVisible = true;
        }

        void OnEnglishTapped(object sender, EventArgs args)
        {
            ChangeLanguage(Settings.Language.EN);
        }

        void OnDanishTapped(object sender, EventArgs args)
        {
            ChangeLanguage(Settings.Language.DK);
        }

        void OnNorwegianTapped(object sender, EventArgs args)
        {
            ChangeLanguage(Settings.Language.NO);
        }

        void OnSwedishTapped(object sender, EventArgs args)
        {
            ChangeLanguage(Settings.Language.SW);
        }

        /// <summary>
        /// The setting is written before SetupLabels runs, because SetupLabels reads it back to
        /// pick the texts and the flag. In the other order the page would show the old language.
        /// </summary>
        private void ChangeLanguage(Settings.Language language)
        {
            Settings.SetLanguage(language);
            ChooseLanguageGrid.IsVisible = false;
            SetupLabels();
        }

        /// <summary>
        /// This handler is attached to a dialog's backing grid, so sender is that grid, and hiding
        /// it closes the dialog. One handler serves every dialog.
        /// </summary>
        void OnOutsideTapped(object sender, EventArgs args)
        {
            ((View)sender).IsVisible = false;
        }

        /// <summary>
        /// A tap goes to the nearest view that has a recognizer, so this empty handler on the inner
        /// frame takes the tap before it can reach the outer grid's OnOutsideTapped.
        /// </summary>
        void OnInsideTapped(object sender, EventArgs args)
        {
            // A tap inside a dialog keeps it open
        }

        void OnHeartTapped(object sender, EventArgs args)
        {
            // Hiding the store prompt first makes the dialog reopen on the stars, which still show
            // the last rating.
            HighRatingFrame.IsVisible = false;
            RateAppGrid.IsVisible = true;
        }

        void On1StarTapped(object sender, EventArgs args)
        {
            OnRated(1);
        }

        void On2StarTapped(object sender, EventArgs args)
        {
            OnRated(2);
        }

        void On3StarTapped(object sender, EventArgs args)
        {
            OnRated(3);
        }

        void On4StarTapped(object sender, EventArgs args)
        {
            OnRated(4);
        }

        void On5StarTapped(object sender, EventArgs args)
        {
            OnRated(5);
        }

        /// <summary>
        /// Four or five stars keep the dialog open and add the store prompt on top of it; one to
        /// three stars close it at once. Nothing is stored here, so the heart stays until Yes is
        /// tapped.
        /// </summary>
        private void OnRated(int stars)
        {
            Console.WriteLine("MainPage - Rated " + stars + " stars");
            SetStars(stars);
            if (stars >= 4)
            {
                HighRatingFrame.IsVisible = true;
            }
            else
            {
                RateAppGrid.IsVisible = false;
            }
        }

        /// <summary>
        /// Fills the first n stars and empties the rest. For 2, indexes 0 and 1 get star_filled.png
        /// and indexes 2 to 4 get star_unfilled.png. A value of 0 empties all five, and anything
        /// above 5 fills all five.
        /// </summary>
        private void SetStars(int stars)
        {
            var images = new[] { Star1Image, Star2Image, Star3Image, Star4Image, Star5Image };
            for (var i = 0; i < images.Length; i++)
            {
                images[i].Source = i < stars ? "star_filled.png" : "star_unfilled.png";
            }
        }

        /// <summary>
        /// The constructor hides the heart when HasRated is set, so recording the rating keeps the
        /// heart gone on later launches. Hiding it here covers the current session.
        /// </summary>
        void OnYesThanksTapped(object sender, EventArgs args)
        {
            RandomTools.AppRater.instance.RateApp();
            Settings.SetHasRated();
            RateAppGrid.IsVisible = false;
            InitiateRateAppFrame.IsVisible = false;
        }

        void OnNoThanksTapped(object sender, EventArgs args)
        {
            RateAppGrid.IsVisible = false;
        }

        /// <summary>
        /// Each language block sets the same 13 properties, the flag included, so a new text needs
        /// a line in all four blocks. The checks are separate ifs: if none matches, the texts stay
        /// as they were, and if several matched, the last block (Norwegian) would win.
        /// </summary>
        private void SetupLabels()
        {
            if (Settings.IsDanish())
            {
                FlagImage.Source = "flag_DK.png";
                PlayersLabel.Text = "SPILLERE";
                AddPlayerLabel.Text = "Tilføj spiller +";
                StartLabel.Text = "START";
                PlayerNameLabel.Text = "SPILLER NAVN";
                PlayerNameEntry.Placeholder = "Indtast navn";
                OKLabel.Text = "OK";
                LanguageLabel.Text = "SPROG";
                HowWasTheAppLabel.Text = "Hvordan har appen været?";
                HighRatingHeaderLabel.Text = "Tak for din feedback!";
                HighRatingContentLabel.Text = "Har du lyst til at give din støtte og rate appen på app storen?";
                HighRatingYesLabel.Text = "Ja lad os gøre det!";
                HighRatingNoLabel.Text = "Ellers tak";
            }

            if (Settings.IsEnglish())
            {
                FlagImage.Source = "flag_US.png";
                PlayersLabel.Text = "PLAYERS";
                AddPlayerLabel.Text = "Add player +";
                StartLabel.Text = "START";
                PlayerNameLabel.Text = "PLAYER NAME";
                PlayerNameEntry.Placeholder = "Enter name";
                OKLabel.Text = "OK";
                LanguageLabel.Text = "LANGUAGE";
                HowWasTheAppLabel.Text = "How was the app?";
                HighRatingHeaderLabel.Text = "Thank you for your feedback!";
                HighRatingContentLabel.Text = "Would you like to show your support and rate the app in the app store?";
                HighRatingYesLabel.Text = "Yes let's do it!";
                HighRatingNoLabel.Text = "No thanks";
            }

            if (Settings.IsSwedish())
            {
                FlagImage.Source = "flag_SW.png";
                PlayersLabel.Text = "SPELARE";
                AddPlayerLabel.Text = "Lägg till spelare +";
                StartLabel.Text = "STARTA";
                PlayerNameLabel.Text = "SPELARNAMN";
                PlayerNameEntry.Placeholder = "Skriv namn";
                OKLabel.Text = "OK";
                LanguageLabel.Text = "SPRÅK";
                HowWasTheAppLabel.Text = "Hur har appen varit?";
                HighRatingHeaderLabel.Text = "Tack för din feedback!";
                HighRatingContentLabel.Text = "Vill du visa ditt stöd och betygsätta appen i app store?";
                HighRatingYesLabel.Text = "Ja, det gör vi!";
                HighRatingNoLabel.Text = "Nej tack";
            }

            if (Settings.IsNorwegian())
            {
                FlagImage.Source = "flag_NO.png";
                PlayersLabel.Text = "SPILLERE";
                AddPlayerLabel.Text = "Legg til spiller +";
                StartLabel.Text = "START";
                PlayerNameLabel.Text = "SPILLERNAVN";
                PlayerNameEntry.Placeholder = "Skriv inn navn";
                OKLabel.Text = "OK";
                LanguageLabel.Text = "SPRÅK";
                HowWasTheAppLabel.Text = "Hvordan har appen vært?";
                HighRatingHeaderLabel.Text = "Takk for tilbakemeldingen!";
                HighRatingContentLabel.Text = "Har du lyst til å vise din støtte og rangere appen i app-butikken?";
                HighRatingYesLabel.Text = "Ja, la oss gjøre det!";
                HighRatingNoLabel.Text = "Nei takk";
            }
        }
    }
}
