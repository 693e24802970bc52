using UnityEngine;

/// <summary>
/// Marks its object for the radar while enabled.
/// </summary>
public class RadarMarker : MonoBehaviour
{
}
