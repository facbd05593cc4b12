/*
 * On Start, hands the Levels entry at UserPrefs.currentLevel - 1 to GameplayScript and sets the
 * game state to GAMEPLAY.
 */
using UnityEngine;

public class LevelSpawning : MonoBehaviour
{
	public GameObject[] Levels;

	void Start()
	{
		SingeltonGameplay<GameplayScript>.Instance.levelData = Levels[UserPrefs.currentLevel - 1].GetComponent<LevelData>();
		SingeltonBase<GameManager>.Instance.currentState = GameManager.GameState.GAMEPLAY;
	}
}
