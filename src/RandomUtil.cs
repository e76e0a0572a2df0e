/*
 * Picks random integers from one shared System.Random. The weighted pick repeats each entry's
 * number weight times, shuffles that list and takes one random index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RandomUtil
{
    private static System.Random sRandom = new System.Random();
    
    public class RandomObject
    {
        public RandomObject(int weight, int number)
        {
            this.number = number;
            this.weight = weight;
        }

        public int weight { get; set; }
        public int number { get; set; }
    }

    public static int GetRandomNumberByWeight(List<RandomObject> randomObjectList) {

        int totalWeight = 0;
        for (int index = 0; index < randomObjectList.Count; index++)
        {
            totalWeight += randomObjectList[index].weight;
        }

        List<int> weightedNumbers = new List<int>();
        foreach (var randomObject in randomObjectList)
        {
            int weight = randomObject.weight;
            int number = randomObject.number;
            for (int index = 0; index < weight; index++)
            {
                weightedNumbers.Add(number);
            }
        }

        // Example: weights 2 and 3 for numbers 7 and 9 give [7,7,9,9,9] and totalWeight 5, so the
        // index is 0 to 4 and 9 comes up three times in five. An empty list or all-zero weights
        // gives totalWeight 0; Next(0) returns 0, and indexing the empty list then throws.
        int randomNumber = sRandom.Next(totalWeight);
        return RandomSort(weightedNumbers)[randomNumber];


    }

    public static int GetRandomNumber(int minNumber, int maxNumber) {

        // minNumber is inclusive and maxNumber is exclusive.
        return sRandom.Next(minNumber, maxNumber);

    }

    private static List<T> RandomSort<T>(List<T> list)
    {
                System.Random random = sRandom;
		List<T> newList = new List<T>();
		foreach(T item in list)
		{
			// Each item goes to a random index from 0 up to, but not including, the current count.
			// Next(0) returns 0, so the first item is placed at the start.
			newList.Insert(random.Next(newList.Count), item);
		}
		return newList;
    }

}
