using UnityEngine;

/// <summary>
/// The blink of the player model's eyes: a component of the player prefab, which the battle and
/// the PvP scene switch off or remove. The model and its eye art are not in the repository, so it
/// has nothing to animate.
/// </summary>
public class PlayerWink : MonoBehaviour
{
}
