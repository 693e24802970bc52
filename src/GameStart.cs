using UnityEngine;

/// <summary>
/// The start: builds the prefabs and placeholder art, and hands the engine the builders of the
/// two scenes, level 0 (main menu) and level 1 (game level).
/// </summary>
public static class GameStart
{
	public static void Boot()
	{
		Engine.Build(Prefabs.Register);
		Engine.AddLevel(0, MainMenuLevel.Build);
		Engine.AddLevel(1, GameLevel.Build);
	}
}
