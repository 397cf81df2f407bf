/*
 * Shared float constants for input timing limits, including -1 as the unpressed marker.
 */
using UnityEngine;

public class InputPredefine 
{
    public const float m_unpressedTime = -1f;
    public const float m_shiftComTimeLimit = 0.4f;
    public const float m_delAccComTimeLimit = 0.4f;
    public const float m_skillComTimeLimit = 0.2f;
    public const float m_dirAllUpTimeLimit = 0.4f;
    public const float m_maxIntervalTime = 0.1f;
}
