// The shop scene (Props) with the coin store, and the shop's item models.
using UnityEngine;

public static partial class Scenes
{
	static void PropsAssets ()
	{
	}

	static void Props ()
	{
	}
}
