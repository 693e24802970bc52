using UnityEngine;

/// <summary>
/// Multiple-render interface
/// </summary>
public interface IDFMultiRender
{
    /// <summary>
    /// Returns several render data batches for a control that draws more than one.
    /// </summary>
    dfList<dfRenderData> RenderMultiple();
}
