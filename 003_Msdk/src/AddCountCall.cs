/*
 * An interface whose one method takes the clicked GameObject.
 */
using UnityEngine;

public interface AddCountCall
{
    void OnClickGoBtn(GameObject go);
}
