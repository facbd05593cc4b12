// Stand-in for iTween: Hash and ValueTo, tweening a value after its delay over its time and sending it each frame to the onupdate method.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	float Arg(string key)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < Arg("delay"))
		{
			return;
		}
		float t = Mathf.Clamp((elapsed - Arg("delay")) / Arg("time"), 0, 1);
		if ((string)args["easeType"] == "easeOutCubic")
		{
			t = 1 - (1 - t) * (1 - t) * (1 - t);
		}
		((GameObject)args["onupdatetarget"]).SendMessage((string)args["onupdate"], Arg("from") + (Arg("to") - Arg("from")) * t);
		if (t >= 1)
		{
			Destroy(this);
		}
	}
}
