// Stand-in for NGUI's UIAtlas: the texture atlas that sprites name. The atlas art is not in the
// repository, so it holds no sprite data; sprites keep the atlas and sprite names they are given.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
