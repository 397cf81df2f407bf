/*
 * Shows up to six recent messages as a rolling list. AddData puts messages in a waiting queue; a
 * repeat timer every 0.5 seconds moves one into the visible queue, dropping the oldest once six
 * are shown, and rewrites the boxes oldest first. Destroy must be called to stop the timer.
 */
using System.Collections.Generic;

using UnityEngine;

namespace PVPNew
{
	public class PVPRollRecordPanel
	{
		private const int RECORDCOUNT = 6;

		private const float REFRESHINTERVAL = 0.5f;

		public GameObject gameObject;

		private UITable Table;

		private List<PVPRollRecordInfoBox> rollRecordInfoBoxs;

		private Queue<string> waitInfos;

		private Queue<string> curInfos;

		private int timerId;

		public PVPRollRecordPanel(GameObject parent)
		{
			this.gameObject = PubMethod.GetInstanceGObyPath("PVPSys_New/Panel_RollRecord", parent);
			this.Table = TGCommonFunc.GetComponentByName<UITable>(this.gameObject, "Table");
			this.rollRecordInfoBoxs = new List<PVPRollRecordInfoBox>();
			for (int i = 0; i < 6; i++)
			{
				PVPRollRecordInfoBox pVPRollRecordInfoBox = new PVPRollRecordInfoBox(this.Table.gameObject);
				pVPRollRecordInfoBox.SetData(string.Empty);
				this.rollRecordInfoBoxs.Add(pVPRollRecordInfoBox);
			}
			this.Table.repositionNow = true;
			// Once the table has laid out the boxes, every box is hidden; a box is shown again
			// when RefreshInfo gives it text.
			this.Table.onReposition = delegate
			{
				for (int j = 0; j < this.rollRecordInfoBoxs.Count; j++)
				{
					this.rollRecordInfoBoxs[j].Enable(false);
				}
			};
			this.waitInfos = new Queue<string>();
			this.curInfos = new Queue<string>();
			this.timerId = TimerHelper.SetRepeatTimer(new TimerFunctionDelegate(this.RefreshInfo), 0.5f);
		}

		private void RefreshInfo()
		{
			if (this.waitInfos.Count > 0)
			{
				// Example: with six shown and two waiting, this tick drops the oldest and shows
				// one; the second appears on the next tick, 0.5 seconds later.
				if (this.curInfos.Count >= 6)
				{
					this.curInfos.Dequeue();
				}
				this.curInfos.Enqueue(this.waitInfos.Dequeue());
				Queue<string>.Enumerator enumerator = this.curInfos.GetEnumerator();
				int num = 0;
				while (enumerator.MoveNext())
				{
					this.rollRecordInfoBoxs[num].SetData(enumerator.Current);
					num++;
				}
			}
		}

		public void AddData(string info, bool immediately = false)
		{
			if (!string.IsNullOrEmpty(info))
			{
				this.waitInfos.Enqueue(info);
				// Null or empty messages are skipped; an immediate refresh still moves only the
				// oldest waiting message, which may not be this one.
				if (immediately)
				{
					this.RefreshInfo();
				}
			}
		}

		public void AddData(List<string> infos, bool immediately = false)
		{
			if (infos != null)
			{
				int i = 0;
				int count = infos.Count;
				while (i < count)
				{
					this.AddData(infos[i], immediately);
					i++;
				}
			}
		}

		public void Enable(bool enable)
		{
			if (this.gameObject != null)
			{
				this.gameObject.SetActive(enable);
			}
		}

		public void Destroy()
		{
			TimerHelper.KillTimer(this.timerId);
			this.timerId = -1;
			if (this.gameObject != null)
			{
				UnityEngine.Object.Destroy(this.gameObject);
				this.gameObject = null;
			}
		}

		/// <summary>
		/// Returns a copy of the visible messages, oldest first.
		/// </summary>
		public List<string> GetCurInfos()
		{
			List<string> list = new List<string>();
			Queue<string>.Enumerator enumerator = this.curInfos.GetEnumerator();
			while (enumerator.MoveNext())
			{
				list.Add(enumerator.Current);
			}
			return list;
		}
	}
}
