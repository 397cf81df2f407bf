/*
 * Asset that holds a serialized array of strings.
 */
using UnityEngine;

[System.Serializable]
public class StringListScriptableObject : ScriptableObject {

	public string[] Content;
}
