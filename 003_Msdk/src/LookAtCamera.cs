/*
 * Each frame restarts the FX_S_Chapter01 child's loop clip once its animation stops, then turns
 * this object to face along the main camera's forward direction.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    private Animation childAnim;

	void Start () 
    {
        childAnim = this.gameObject.transform.Find("FX_S_Chapter01").gameObject.GetComponent<Animation>();
	}
	
    /// <summary>
    /// 循环播放章节动画并朝向相机
    /// </summary>
	void Update () {
        if (!childAnim.isPlaying)
        {
            childAnim.Play("FX_S_Chapter01_Loop");
        }
        if (Camera.main == null)
		{
			return;
		}
		Vector3 vector = Camera.main.transform.forward;

		this.transform.rotation = Quaternion.LookRotation(vector);
	}
}
