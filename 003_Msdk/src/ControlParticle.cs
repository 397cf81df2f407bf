using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the render queue override can be previewed without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class ControlParticle : MonoBehaviour
{

    public bool runOnlyOnce;
    public int renderQueue = 3100 * 10;


    // Use this for initialization
    void Start()
    {
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        Transform[] mts = this.gameObject.GetComponentsInChildren<Transform>();

        for (int i = 0; i < mts.Length; i++)
        {

            //get the renderer, and try to force the particle to be drawn in front of the dialog.
            if (mts[i].GetComponent<Renderer>() != null && mts[i].GetComponent<Renderer>().sharedMaterial != null)
            {
                // This changes the shared material, so every object using that material gets the
                // same queue.
                mts[i].GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
            }

        }

        // In play mode the component can apply the queue once and then disable itself; in the
        // editor it keeps applying it every frame.
        if (runOnlyOnce && Application.isPlaying)
        {
            this.enabled = false;
        }
    }

}
