/*
 * Fades the UIWidget on its object: after Activate, each Update adds step to alpha until it
 * reaches maxAlpha, then subtracts step every frame down to zero. Before Activate, maxAlpha is 0,
 * which holds alpha at 0.
 */
using UnityEngine;

public class FadeInFadeOut : MonoBehaviour
{
	float maxAlpha;
	float step;
	bool fadingIn;

	public void Activate(float maxAlpha, float step)
	{
		this.maxAlpha = maxAlpha;
		this.step = step;
		fadingIn = true;
	}

	void Update()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (fadingIn)
		{
			widget.alpha = Mathf.Clamp(widget.alpha + step, 0, maxAlpha);
			fadingIn = widget.alpha < maxAlpha;
		}
		else
		{
			widget.alpha = Mathf.Clamp(widget.alpha - step, 0, maxAlpha);
		}
	}
}
