/*
 * Game state held in one lazily created shared instance: the player list, a round counter and the
 * truth and dare texts, read once from the embedded Questions.json and grouped by level, then by
 * language. StartGame resets the turn order, NextPlayer counts a round and cycles through Players
 * in list order, and GetTruth or GetDare picks a random text for a level in the current Settings
 * language.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using TruthOrDate.Tools.ExtensionMethods;

namespace TruthOrDate
{
    public class GameManager
    {
        private static GameManager instance;
        public static GameManager Instance()
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }

        public List<Player> Players = new List<Player>();
        public int Round;

        private int playerIndex;
        private readonly Dictionary<int, Dictionary<Settings.Language, Questions>> questions;

        private GameManager()
        {
            using (var reader = new StreamReader(typeof(GameManager).Assembly.GetManifestResourceStream("TruthOrDate.Questions.json")))
            {
                questions = JsonConvert.DeserializeObject<Dictionary<int, Dictionary<Settings.Language, Questions>>>(reader.ReadToEnd());
            }
        }

        public void StartGame()
        {
            Round = 0;
            // Starting at -1 makes the first NextPlayer land on index 0; with three players the
            // turns go 0, 1, 2, 0 while Round counts 1, 2, 3, 4.
            playerIndex = -1;
        }

        public Player NextPlayer()
        {
            Round++;
            // Players must not be empty, because a modulo by zero throws DivideByZeroException.
            playerIndex = (playerIndex + 1) % Players.Count;
            return Players[playerIndex];
        }

        public string GetTruth(int level)
        {
            return questions[level][Settings.GetLanguage()].Truths.RandomElement();
        }

        public string GetDare(int level)
        {
            return questions[level][Settings.GetLanguage()].Dares.RandomElement();
        }

        private class Questions
        {
            public List<string> Truths { get; set; }
            public List<string> Dares { get; set; }
        }
    }
}
