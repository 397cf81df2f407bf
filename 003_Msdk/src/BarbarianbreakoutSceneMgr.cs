/*
 * Moves a scene camera along x. Show finds the camera and two marker objects that bound its range,
 * then hooks drag input. Update must run each frame to drive the input handler. Drags move the
 * camera through MoveCamera, clamped to the markers' range, while CenterCityUI jumps to a fixed x
 * for a city.
 */
using UnityEngine;
using System.Collections.Generic;
public class BarbarianbreakoutSceneMgr 
{
    /// <summary>
    /// Fixed camera x per city id. Ids not listed leave the camera where it is, and these positions
    /// skip the min/max clamp.
    /// </summary>
    private Dictionary<int, float> viewCityCenterBarValue = new Dictionary<int, float>()
    {
        {1,669},
		{2,669},
		{3,537},
		{4,380},
		{5,185},
		{6,40},
		{7,-160},
    };
	private MouseMoveEvent m_mouseMoveEvent;
	private Transform cameraGo;
	private float maxX;
	private float minX;

    public BarbarianbreakoutSceneMgr()
    {
        m_mouseMoveEvent = new MouseMoveEvent();
    }

    public void CenterCityUI(int cityID)
    {
        if (viewCityCenterBarValue.ContainsKey(cityID) && cameraGo != null)
        {
            Vector3 pos = cameraGo.position;
            pos.x = viewCityCenterBarValue[cityID];
            cameraGo.position = pos;
        }
    }

    public void Show()
	{
		cameraGo = GameObject.Find("Camera").transform;
		GameObject posMinGo = GameObject.Find("CameraPosMin");
		minX = posMinGo.transform.position.x;
		GameObject posMaxGo = GameObject.Find("CameraPosMax");
		maxX = posMaxGo.transform.position.x;
		m_mouseMoveEvent.SetWorldCamera(cameraGo.GetComponent<Camera>());
		m_mouseMoveEvent.SetMoveXEvent(OnDragCameraMove, (maxX-minX)/(200*m_mouseMoveEvent.GetOnePixelX()));
		m_mouseMoveEvent.SetClickUIMove(false, new List<string>(), false);
	}
	private void OnDragCameraMove(float screeny)
	{
		float handLeng = m_mouseMoveEvent.GetOnePixelX() * 5f;
		float value = screeny * handLeng;
		MoveCamera(value);
	}
	public void Update() 
    {
		if (m_mouseMoveEvent != null)
		{
			m_mouseMoveEvent.Update();
		}
    }
	public void MoveCamera(float x)
	{
		float newValue = x;
		// Clamps the step to the range edge. For example, with x at 600, maxX 669 and a move of
		// 100, the step becomes 69 and x ends at 669.
		if (cameraGo.position.x + x > maxX)
		{
			newValue = maxX - cameraGo.position.x;
		}
		else if (cameraGo.position.x + x < minX)
		{
			newValue = minX - cameraGo.position.x;
		}
		cameraGo.position = cameraGo.position + new Vector3(newValue, 0, 0);
	}
}
