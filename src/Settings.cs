/*
 * Keeps the game's settings in the Xamarin.Forms `Application.Current.Properties` dictionary:
 * player names, chosen language, whether the extreme level was bought and whether the user has
 * rated. Player names and language are stored as JSON strings. The purchase and rated flags are
 * stored only as the presence of their key. Language and purchase status are cached in static
 * fields, so after the first successful lookup the dictionary is not read again.
 * `UpdatePurchaseStatus` asks the in-app purchase manager and records a positive answer through
 * `SaveHasPurchased`.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace TruthOrDate
{
    class Settings
    {
        /// <summary>
        /// `Undefined` here means the language has not been loaded yet, and `GetLanguage` fills it
        /// on first use.
        /// </summary>
        public static Language CurrentLanguage = Language.Undefined;

        private static readonly string keyPlayers = "com.elririx.truthordare.key.players";
        private static readonly string keyLanguage = "com.elririx.truthordare.key.language";

        private static string PurchaseKey = "truthordare_PurchasedExtremeLevel";
        private static bool DidPurchase = false;
        /// <summary>
        /// Once set, `UpdatePurchaseStatus` stops querying the purchase manager for the rest of the
        /// process.
        /// </summary>
        private static bool DidCheckPurchaseManager = false;

        public static string HasRatedKey = "truthordare_HasRated";

        /// <summary>
        /// Only each player's name is kept. The old entry is removed first because `Add` throws
        /// when the key already exists.
        /// </summary>
        public static void SavePlayers(List<Player> players)
        {
            var p = new List<string>();
            foreach (var player in players)
            {
                p.Add(player.Name);
            }

            if (Application.Current.Properties.ContainsKey(keyPlayers))
            {
                Application.Current.Properties.Remove(keyPlayers);
            }

            Application.Current.Properties.Add(keyPlayers, JsonConvert.SerializeObject(p));
        }

        /// <summary>
        /// Returns an empty list when nothing is stored or the stored JSON fails to deserialize. In
        /// that case the exception is logged and not rethrown.
        /// </summary>
        public static List<string> GetPlayers()
        {
            if (Application.Current.Properties.ContainsKey(keyPlayers))
            {
                var jsonPlayers = Application.Current.Properties[keyPlayers] as string;
                try
                {
                    var players = JsonConvert.DeserializeObject<List<string>> (jsonPlayers);

                    return players;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Settings - Failure in Get Players. With exception " + e);
                }
            }

            return new List<string>();
        }

        /// <summary>
        /// Updates the cache before storing, so later `GetLanguage` calls return it without
        /// touching the dictionary.
        /// </summary>
        public static void SetLanguage(Language language)
        {
            CurrentLanguage = language;
            if (Application.Current.Properties.ContainsKey(keyLanguage))
            {
                Application.Current.Properties.Remove(keyLanguage);
            }

            Application.Current.Properties.Add(keyLanguage, JsonConvert.SerializeObject(CurrentLanguage));
        }

        /// <summary>
        /// Lookup order is cache, then stored value, then English. The English fallback is cached
        /// but not written to the dictionary.
        /// </summary>
        public static Language GetLanguage()
        {
            if (CurrentLanguage != Language.Undefined)
            {
                return CurrentLanguage;
            }
            else if (Application.Current.Properties.ContainsKey(keyLanguage))
            {
                try
                {
                    var json = Application.Current.Properties[keyLanguage] as string;
                    var language = JsonConvert.DeserializeObject<Language>(json);
                    CurrentLanguage = language;

                    return language;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Settings - Failure in Get Language. With exception " + e);
                }

            }

            CurrentLanguage = Language.EN;
            return Language.EN;
        }

        public static bool IsEnglish()
        {
            return GetLanguage() == Language.EN;
        }

        public static bool IsDanish()
        {
            return GetLanguage() == Language.DK;
        }

        public static bool IsNorwegian()
        {
            return GetLanguage() == Language.NO;
        }

        public static bool IsSwedish()
        {
            return GetLanguage() == Language.SW;
        }

        /// <summary>
        /// Skips the store query when the purchase is already known. Only a positive answer is
        /// saved, and the checked flag is set after the awaited query completes.
        /// </summary>
        public static async void UpdatePurchaseStatus()
        {
            if (!DidCheckPurchaseManager && !HasPurchased())
            {
                if (await Purchase.InAppPurchaseManager.WasExtremeAccessPurchased())
                {
                    SaveHasPurchased();
                }

                DidCheckPurchaseManager = true;
            }
        }

        /// <summary>
        /// Only the key's presence matters. The `"true"` value is never read.
        /// </summary>
        public static void SaveHasPurchased()
        {
            DidPurchase = true;

            if (!Application.Current.Properties.ContainsKey(PurchaseKey))
            {
                Application.Current.Properties.Add(PurchaseKey, "true");
            }
        }

        /// <summary>
        /// A negative result is not cached, so a later `SaveHasPurchased` is still noticed.
        /// </summary>
        public static bool HasPurchased()
        {
            if (DidPurchase)
            {
                return DidPurchase;
            }
            else if (Application.Current.Properties.ContainsKey(PurchaseKey))
            {
                DidPurchase = true;
                return true;
            }

            return false;
        }

        public static void SetHasRated()
        {
            if (!Application.Current.Properties.ContainsKey(HasRatedKey))
            {
                Application.Current.Properties.Add(HasRatedKey, "true");
            }
        }

        public static bool HasRated()
        {
            return Application.Current.Properties.ContainsKey(HasRatedKey);
        }

        /// <summary>
        /// Newtonsoft serializes enums as numbers by default, so `EN` is stored as `1`. Reordering
        /// these members would change the meaning of saved languages.
        /// </summary>
        public enum Language
        {
            DK,
            EN,
            NO, 
            SW,
            Undefined
        }
    }
}
