using UnityEngine;

/// <summary>
/// The weapon flags the mission's gunchange methods set.
/// </summary>
public class GunHanddle : MonoBehaviour {

	public static bool mk11;
	public static bool m24;
	public static bool sniper;
}
