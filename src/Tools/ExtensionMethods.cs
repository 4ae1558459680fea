/*
 * Returns an item of a list, chosen uniformly by one shared Random; an empty list throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;

namespace TruthOrDate.Tools.ExtensionMethods
{
    public static class ListExtensions
    {
        private static readonly Random random = new Random();

        public static T RandomElement<T>(this List<T> list)
        {
            return list[random.Next(list.Count)];
        }
    }
}
