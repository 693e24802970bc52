using UnityEngine;

/// <summary>
/// This interface must be implemented by any component that can 
/// participate in the data binding process 
/// </summary>
public interface IDataBindingComponent
{

	/// <summary>
	/// This method is called by the databinding manager to 
	/// force the component to update its value
	/// </summary>
	void Bind();

	/// <summary>
	/// Releases the component's data binding
	/// </summary>
	void Unbind();

}
