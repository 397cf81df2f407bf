/*
 * Holds camera placements as a list of position, rotation and field of view. The list is seeded
 * with two built-in entries, and SetMapCsv replaces it wholesale with the entries parsed from CSV
 * rows, kept in file order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

/// <summary>
/// One camera placement. The callers here build the rotation from Euler angles given in degrees.
/// </summary>
[Serializable]
public class CameraPara
{
    public CameraPara(Vector3 position,Quaternion rotation,float fov)
    {
        m_position = position;
        m_rotation = rotation;
        m_fov = fov;
    }
    public Vector3 m_position;
    public Quaternion m_rotation;
    public float m_fov;
}

public class TGCameraParaMap : ScriptableObject, LocalDataMapBase
{
    /// <summary>
    /// Starts with two defaults. Index 0 sits at (-2.5,1.5,2.5) with Euler angles (20,130,0) and
    /// fov 30; index 1 sits at (-2,1,0) with angles (25,90,0) and fov 50.
    /// </summary>
    public List<CameraPara> m_cameraParas = null;

    public TGCameraParaMap()
    {
        m_cameraParas = new List<CameraPara>();
        //add original camera property
        m_cameraParas.Add(new CameraPara(new Vector3(-2.5f, 1.5f, 2.5f), Quaternion.Euler(new Vector3(20f, 130.0f, 0.0f)),30f));
        m_cameraParas.Add(new CameraPara(new Vector3(-2f, 1f, 0), Quaternion.Euler(new Vector3(25.0f, 90.0f, 0.0f)),50));
    }

    public void SetMapCsv(string[] rows)
    {
        // Clearing first drops both default placements even if no valid row follows, so a
        // header-only file leaves the list empty.
        m_cameraParas.Clear();
        char splitComma = ',';
        if (rows.Length > 1)
        {
            // Columns are name,x,y,z,rotX,rotY,rotZ,fov. Column 0 is not read and columns past 7
            // are ignored. For example, any,-2,1,0,25,90,0,50 reproduces the second default.
            for (int i = 1; i < rows.Length; i++)
            {
                string[] atoms = rows[i].Split(splitComma);
                // A row with fewer than eight columns is logged and skipped. This includes an
                // empty trailing line, which splits into one column.
                if (atoms.Length > 7)
                {
                    float x = 0;
                    float y = 0;
                    float z = 0;
                    float rotx = 0;
                    float roty = 0;
                    float rotz = 0;
                    float fov = 0;
                    // float.TryParse here uses the invariant culture, so the decimal separator
                    // is always a period.
                    if (float.TryParse(atoms[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                    {
                        if (float.TryParse(atoms[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                        {
                            if (float.TryParse(atoms[3], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
                            {
                                if (float.TryParse(atoms[4], NumberStyles.Float, CultureInfo.InvariantCulture, out rotx))
                                {
                                    if (float.TryParse(atoms[5], NumberStyles.Float, CultureInfo.InvariantCulture, out roty))
                                    {
                                        if (float.TryParse(atoms[6], NumberStyles.Float, CultureInfo.InvariantCulture, out rotz))
                                        {
                                            if (float.TryParse(atoms[7], NumberStyles.Float, CultureInfo.InvariantCulture, out fov))
                                            {
                                                // Quaternion.Euler takes the three angles in
                                                // degrees.
                                                CameraPara cp = new CameraPara(new Vector3(x,y,z),Quaternion.Euler(new Vector3(rotx,roty,rotz)),fov);
                                                m_cameraParas.Add(cp);
                                            }
                                            else
                                            {
                                                EldaRaCore.LogError("Debug  :atoms[7]:  " + atoms[7]);
                                            }

                                        }
                                        else
                                        {
                                            EldaRaCore.LogError("Debug  :atoms[6]:  " + atoms[6]);
                                        }
                                    }
                                    else
                                    {
                                        EldaRaCore.LogError("Debug  :atoms[5]:  " + atoms[5]);
                                    }

                                }
                                else
                                {
                                    EldaRaCore.LogError("Debug  :atoms[4]:  " + atoms[4]);
                                }


                            }
                            else
                            {
                                EldaRaCore.LogError("Debug  :atoms[3]:  " + atoms[3]);
                            }

                        }
                        else
                        {
                            EldaRaCore.LogError("Debug  :atoms[2]:  " + atoms[2]);
                        }


                    }
                    else
                    {
                        EldaRaCore.LogError("Debug  :atoms[1]:  " + atoms[1]);
                    }
                }
                else
                {
                    EldaRaCore.LogError("Debug  :atoms.Length:  " + atoms.Length);
                }
            }
        }
        else
        {
            // This branch is reached when the input has no data row after the header.
            EldaRaCore.LogError("Debug  :rows.Length:  " + rows.Length);

        }


    }
}
