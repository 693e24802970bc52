using UnityEngine;

/// <summary>
/// The weapon scroller's coverflow; SelectedIndex is the index the scroller and GunsItemInfo share.
/// </summary>
public class Coverflow : dfCoverflow
{
	public int SelectedIndex
	{
		get { return selectedIndex; }
		set { selectedIndex = value; }
	}
}
