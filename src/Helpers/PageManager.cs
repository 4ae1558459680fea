/*
 * Changes the shown screen by replacing Application.Current.MainPage. The main and select-mode
 * pages come from their own Instance methods. Each switch to a game builds a new GamePage, and its
 * constructor resets GameManager for the given level.
 */
using System;
using Xamarin.Forms;

namespace TruthOrDate.Helpers
{
    public class PageManager
    {
        private static PageManager instance;
        public static PageManager Instance()
        {
            if (instance == null)
            {
                instance = new PageManager();
            }
            return instance;
        }

        public void SwitchToMainPage()
        {
            Console.WriteLine("PageManager - Switching to main page");
            Application.Current.MainPage = MainPage.Instance();
        }

        public void SwitchToSelectModePage()
        {
            Console.WriteLine("PageManager - Switching to select mode page");
            Application.Current.MainPage = SelectModePage.Instance();
        }

        public void SwitchToGamePage(int level)
        {
            Console.WriteLine("PageManager - Switching to game page with level " + level);
            Application.Current.MainPage = new GamePage(level);
        }
    }
}
