/*
 * Shuffles a list in place by Fisher–Yates: going from the end, each element swaps with a random
 * index at or below it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

    public static class ListExtensions
    {
        public static void Shuffle<T>(this List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);

                (list[i], list[j]) = (list[j], list[i]);
            }
        }
    }
