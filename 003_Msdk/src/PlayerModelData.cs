/*
 * Holds one model part's name, tint color, replacement mesh path and material path.
 */
using UnityEngine;

public class PlayerModelData
{
    public string PartName;
    public Color Color;
    public string ReplaceMeshModelPah;
    public string MaterailPath;
}
