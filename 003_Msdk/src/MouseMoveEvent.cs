/*
 * Turns single-finger touch drags into stepped movement callbacks, one per axis. A touch that
 * begins sets the anchor position, clears the remainders and decides whether this drag may move at
 * all. Each Moved frame stores the offset from the anchor once it reaches the axis's minimum pixel
 * distance, then moves the anchor to the current position. Every Update first hands out at most
 * one step per axis from that stored offset. SetWorldCamera separately computes world units per
 * screen pixel, which callers read through GetOnePixelX/Y.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 指定分辨率下 鼠标拖拽的像素下的转换
/// </summary>
public class MouseMoveEvent
{
	private float m_lastMousePosX;
	private float m_deltaDisX;
	private float m_remainMoveX;

	private float m_lastMousePosY;
	private float m_deltaDisY;
	private float m_remainMoveY;

	private Action<float> m_moveXEvent;
	private Action<float> m_moveYEvent;

    /// <summary>
    /// Stays (1,1,1) until SetWorldCamera is given a camera.
    /// </summary>
    private Vector3 m_onePixelValue = Vector3.one;

	UICamera m_camera;
    //接受移动事件的界面是否可以通过点击UI进行移动   false表示不可以   true表示点击UI可以移动
	bool m_clickUIMove = true;
	/// <summary>
	/// Decided once per touch in InitStartPos. When false, Moved frames store nothing.
	/// </summary>
	bool m_needMove = true;

	//UI白名单 白名单上的UI 由m_isColliderMove决定点击是否可以move
	List<string> m_colliderNameList;
	bool m_isColliderMove;

	/// <summary>
	/// 设置相机 主要是用来做  像素<->世界坐标的转换
	/// </summary>
	/// <param name="camera"></param>
	public void SetWorldCamera(Camera camera){
		m_onePixelValue = Vector3.one;
		if (camera != null) {
			// Projects the world origin and the point (1,1,1) to the screen; the difference is the
			// pixel span of one world unit on each axis.
			Vector3 beg = camera.WorldToScreenPoint(Vector3.zero);
			Vector3 end = camera.WorldToScreenPoint(Vector3.one);
			Vector3 testend = end - beg;
			m_onePixelValue = new Vector3(
				GetOnePixelValue(testend.x),
				GetOnePixelValue(testend.y),
				GetOnePixelValue(testend.z));
		}
	}

	/// <summary>
	/// 设置是否点击UI可以移动   
	/// </summary>
	/// clickUIMove 打开或关闭touchmove
	public void SetClickUIMove(bool clickUIMove, List<string> colliderNameList, bool isColliderMove = true){
		m_isColliderMove = isColliderMove;
		m_clickUIMove = clickUIMove;
		m_colliderNameList = colliderNameList;
	}

	bool CheckClickUICanMove(){
		bool result = true;
		if (!m_clickUIMove) {
			// The touch counts as on UI only if the hovered object sits on the layer named "UI".
			bool isOnUI = UICamera.Raycast (Input.mousePosition) && UICamera.hoveredObject != null && UICamera.hoveredObject.transform.gameObject.layer == LayerMask.NameToLayer ("UI");
			if (isOnUI) {//触摸了UI
				if (m_colliderNameList == null || m_colliderNameList.Count == 0) {//没有设置白名单 触摸UI上 不能move
					result = false;
				} else {//有白名单 只有白名单上的UI才可能move
					if (m_colliderNameList.Contains (UICamera.hoveredObject.name)) {//在白名单上 由m_isColliderMove决定
						// With the default isColliderMove = true, a whitelisted UI also blocks
						// movement; passing false lets it move.
						result = !m_isColliderMove;
					} else {
						result = false;
					}
				}
			}
		}
        return result;
	}

	/// <summary>
	/// 获取手势一个像素y 转换为 世界坐标的值
	/// </summary>
	public float GetOnePixelY(){
		return m_onePixelValue.y;
	}

	/// <summary>
	/// 获取手势一个像素x 转换为 世界坐标的值
	/// </summary>
	public float GetOnePixelX(){
		return m_onePixelValue.x;
	}

	float GetOnePixelValue(float delta){
		// A zero span returns 1 instead of dividing by zero. Otherwise, a span of 50 pixels gives
		// 0.02.
		if (delta == 0) {
            return 1.0f;
		}
		return Mathf.Abs(1 / delta);
	}

	/// <summary>
	/// 设置 水平移动 达到 x 移动相应最小距离就回调 向外传 转换为世界坐标的值
	/// </summary>
	public void SetMoveXEvent(Action<float> callBack, float minDisPixel){
		m_moveXEvent = callBack;
		m_deltaDisX = minDisPixel;
	}

	/// <summary>
	/// 设置 垂直移动 达到 y 移动相应最小距离就回调 向外传 转换为世界坐标的值
	/// </summary>
	public void SetMoveYEvent(Action<float> callBack, float minDisPixel){
		m_moveYEvent = callBack;
		m_deltaDisY = minDisPixel;
	}

	/// <summary>
	/// Runs before the touch is read, so an offset stored this frame is paid out starting next
	/// Update.
	/// </summary>
	void CheckNeedMove(){//每帧检查是否需要move
		if (m_moveXEvent != null) {
			if (CheckAbsMaxValue (m_remainMoveX, m_deltaDisX)) {
				m_moveXEvent (MoveOpr (ref m_remainMoveX, m_deltaDisX));
			}
		}
		if (m_moveYEvent != null) {
			if (CheckAbsMaxValue (m_remainMoveY, m_deltaDisY)) {
				m_moveYEvent (MoveOpr (ref m_remainMoveY, m_deltaDisY));
			}
		}
	}

	void SetMoveValue(Vector3 curPos){
        if (m_needMove) {
			if (m_moveXEvent != null) {
				float deltaX = curPos.x - m_lastMousePosX;
				// Offsets below the minimum keep the old anchor, so small moves add up until they
				// cross the threshold.
				if(CheckAbsMaxValue(deltaX, m_deltaDisX)){
					// The remainder is overwritten, not added to. Any part not yet paid out is
					// replaced by the new offset.
					m_remainMoveX = deltaX;
					m_lastMousePosX = curPos.x;
				}
			}
			if (m_moveYEvent != null) {
				float deltaY = curPos.y - m_lastMousePosY;
				if(CheckAbsMaxValue(deltaY, m_deltaDisY)){
					m_remainMoveY = deltaY;
					m_lastMousePosY = curPos.y;
				}
			}
        }
    }

    /// <summary>
    /// Takes one step toward zero out of remain and returns the signed step. With a step of 10 and
    /// a remainder of 25, successive calls return 10 and 10 and leave 5, which is below the
    /// threshold.
    /// </summary>
    float MoveOpr(ref float remain,float delta){
		int dir = 1;
		if (remain < 0) {
			dir = -1;
		}
		remain = remain - dir * delta;
		return dir * delta;
	}

	/// <summary>
	/// 检查绝对值大值
	/// </summary>
	bool CheckAbsMaxValue(float value1, float value2 ){
		// Uses >=, so a minimum of 0 always passes and the callback receives 0 every frame.
		return Mathf.Abs(value1) >= Mathf.Abs(value2);
	}

	//初始化刷新各个变量
	void InitStartPos(Vector3 curPos){
		m_lastMousePosX = curPos.x;
		m_lastMousePosY = curPos.y;
		m_remainMoveX = 0f;
		m_remainMoveY = 0f;
		m_needMove = CheckClickUICanMove();
    }

	public void Update(){
		CheckNeedMove();

		// Only a single-finger touch is handled; multi-touch frames are ignored.
		if(Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began){
			InitStartPos(Input.GetTouch(0).position);
		}
		if (Input.touchCount == 1 && Input.GetTouch (0).phase == TouchPhase.Moved) {
			SetMoveValue(Input.GetTouch (0).position);
		}
	}
}
