/*
 * Combines four directional inputs into a single eight-way BtnDir, or ALL_UP when no direction is
 * active. Each direction holds a float that counts as active while positive; the property setters
 * turn zero or negative values into -1. GetCurrentPressedDir resolves each opposing pair by
 * choosing the larger value, then pairs the vertical and horizontal results. GetBtnDir wraps that
 * and reports only changes since the last reported direction. While input is switched off,
 * GetBtnDir reports ALL_UP.
 */
using UnityEngine;

public class DirMsgInfo {
	private enum UpDownType : byte {
		NONE = 0,
		UP = 1,
        DOWN = 2,
	}

	private enum RightLeftType : byte {
		NONE = 0,
		RIGHT = 1,
		LEFT = 2,
	}

	private float m_upMsgTime;
	private float m_downMsgTime;
	private float m_leftMsgTime;
	private float m_rightMsgTime;	
	/// <summary>
	/// These public copies are set only by the property setters. ClearDirMsgDate does not reset
	/// them, so after a clear they keep the last value set through a property.
	/// </summary>
	public float m_upMsgLastTime;
	public float m_downMsgLastTime;
	public float m_leftMsgLastTime;
	public float m_rightMsgLastTime;
	private UpDownType m_btnUpDown;
	private RightLeftType m_btnRightLeft;
	private BtnDir m_btnDir;
	/// <summary>
	/// Last direction reported by GetBtnDir. It is used to detect changes.
	/// </summary>
	private BtnDir m_lastBtnDir;
	private bool m_isInputOn;

	public DirMsgInfo() {
		ClearDirMsgDate ();
		m_btnDir = BtnDir.ALL_UP;		
		m_btnUpDown = UpDownType.NONE;
		m_btnRightLeft = RightLeftType.NONE;
		m_lastBtnDir = BtnDir.ALL_UP;
		m_isInputOn = true;
	}

	public float UpMsgTime {
		get { return m_upMsgTime;}
		// Stores the value in both fields. Any value of zero or below becomes -1 in both, so
		// assigning 0 reads back as -1.
		set {
			m_upMsgTime = value;
			m_upMsgLastTime = value;
			if (m_upMsgTime <= 0) {				
				m_upMsgTime = -1;
                m_upMsgLastTime = -1;
			}
		}
	}

	public float DownMsgTime {
		get { return m_downMsgTime;}
		set {
			m_downMsgTime = value;
			m_downMsgLastTime = value;
			if (m_downMsgTime <= 0) {
				m_downMsgTime = -1;
                m_downMsgLastTime = -1;
			}
		}
	}

	public float RightMsgTime {
		get { return m_rightMsgTime;}
		set {
			m_rightMsgTime = value;
			m_rightMsgLastTime = value;
			if (m_rightMsgTime <= 0) {
				m_rightMsgTime = -1;
                m_rightMsgLastTime = -1;
			}
		}
	}

	public float LeftMsgTime {
		get { return m_leftMsgTime;}
		set {
			m_leftMsgTime = value;
			m_leftMsgLastTime = value;
			if (m_leftMsgTime <= 0) {				
				m_leftMsgTime = -1;
                m_leftMsgLastTime = -1;
			}
		}
	}

	/// <summary>
	/// This is edge-triggered: it returns true only when the direction differs from the previous
	/// call's direction. When it returns false, btnDir is left at 8.
	/// </summary>
	public bool GetBtnDir(out byte btnDir) {
		btnDir = 8;
		m_btnDir = GetCurrentPressedDir ();		
		// While input is off, ALL_UP is forced regardless of the stored times. The first call
		// after switching off therefore reports a release once.
		if (!m_isInputOn) {
			m_btnDir = BtnDir.ALL_UP;			
		}
		if (m_lastBtnDir != m_btnDir) {
			m_lastBtnDir = m_btnDir;
			btnDir = (byte)m_btnDir;
			return true;
		}
		return false;
	}

    public BtnDir GetCurrentPressedDir() {
		// The result is rebuilt from scratch on every call. If no direction is active, it stays
		// ALL_UP.
		m_btnDir = BtnDir.ALL_UP;
		m_btnUpDown = UpDownType.NONE;
		m_btnRightLeft = RightLeftType.NONE;
		if (this.UpMsgTime > 0) {
			m_btnUpDown = UpDownType.UP;
		}
		// Down beats up only with a strictly larger value. For example, up = 2 and down = 3 gives
		// DOWN, while equal values keep UP.
		if (this.DownMsgTime > 0 && this.DownMsgTime > this.UpMsgTime) {
			m_btnUpDown = UpDownType.DOWN;
		}
		if (this.RightMsgTime > 0) {
			m_btnRightLeft = RightLeftType.RIGHT;
		}
		// Left and right follow the same rule: left wins only with a strictly larger value than
		// right.
		if (this.LeftMsgTime > 0 && this.LeftMsgTime > RightMsgTime) {
			m_btnRightLeft = RightLeftType.LEFT;
		}
		// Names of the combined values: up+left gives LEFT_UP, down+right gives RIGHT_DOWN, and
		// down+left gives DOWN_LEFT.
		if (m_btnUpDown == UpDownType.UP) {//上
			if (m_btnRightLeft == RightLeftType.RIGHT) {//并右
				m_btnDir = BtnDir.UP_RIGHT;
			} else if (m_btnRightLeft == RightLeftType.LEFT) {//左
				m_btnDir = BtnDir.LEFT_UP;
			} else if (m_btnRightLeft == RightLeftType.NONE) {//上
				m_btnDir = BtnDir.UP;
			}
		} else if (m_btnUpDown == UpDownType.DOWN) {//下
			if (m_btnRightLeft == RightLeftType.RIGHT) {//右
				m_btnDir = BtnDir.RIGHT_DOWN;
			} else if (m_btnRightLeft == RightLeftType.LEFT) {//左
				m_btnDir = BtnDir.DOWN_LEFT;
			} else if (m_btnRightLeft == RightLeftType.NONE) {//下
				m_btnDir = BtnDir.DOWN;
			}
		} else if (m_btnUpDown == UpDownType.NONE) {//上下都没有
			if (m_btnRightLeft == RightLeftType.RIGHT) {//右
				m_btnDir = BtnDir.RIGHT;
			} else if (m_btnRightLeft == RightLeftType.LEFT) {//左
				m_btnDir = BtnDir.LEFT;
			}
		}
		return m_btnDir;
	}

	public void TurnInputDirOnorOff(bool bOn) {
		m_isInputOn = bOn;
		// Switching off clears all four times. Switching back on does not restore them, so
		// directions must be set again.
		if (!m_isInputOn) {
			ClearDirMsgDate();			
		}
	}

	/// <summary>
	/// Writes the private fields directly rather than through the setters, so the public *LastTime
	/// fields are left unchanged.
	/// </summary>
	public void ClearDirMsgDate(){
		m_upMsgTime = -1;
		m_downMsgTime = -1;
		m_rightMsgTime = -1;
		m_leftMsgTime = -1;
	}
}
