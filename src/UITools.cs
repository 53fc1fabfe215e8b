/*
 * Multiplies a height by the vertical scale of the first UIRoot's transform.
 */
using UnityEngine;

public class UITools
{
	public static float OffsetInUIRoot(float height)
	{
		// Other roots in the list are ignored.
		return height * UIRoot.list[0].transform.localScale.y;
	}
}
