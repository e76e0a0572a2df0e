using UnityEngine;
using System.Collections.Generic;
using System;

public class RandomUtil
{
    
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

        List<int> numberDic = new List<int>();
        foreach (var randomObject in randomObjectList)
        {
            int weight = randomObject.weight;
            int number = randomObject.number;
            for (int index = 0; index < weight; index++)
            {
                numberDic.Add(number);
            }
        }

        int randomNumber = new System.Random().Next(totalWeight);
        int res = RandomSort(numberDic)[randomNumber];

        return res;


    }

    public static int GetRandomNumber(int minNumber, int maxNumber) {

        return new System.Random().Next(minNumber, maxNumber);

    }

    private static List<T> RandomSort<T>(List<T> list)
    {
                System.Random random = new System.Random();
		List<T> newList = new List<T>();
		foreach(T item in list)
		{
			newList.Insert(random.Next(newList.Count), item);
		}
		return newList;
    }

}
