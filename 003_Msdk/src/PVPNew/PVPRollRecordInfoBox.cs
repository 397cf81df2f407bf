/*
 * One line of the rolling record: a label with a background sprite whose anchors follow the label.
 */
using UnityEngine;

namespace PVPNew
{
	public class PVPRollRecordInfoBox
	{
		private const int MAXWIDTH = 880;

		public GameObject gameObject;

		private UILabel Label;

		private UISprite Sprite;

		public PVPRollRecordInfoBox(GameObject parent)
		{
			this.gameObject = PubMethod.GetInstanceGObyPath("PVPSys_New/RollRecordInfoBox", parent);
			this.Label = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label");
			this.Sprite = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite");
		}

		public void SetData(string info)
		{
			this.Enable(true);
			// The label first grows to fit the text so its natural width can be read; at 880 or
			// wider it is capped at 880 and shrinks its text, then the sprite is re-anchored to
			// the final size.
			this.Label.overflowMethod = UILabel.Overflow.ResizeFreely;
			this.Label.text = info;
			if (this.Label.width >= 880)
			{
				this.Label.overflowMethod = UILabel.Overflow.ShrinkContent;
				this.Label.width = 880;
			}
			this.Sprite.ResetAnchors();
		}

		public void Enable(bool enable)
		{
			if (this.gameObject != null)
			{
				this.gameObject.SetActive(enable);
			}
		}
	}
}
