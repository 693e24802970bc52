using UnityEngine;

/// <summary>
/// Defines the interface that dfControl hosts (such as dfPanel, dfScrollPanel) must implement
/// </summary>
public interface IDFControlHost
{

	/// <summary>
	/// This is the non-generic form, for when the control type is only known at runtime.
	/// </summary>
	dfControl AddControl( System.Type ControlType );

	void AddControl( dfControl child );

	dfControl AddPrefab( GameObject prefab );

	T AddControl<T>() where T : dfControl;

}
