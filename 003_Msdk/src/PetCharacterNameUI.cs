/*
 * Floating pet-name label whose root carries the UILabel. SetPos projects a world point through
 * the 3D camera to screen space and back through the current UI camera, so the label sits over the
 * model.
 */
using UnityEngine;

public class PetCharacterNameUI : UIBase
{
    private UILabel PetNameLabel;

    public PetCharacterNameUI()
        : base("PetSys/PetNameLabel")
    {
        PetNameLabel = m_root.GetComponent<UILabel>();
    }

    public override void Destroy()
    {
        PetNameLabel = null;

        base.Destroy();
    }

    public void SetName(string name)
    {
        PetNameLabel.text = name;
    }

    /// <summary>
    /// z is zeroed to keep the label on the UI plane. If either camera is missing, pos is used
    /// directly as a local position.
    /// </summary>
    public void SetPos(Vector3 pos)
    {
        var camera = CommonBuildingsMgr.getInstance().Get3DCamera();
        if (camera != null && UICamera.currentCamera != null)
        {
            var screenPos = camera.WorldToScreenPoint(pos);
            var worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
            worldPos.z = 0;
            m_root.transform.position = worldPos;
        }
        else
        {
            m_root.transform.localPosition = pos;
        }
    }
}
