/*
 * Links a water tile to the reflection and water components on its parent, or on itself when it
 * has no parent. Start finds those components once, and OnWillRenderObject then tells each one
 * that was found which tile is being drawn and by which camera. Because of ExecuteInEditMode, both
 * also run in the editor, so the water renders there as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour
{
    public PlanarReflection reflection;
    public WaterBase waterBase;

    public WaterTile()
    {
        return;
    }

    public void Start()
    {
        this.AcquireComponents();
        return;
    }

    /// <summary>
    /// Fills only the fields still empty, so references set in the Inspector are kept. A tile with
    /// a parent looks only on that parent and never on itself; if the parent lacks the component,
    /// the field stays null.
    /// </summary>
    private void AcquireComponents()
    {
        if (!this.reflection)
        {
            if (!this.transform.parent)
            {
                this.reflection = this.transform.GetComponent<PlanarReflection>();
            }
            else
            {
                this.reflection = this.transform.parent.GetComponent<PlanarReflection>();
            }
        }
        if (!this.waterBase)
        {
            if (!this.transform.parent)
            {
                this.waterBase = this.transform.GetComponent<WaterBase>();
            }
            else
            {
                this.waterBase = this.transform.parent.GetComponent<WaterBase>();
            }
        }
        return;
    }

    /// <summary>
    /// Unity calls this once for each camera about to render this object; Camera.current is that
    /// camera. A component that was never found is skipped.
    /// </summary>
    public void OnWillRenderObject()
    {
        if (this.reflection)
        {
            this.reflection.WaterTileBeingRendered(this.transform, Camera.current);
        }
        if (this.waterBase)
        {
            this.waterBase.WaterTileBeingRendered(this.transform, Camera.current);
        }
        return;
    }
}
