using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using System.Linq;

public static class GnatMisc{

	static public System.Random random = new System.Random();

	/// <summary>
	/// Generates a random integer in range [0..maxValue), but none of the numbers in excluding
	/// </summary>
	/// <param name="rand">Random number generator instance</param>
	public static int NextExcluding(this System.Random rand, int maxValue, int excluding)
	{
		int result = random.Next(maxValue - 1);
		if (result >= excluding)
			result += 1;
		
		return result;
	}
	
	/// <summary>
	/// Generates a random integer in range [0..maxValue), but no numbers from excluding
	/// </summary>
	/// <param name="rand">Random number generator instance</param>
	public static int NextExcluding(this System.Random rand, int maxValue, IEnumerable<int> excluding)
	{
		// number of values left
		int result = random.Next(maxValue - excluding.Count());
		
		foreach (int e in excluding.OrderBy(x => x))
			if (e <= result) result += 1;
		
		return result;
	}

    public static IEnumerable<T> RandomPermutation<T>(IEnumerable<T> sequence)
        {
            T[] retVal = sequence.ToArray();
            for (int i = 0; i < retVal.Length - 1; i++)
            {
                int j = random.Next(i, retVal.Length);
                T swap = retVal[i];
                retVal[i] = retVal[j];
                retVal[j] = swap;
            }
            return retVal;
        }

	public static T RandomEnumValue<T> ()
    {
    	var v = Enum.GetValues (typeof (T));
    	return (T) v.GetValue (random.Next(v.Length));
	}

	public static int mod (int x, int m) {
	    int r = x%m;
	    return r<0 ? r+m : r;
	}

	public static Vector3 ProjectOntoPlane (this Vector3 vec, Vector3 planeNormal) {

		return vec - Vector3.Dot(vec,planeNormal)*planeNormal;

	}

	public static Vector3 Project(this Vector3 vec,Vector3 targetVec){
	
		return Vector3.Project(vec,targetVec);
	
	}


}
