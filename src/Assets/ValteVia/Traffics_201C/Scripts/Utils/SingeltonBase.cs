/*
 * Awake stores the component as the static Instance, so the most recently woken one wins.
 */
using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance;

	protected void Awake()
	{
		Instance = this as T;
	}
}
