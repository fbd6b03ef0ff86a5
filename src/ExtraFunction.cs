/*
 * Shuffles a list in place by swapping list.Count pairs of randomly chosen positions. An empty
 * list is left as it is.
 */
using System.Collections.Generic;
using UnityEngine;
public static class ExtraFunction {
	public static void ShuffleList<T>(List<T> list) {
		for (int i = 0; i < list.Count; ++i) {
			int nLow = Random.Range(0, list.Count);
			int nHigh = Random.Range(0, list.Count);
			T item = list[nLow];
			list[nLow] = list[nHigh];
			list[nHigh] = item;
		}    
	}
}
