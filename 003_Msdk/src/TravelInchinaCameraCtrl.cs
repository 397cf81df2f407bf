using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed offset from the avatar each frame, so the view never rotates or lags
/// behind it.
/// </summary>
public class TravelInchinaCameraCtrl : MonoBehaviour
{
    private GameObject player;
    private Vector3 offset;
    void Awake()
    {

    }
	// Use this for initialization
	void Start ()
    {
        // The avatar is read once in Start, so the system's avatar must exist before this
        // component starts.
        player = TravelInChinaSys.GetInstance().zhouYu;
        // Constant offset of 10 on x and z; for an avatar at (2, 0, 3) the camera sits at (12, 0,
        // 13).
        offset = new Vector3(10, 0, 10);
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.position = player.transform.position + offset;
	}
}
