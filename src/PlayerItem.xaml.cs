/*
 * Shows one player's name in a row with a delete image and a numbered icon chosen by the player's
 * position in the game's player list. The constructor fills the name and hooks a tap on the delete
 * image to OnDeleteButtonClicked. Update must be called to set the icon, and OnDeleteClicked asks
 * MainPage to remove the player.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TruthOrDate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerItem : ContentView
    {
        /// <summary>
        /// The player this row shows; Update finds it in GameManager's list by reference equality.
        /// </summary>
        public Player Player;

        public PlayerItem(Player player)
        {
            this.Player = player;
            // InitializeComponent creates PlayerNameLabel and DeleteButtonImage, so it must run
            // before they are used.
            InitializeComponent();
            this.PlayerNameLabel.Text = player.Name;
            this.DeleteButtonImage.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(OnDeleteButtonClicked)
            });
        }

        public void OnDeleteButtonClicked()
        {
            System.Console.Write("OnDeleteButtonClicked");
        }

        void OnDeleteClicked(object sender, EventArgs args)
        {
            System.Console.WriteLine("PlayerItem - On delete tapped");
            MainPage.Instance().DeletePlayer(this.Player);
        }

        public void Update()
        {
            // One-based position: for the third player the loop breaks with index 3, giving
            // player_3_circle.png. A player not in the list gets count plus one; above 8 the icon
            // stays unchanged.
            var index = 1;
            foreach (Player p in GameManager.Instance().Players)
            {
                if (p == this.Player)
                {
                    break;
                }

                index++;
            }

            if (index == 1)
            {
                this.PlayerIconImage.Source = "player_1_circle.png";
            }

            if (index == 2)
            {
                this.PlayerIconImage.Source = "player_2_circle.png";
            }

            if (index == 3)
            {
                this.PlayerIconImage.Source = "player_3_circle.png";
            }

            if (index == 4)
            {
                this.PlayerIconImage.Source = "player_4_circle.png";
            }

            if (index == 5)
            {
                this.PlayerIconImage.Source = "player_5_circle.png";
            }

            if (index == 6)
            {
                this.PlayerIconImage.Source = "player_6_circle.png";
            }

            if (index == 7)
            {
                this.PlayerIconImage.Source = "player_7_circle.png";
            }

            if (index == 8)
            {
                this.PlayerIconImage.Source = "player_8_circle.png";
            }


        }


    }
}
