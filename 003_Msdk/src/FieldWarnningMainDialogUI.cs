/*
 * Wraps one instantiated field warning dialog prefab. It exposes the prefab's target label and the
 * length of its Animation clip, so the owning dialog can time how long it stays up. Enable and
 * Destroy act on the prefab root and do nothing when no instance exists.
 */
using UnityEngine;

public class FieldWarnningMainDialogUI : IInteractedSysUiCallback
{
    private GameObject DialogGameObject;
    private UILabel Label_Target;
    private Animation dialogAnimation;

    public FieldWarnningMainDialogUI(string prefabPath, GameObject parentGo)
	{
        DialogGameObject = PubMethod.GetInstanceGObyPath(prefabPath, parentGo);

        if (DialogGameObject != null)
        {
            Label_Target = TGCommonFunc.GetComponentByName<UILabel>(DialogGameObject, "Label_Target");
            dialogAnimation = DialogGameObject.GetComponent<Animation>();
        }
    }

    void IInteractedSysUiCallback.Enable(bool enable)
    {
        if (DialogGameObject != null)
        {
            DialogGameObject.SetActive(enable);
        }
    }

    void IInteractedSysUiCallback.Destroy()
    {
        Destroy();
    }

    public GameObject gameObject
    {
        get
        {
            return DialogGameObject;
        }
    }

    public float GetAnimationLength()
    {
        // Falls back to 1 second when the prefab has no Animation component, so the close timer
        // still has a duration.
        float length = dialogAnimation != null ? dialogAnimation.clip.length : 1;
        return length;
    }

    public void SetTarget(string target)
    {
        if (Label_Target != null)
        {
            // A null or empty target hides the label instead of showing a blank line.
            Label_Target.gameObject.SetActive(!string.IsNullOrEmpty(target));
            Label_Target.text = target;    
        }
    }

    public void Destroy()
    {
        if (DialogGameObject != null)
        {
            GameObject.Destroy(DialogGameObject);
            DialogGameObject = null;
        }
        Label_Target = null;
        dialogAnimation = null;
    }

}
