/*
 * Builds the page's controls in code, including hidden overlay dialogs.
 */
using System;
using TruthOrDate.CustomViews;
using Xamarin.Forms;

namespace TruthOrDate
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Overlays join rootGrid after mainGrid, so they draw above it.
        /// </summary>
        private void InitializeComponent()
        {
            var appBlue = Color.FromHex("#14ABFF");
            var overlayColor = new Color(0, 0, 0, 0.4);

            GridLength Stars(double value) => new GridLength(value, GridUnitType.Star);

            void AddTap(View view, EventHandler handler)
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += handler;
                view.GestureRecognizers.Add(tap);
            }

            BackgroundColor = appBlue;

            // Main layout
            var mainGrid = new Grid();
            Grid.SetRow(mainGrid, 0);
            foreach (var height in new double[] { 0, 6, 36, 2, 53, 3, 10, 3 })
                mainGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(height) });

            // Top bar with language flag and heart
            var topBarGrid = new Grid();
            Grid.SetRow(topBarGrid, 1);
            foreach (var width in new double[] { 3, 11, 72, 11, 3 })
                topBarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(width) });

            var languageFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(6, 6, 6, 6),
                BackgroundColor = Color.White,
                CornerRadius = 5
            };
            Grid.SetColumn(languageFrame, 1);
            AddTap(languageFrame, OnLanguageTapped);
            FlagImage = new Image
            {
                InputTransparent = true,
                Source = ImageSource.FromFile("flag_DK.png"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            languageFrame.Content = FlagImage;
            topBarGrid.Children.Add(languageFrame);

            InitiateRateAppFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(3),
                BackgroundColor = Color.White,
                CornerRadius = 5
            };
            Grid.SetColumn(InitiateRateAppFrame, 3);
            AddTap(InitiateRateAppFrame, OnHeartTapped);
            InitiateRateAppFrame.Content = new Image
            {
                Source = ImageSource.FromFile("heart.png"),
                InputTransparent = true,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            topBarGrid.Children.Add(InitiateRateAppFrame);
            mainGrid.Children.Add(topBarGrid);

            MenuWheel = new Image { Source = ImageSource.FromFile("wheel_default.png") };
            Grid.SetRow(MenuWheel, 2);
            mainGrid.Children.Add(MenuWheel);

            // Player list
            var playersGrid = new Grid();
            Grid.SetRow(playersGrid, 4);
            foreach (var width in new double[] { 20, 60, 20 })
                playersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(width) });

            var playersFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 8,
                Padding = new Thickness(1),
                BackgroundColor = Color.White
            };
            Grid.SetColumn(playersFrame, 1);
            AbsoluteLayout.SetLayoutFlags(playersFrame, AbsoluteLayoutFlags.XProportional);

            var playersInnerGrid = new Grid { RowSpacing = 0 };
            foreach (var height in new double[] { 10, 82, 13 })
                playersInnerGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(height) });

            PlayersLabel = new CustomLabel
            {
                TextColor = Color.Black,
                FontSize = 15,
                FontAttributes = FontAttributes.Bold,
                Text = "SPILLERE",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(PlayersLabel, 0);
            playersInnerGrid.Children.Add(PlayersLabel);

            PlayerStackLayout = new StackLayout
            {
                Spacing = 0,
                BackgroundColor = Color.FromHex("#8ED7FF")
            };
            var playersScrollView = new ScrollView { Content = PlayerStackLayout };
            Grid.SetRow(playersScrollView, 1);
            playersInnerGrid.Children.Add(playersScrollView);

            var addPlayerButtonGrid = new Grid { RowSpacing = 0 };
            Grid.SetRow(addPlayerButtonGrid, 2);
            AddTap(addPlayerButtonGrid, OnAddPlayerClicked);
            AddPlayerLabel = new CustomLabel
            {
                Text = "Tilføj spiller +",
                TextColor = appBlue,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            addPlayerButtonGrid.Children.Add(AddPlayerLabel);
            playersInnerGrid.Children.Add(addPlayerButtonGrid);

            playersFrame.Content = playersInnerGrid;
            playersGrid.Children.Add(playersFrame);
            mainGrid.Children.Add(playersGrid);

            // Start button
            var startRowGrid = new Grid();
            Grid.SetRow(startRowGrid, 6);
            var startColumnsGrid = new Grid();
            foreach (var width in new double[] { 14, 72, 14 })
                startColumnsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(width) });

            StartButtonFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(2, 2, 2, 2),
                CornerRadius = 1000
            };
            Grid.SetColumn(StartButtonFrame, 1);
            AddTap(StartButtonFrame, OnStartButtonClicked);
            StartLabel = new CustomLabel
            {
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                TextColor = appBlue,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = "START"
            };
            StartButtonFrame.Content = StartLabel;
            startColumnsGrid.Children.Add(StartButtonFrame);
            startRowGrid.Children.Add(startColumnsGrid);
            mainGrid.Children.Add(startRowGrid);

            // Add player dialog
            AddPlayerGrid = new Grid
            {
                IsVisible = false,
                BackgroundColor = overlayColor
            };
            Grid.SetRow(AddPlayerGrid, 0);
            foreach (var height in new double[] { 18, 27, 54 })
                AddPlayerGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(height) });
            foreach (var width in new double[] { 12, 76, 12 })
                AddPlayerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(width) });

            AddPlayerFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 10,
                Padding = new Thickness(1),
                BackgroundColor = Color.White
            };
            Grid.SetRow(AddPlayerFrame, 1);
            Grid.SetColumn(AddPlayerFrame, 1);
            AbsoluteLayout.SetLayoutFlags(AddPlayerFrame, AbsoluteLayoutFlags.XProportional);

            var addPlayerInnerGrid = new Grid { RowSpacing = 0 };
            foreach (var height in new double[] { 5, 20, 5, 25, 5, 25, 10 })
                addPlayerInnerGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(height) });
            foreach (var width in new double[] { 10, 80, 10 })
                addPlayerInnerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(width) });

            PlayerNameLabel = new CustomLabel
            {
                TextColor = Color.Black,
                FontSize = 15,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End,
                Text = "SPILLER NAVN"
            };
            Grid.SetRow(PlayerNameLabel, 1);
            Grid.SetColumn(PlayerNameLabel, 1);
            addPlayerInnerGrid.Children.Add(PlayerNameLabel);

            var playerNameFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.White,
                BorderColor = appBlue
            };
            Grid.SetColumn(playerNameFrame, 1);
            Grid.SetRow(playerNameFrame, 3);
            PlayerNameEntry = new CustomEntry
            {
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                PlaceholderColor = Color.FromHex("#808080"),
                Placeholder = "Indtast navn",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Fill
            };
            playerNameFrame.Content = PlayerNameEntry;
            addPlayerInnerGrid.Children.Add(playerNameFrame);

            var okFrame = new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = appBlue,
                CornerRadius = 5
            };
            Grid.SetColumn(okFrame, 1);
            Grid.SetRow(okFrame, 5);
            AddTap(okFrame, OnOkButtonClicked);
            OKLabel = new CustomLabel
            {
                FontSize = 17,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "OK",
                TextColor = Color.White
            };
            okFrame.Content = OKLabel;
            addPlayerInnerGrid.Children.Add(okFrame);

            AddPlayerFrame.Content = addPlayerInnerGrid;
            AddPlayerGrid.Children.Add(AddPlayerFrame);

            // Language dialog
            ChooseLanguageGrid = new Grid
            {
                IsVisible = false,
                BackgroundColor = overlayColor
            };
            Grid.SetRow(ChooseLanguageGrid, 0);
            AddTap(ChooseLanguageGrid, OnOutsideTapped);

            ChooseLanguageFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 5,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            AddTap(ChooseLanguageFrame, OnInsideTapped);

            var languageList = new StackLayout();
            LanguageLabel = new CustomLabel
            {
                Margin = new Thickness(10, 2, 10, 5),
                FontSize = 15,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "LANGUAGE"
            };
            languageList.Children.Add(LanguageLabel);

            StackLayout LanguageRow(string flagFile, string languageName, EventHandler tapped)
            {
                var row = new StackLayout { Orientation = StackOrientation.Horizontal };
                AddTap(row, tapped);
                row.Children.Add(new Image
                {
                    Margin = new Thickness(2, 2, 10, 2),
                    HeightRequest = 35,
                    WidthRequest = 35,
                    Source = ImageSource.FromFile(flagFile)
                });
                row.Children.Add(new CustomLabel
                {
                    TextColor = Color.Black,
                    Text = languageName,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                });
                return row;
            }

            languageList.Children.Add(LanguageRow("flag_US.png", "English", OnEnglishTapped));
            languageList.Children.Add(LanguageRow("flag_DK.png", "Dansk", OnDanishTapped));
            languageList.Children.Add(LanguageRow("flag_NO.png", "Norsk", OnNorwegianTapped));
            languageList.Children.Add(LanguageRow("flag_SW.png", "Svenska", OnSwedishTapped));

            ChooseLanguageFrame.Content = languageList;
            ChooseLanguageGrid.Children.Add(ChooseLanguageFrame);

            // Rating dialog
            RateAppGrid = new Grid
            {
                IsVisible = false,
                BackgroundColor = overlayColor
            };
            Grid.SetRow(RateAppGrid, 0);
            AddTap(RateAppGrid, OnOutsideTapped);

            RateAppFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(4),
                WidthRequest = 220,
                CornerRadius = 10,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            AddTap(RateAppFrame, OnInsideTapped);

            var rateAppStack = new StackLayout { Spacing = 0 };
            var mascotBeforeImage = new Image
            {
                Margin = new Thickness(5),
                HeightRequest = 100,
                WidthRequest = 100,
                Source = ImageSource.FromFile("heart_mascot_before.png"),
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(mascotBeforeImage, 0);
            rateAppStack.Children.Add(mascotBeforeImage);

            HowWasTheAppLabel = new CustomLabel
            {
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = "Hvordan har appen været?",
                FontSize = 16
            };
            rateAppStack.Children.Add(HowWasTheAppLabel);

            var starsGrid = new Grid { HeightRequest = 50 };
            foreach (var width in new double[] { 15, 20, 20, 20, 20, 20, 15 })
                starsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(width) });

            Image StarImage(int column, EventHandler tapped)
            {
                var star = new Image { Source = ImageSource.FromFile("star_unfilled.png") };
                Grid.SetColumn(star, column);
                AddTap(star, tapped);
                starsGrid.Children.Add(star);
                return star;
            }

            Star1Image = StarImage(1, On1StarTapped);
            Star2Image = StarImage(2, On2StarTapped);
            Star3Image = StarImage(3, On3StarTapped);
            Star4Image = StarImage(4, On4StarTapped);
            Star5Image = StarImage(5, On5StarTapped);
            rateAppStack.Children.Add(starsGrid);

            RateAppFrame.Content = rateAppStack;
            RateAppGrid.Children.Add(RateAppFrame);

            HighRatingFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(4),
                IsVisible = false,
                CornerRadius = 10,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 240
            };

            var highRatingStack = new StackLayout();
            highRatingStack.Children.Add(new Image
            {
                Margin = new Thickness(5),
                HeightRequest = 100,
                WidthRequest = 100,
                Source = ImageSource.FromFile("heart_mascot.png"),
                HorizontalOptions = LayoutOptions.Center
            });

            HighRatingHeaderLabel = new CustomLabel
            {
                FontSize = 17,
                TextColor = Color.Black,
                Text = "Tak for din feedback!",
                HorizontalOptions = LayoutOptions.Center
            };
            highRatingStack.Children.Add(HighRatingHeaderLabel);

            HighRatingContentLabel = new CustomLabel
            {
                Margin = new Thickness(10, 0, 10, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                Text = "Har du lyst til at give din støtte og rate appen på app storen?",
                HorizontalOptions = LayoutOptions.Center
            };
            highRatingStack.Children.Add(HighRatingContentLabel);

            var yesFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.Fill,
                HasShadow = false,
                Margin = new Thickness(10),
                HeightRequest = 40,
                BackgroundColor = appBlue,
                CornerRadius = 30,
                Padding = new Thickness(0)
            };
            AddTap(yesFrame, OnYesThanksTapped);
            HighRatingYesLabel = new CustomLabel
            {
                Text = "Ja lad os gøre det!",
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            yesFrame.Content = HighRatingYesLabel;
            highRatingStack.Children.Add(yesFrame);

            HighRatingNoLabel = new CustomLabel
            {
                Margin = new Thickness(0, 0, 0, 15),
                TextColor = Color.LightGray,
                HorizontalOptions = LayoutOptions.Center,
                Text = "Ellers tak"
            };
            AddTap(HighRatingNoLabel, OnNoThanksTapped);
            highRatingStack.Children.Add(HighRatingNoLabel);

            HighRatingFrame.Content = highRatingStack;
            RateAppGrid.Children.Add(HighRatingFrame);

            var rootGrid = new Grid();
            rootGrid.Children.Add(mainGrid);
            rootGrid.Children.Add(AddPlayerGrid);
            rootGrid.Children.Add(ChooseLanguageGrid);
            rootGrid.Children.Add(RateAppGrid);

            Content = new ContentView { Content = rootGrid };
        }
    }
}
