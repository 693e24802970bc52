/*
 * Draws, on a round area as wide as the panel, one small sprite per enabled RadarMarker within 50
 * units of target, measured flat on the ground. The offset to each marker is turned by the
 * target's heading, scaled from range to the panel's radius and placed from the centre. Blip
 * sprites are created only as needed, reused each frame, and any left over are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The radar panel: once bought it shows, around target, a blip for each enabled RadarMarker in
/// range, turned with the target's heading.
/// </summary>
public class RadarMain : MonoBehaviour
{
	public GameObject target;
	float range = 50f;
	bool visible;
	dfPanel panel;
	List<dfSprite> blips = new List<dfSprite>();

	void Start()
	{
		panel = GetComponent<dfPanel>();
		if (PlayerPrefs.GetInt("Radar") == 1)
		{
			Visible();
		}
		else
		{
			panel.IsVisible = false;
		}
	}

	public void Visible()
	{
		visible = true;
		GetComponent<dfPanel>().IsVisible = true;
	}

	void Update()
	{
		if (!visible || target == null)
		{
			return;
		}
		float radius = panel.Width / 2;
		Quaternion heading = Quaternion.Euler(0, -target.transform.eulerAngles.y, 0);
		int shown = 0;
		foreach (RadarMarker marker in FindObjectsOfType(typeof(RadarMarker)))
		{
			Vector3 offset = marker.transform.position - target.transform.position;
			offset.y = 0;
			if (!marker.enabled || offset.magnitude > range)
			{
				continue;
			}
			if (shown == blips.Count)
			{
				dfSprite made = panel.AddControl<dfSprite>();
				made.name = "blip" + shown;
				made.Size = new Vector2(4, 4);
				blips.Add(made);
			}
			// With a 100-wide panel the radius is 50. A marker 25 units straight ahead gives
			// local.z = 25 / 50 * 50 = 25, so it is drawn at (50, 25), above centre, because GUI y
			// counts down.
			Vector3 local = heading * offset / range * radius;
			blips[shown].RelativePosition = new Vector3(radius + local.x, radius - local.z, 0);
			blips[shown].IsVisible = true;
			shown++;
		}
		for (int i = shown; i < blips.Count; i++)
		{
			blips[i].IsVisible = false;
		}
	}
}
