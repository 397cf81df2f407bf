/*
 * Maps country ids 1 to 5 to fixed colors, filled once by the static constructor before first use.
 * Other ids have no entry, so indexing the dictionary with them throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CountryColorMap
{
    public static Dictionary<int, Color> m_countryColorMap;
    static CountryColorMap()
    {
        m_countryColorMap = new Dictionary<int, Color>();
        // Each channel is the listed value divided by 256; for example, 83 / 256 ≈ 0.324.
        m_countryColorMap.Add(1, new Color(83.0f / 256.0f, 100.0f / 256.0f, 174f / 256f));
        m_countryColorMap.Add(2, new Color(83.0f / 256.0f, 133.0f / 256.0f, 85.0f / 256.0f));
        m_countryColorMap.Add(3, new Color(195.0f / 256.0f, 50.0f / 256.0f, 73f / 256.0f));
        m_countryColorMap.Add(4, new Color(112.0f / 256.0f, 92.0f / 256.0f, 154f / 256.0f));
        m_countryColorMap.Add(5, new Color(59.0f / 256.0f, 59.0f / 256.0f, 66f / 256.0f));
    }
}
