// Stand-in for Edy's Vehicle Physics as this game customised it: the car's inputs, sound, lights and camera keep what they are told; no physics.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float throttleInput;
		public float brakeInput;
		public float steerInput;
		public Transform EmptyBody;
		public bool sportsMode;

		public void SportsModeStatus(bool status)
		{
			sportsMode = status;
		}
	}

	public class VehicleAudio : MonoBehaviour
	{
		public bool muted;

		public void MuteSound(bool mute)
		{
			muted = mute;
		}
	}

	public class VehicleVisuals : MonoBehaviour
	{
		public bool headLights;
		public int lightsPosition;

		public void EnableHeadLights(bool on, int position)
		{
			headLights = on;
			lightsPosition = position;
		}
	}

	public class VehicleCameraController : MonoBehaviour
	{
		public enum Mode
		{
			Fixed,
			SmoothFollow
		}

		[System.Serializable]
		public class SmoothFollow
		{
			public float distance;
			public float height;
			public float distanceToSubtract;
		}

		public Mode mode;
		public SmoothFollow smoothFollow = new SmoothFollow();
	}
}
