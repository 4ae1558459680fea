/*
 * Game screen for one level. The constructor sets the labels for the Settings language, shows the
 * ad banner only when nothing is purchased, resets GameManager and starts the first spin. Each
 * spin hides the choices and the question, turns the wheel, then shows the next player's name and
 * the truth and dare choices. A choice shows a random text for the page's level. Next spins again,
 * but without a purchase every fifth round opens a popup and starts no spin.
 */
using System;
using TruthOrDate.Helpers;
using TruthOrDate.Tools;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TruthOrDate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GamePage : ContentPage
    {
        public static GamePage instance;

        private readonly int level;

        public GamePage(int level)
        {
            InitializeComponent();
            instance = this;
            this.level = level;

            SetupLabels();
            AdBanner.IsVisible = !Settings.HasPurchased();
            GameManager.Instance().StartGame();
            InitiateAnimation();
        }

        public async void InitiateAnimation()
        {
            Console.WriteLine("GamePage - Spinning the wheel");
            ChoiceGrid.IsVisible = false;
            QuestionLayout.IsVisible = false;
            PlayerNameLabel.Text = "";

            // The turn is added to the current angle, so each spin gives three more full turns; a
            // fixed target of 1080 would leave the wheel still after the first spin.
            await Wheel.RotateTo(Wheel.Rotation + 1080, 2000, Easing.Linear);

            PlayerNameLabel.Text = GameManager.Instance().NextPlayer().Name;
            ChoiceGrid.IsVisible = true;
        }

        void OnTruthTapped(object sender, EventArgs args)
        {
            ShowQuestion(GameManager.Instance().GetTruth(level));
        }

        void OnDareTapped(object sender, EventArgs args)
        {
            ShowQuestion(GameManager.Instance().GetDare(level));
        }

        private void ShowQuestion(string question)
        {
            QuestionLabel.Text = question;
            ChoiceGrid.IsVisible = false;
            QuestionLayout.IsVisible = true;
        }

        void OnNextTapped(object sender, EventArgs args)
        {
            // NextPlayer raises Round once per spin, so after the 5th, 10th and later spins Round
            // % 5 is 0, and Next opens the popup and returns.
            if (!Settings.HasPurchased() && GameManager.Instance().Round % 5 == 0)
            {
                RandomTools.PopupLauncher.instance.LaunchPopup();
                return;
            }
            InitiateAnimation();
        }

        protected override bool OnBackButtonPressed()
        {
            Console.WriteLine("GamePage - On Back Button pressed");
            PageManager.Instance().SwitchToSelectModePage();
            // Returning true marks the back press as handled, so the activity is not finished.
            return true;
        }

        private void SetupLabels()
        {
            if (Settings.IsDanish())
            {
                TruthLabel.Text = "SANDHED";
                DareLabel.Text = "KONSEKVENS";
                NextLabel.Text = "NÆSTE";
            }

            if (Settings.IsEnglish())
            {
                TruthLabel.Text = "TRUTH";
                DareLabel.Text = "DARE";
                NextLabel.Text = "NEXT";
            }

            if (Settings.IsSwedish())
            {
                TruthLabel.Text = "SANNING";
                DareLabel.Text = "KONSEKVENS";
                NextLabel.Text = "NÄSTA";
            }

            if (Settings.IsNorwegian())
            {
                TruthLabel.Text = "SANNHET";
                DareLabel.Text = "KONSEKVENS";
                NextLabel.Text = "NESTE";
            }
        }
    }
}
