// Stand-in for NGUI, the Asset Store UI package: only the members the scripts use. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public int width;
}

public class UIButton : MonoBehaviour
{
	/// <summary>The button being pressed; the host sets it for a press.</summary>
	public static UIButton current;
}
