// Stand-in for NGUI: the widgets, slider and tween that the HUD holds, with their values and nothing drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UISlider : MonoBehaviour
{
}

public class TweenScale : MonoBehaviour
{
}
