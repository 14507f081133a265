using UnityEngine;

public static class StraightEndlessGenerator {

	public const float columnWidth = 0.25f;

	// The road's column under x: 16 at the centre line, lower on the opposite lanes' side.
	public static int XTrack(float x){

		return Mathf.FloorToInt(x / columnWidth) + 16;

	}

}
