/*
 * Exposes a current value as object plus a flag telling whether it has changed.
 */
using UnityEngine;

public interface IObservableValue {

	object Value{ get; }

	bool HasChanged{ get; }

}
