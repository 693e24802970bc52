using UnityEngine;

/// <summary>
/// Abstracts the Unity Input class, to allow replacement with custom input handlers
/// </summary>
public interface IInputAdapter
{

	bool GetKeyDown(KeyCode key);

	bool GetKeyUp(KeyCode key);

	float GetAxis(string axisName);

	Vector2 GetMousePosition();

	/// <summary>
	/// Button numbers follow Unity's Input convention: 0 is left, 1 is right and 2 is middle.
	/// </summary>
	bool GetMouseButton(int button);

	bool GetMouseButtonDown(int button);

	bool GetMouseButtonUp(int button);

}
