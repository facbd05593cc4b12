/*
 * Holds a body Transform that the HUD takes as its CarEmptyBody for RCC cars.
 */
using UnityEngine;

public class testscript : MonoBehaviour
{
	public Transform EmptyBody;
}
