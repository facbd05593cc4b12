/*
 * Holds the game state, PAUSED until set otherwise. ChangeState plays sounds[(int)sound] through
 * the active SoundManager object's AudioSource and then switches state, so sounds needs an entry
 * for each SoundState used.
 */
using UnityEngine;

public class GameManager : SingeltonBase<GameManager>
{
	public enum GameState
	{
		GAMEPLAY,
		PAUSED,
		LEVELCOMPLETE
	}

	public enum SoundState
	{
		BUTTONCLICKSOUND
	}

	public AudioClip[] sounds;
	public GameState currentState = GameState.PAUSED;

	public GameState GetCurrentGameState()
	{
		return currentState;
	}

	public void ChangeState(SoundState sound, GameState state)
	{
		GameObject.Find("SoundManager").GetComponent<AudioSource>().PlayOneShot(sounds[(int)sound]);
		currentState = state;
	}
}
