// Stand-in for Realistic Car Controller's car: it keeps its inputs; no physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public float gasInput;
	public float brakeInput;
	public float handbrakeInput;
	public float steerInput;
}
