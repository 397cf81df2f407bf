/*
 * Static helpers for Unity scene objects, plus a chunked file writer, a serialization-based deep
 * copy and a character filter for names. Most helpers call themselves on each child through
 * transform.GetChild, so a setting reaches every descendant. GetSortingName looks only one level
 * down, and GetAttachNode walks the hierarchy with an explicit stack. ParticleSystemPause and
 * ParticleSystemPlay change the same trail and Animator state in opposite directions, so they work
 * as a pair. MatchName reads its allowed characters from a data map fetched through
 * TGLocalDataManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ProtoBuf;

using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;



public static class Code_Util
{
	/// <summary>
	/// Writes bytes to file in slices of eachBuff, flushing after each one; FileMode.Create
	/// replaces any existing file. With 10 bytes and eachBuff 4, the loop writes bytes 0–3 and 4–7
	/// and stops at pos 8 because 8 &gt; 6, and the tail writes the last 2. When eachBuff is at
	/// least the array length, a single write covers everything.
	/// </summary>
	public static void CopyFileFromBytes(byte[] bytes, string file, int eachBuff)
	{
		using(FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
		{
			int total = bytes.Length;
			if(eachBuff < total)
			{
				int pos = 0;
				byte[] buf = new byte[eachBuff];
				while(pos <= total - eachBuff)
				{
					Array.Copy(bytes, pos, buf, 0, eachBuff);
					fs.Write(buf, 0, eachBuff);
					fs.Flush();
					pos += eachBuff;
					
					fs.Position = pos;
				}
				
				// Holds the bytes left after the full slices, from 0 to eachBuff - 1; an exact
				// multiple leaves 0, and the tail write is then empty.
				int left = total - pos;
				Array.Copy(bytes, pos, buf, 0, left);
				fs.Write(buf, 0, left);
				fs.Flush();
			}
			else
			{
				fs.Write(bytes, 0, total);
				fs.Flush();
			}
			
			fs.Close();
		}
		
	}

	// deep copy
	public static object DeepCopy(object obj)
	{ 
		// Round-trips obj through BinaryFormatter in memory, so the result is a separate object
		// graph; every type reachable from obj must be serializable or Serialize throws. The seek
		// back to the start is needed because Serialize leaves the stream position at the end.
		MemoryStream M = new MemoryStream();
		BinaryFormatter B =new BinaryFormatter();
		B.Serialize(M, obj); 
		M.Seek(0, SeekOrigin.Begin);
		object retval = B.Deserialize(M); 
		M.Close();
		return retval; 
	}

	/// <summary>
	/// Mirrors an effect hierarchy, working on the children of obj but not obj itself. A child with
	/// a SpriteRenderer or Animator gets its local x scale negated, a child with a particle system
	/// turns 180 degrees about its local y axis, and any other child is searched in turn. Once a
	/// child is flipped, its own children are not visited.
	/// </summary>
	public static void FlipFX(UnityEngine.GameObject obj)
	{
		for(int i = 0; i < obj.transform.childCount; ++i)
		{
			GameObject go = obj.transform.GetChild(i).gameObject;
			if(go.GetComponent<SpriteRenderer>() != null || go.GetComponent<Animator>() != null)
			{
				Vector3 vec = obj.transform.GetChild(i).localScale;
				vec.x *= -1;
				obj.transform.GetChild(i).localScale = vec;
			}
			else if(go.particleSystem != null)
			{
				obj.transform.GetChild(i).localEulerAngles = new Vector3(obj.transform.GetChild(i).localEulerAngles.x, obj.transform.GetChild(i).localEulerAngles.y + 180, obj.transform.GetChild(i).localEulerAngles.z);
			}
			else
			{
				Code_Util.FlipFX(go);
			}
		}
	}
	//翻转X轴
	public static void FlipX(UnityEngine.GameObject obj)
	{		
		// Negating the x scale mirrors the object and, through the transform hierarchy, its
		// children too; a second call restores the original scale.
		Vector3 vec = obj.transform.localScale;
		vec.x *= -1;
		obj.transform.localScale = vec;
	}
	//翻转Y轴
	public static void FlipY(UnityEngine.GameObject obj)
	{		
		Vector3 vec = obj.transform.localScale;
		vec.y *= -1;
		obj.transform.localScale = vec;
		
	}
	//翻转
	public static void Rotate(UnityEngine.GameObject obj)
	{	
		// The rotation read here is overwritten on the next line, so the result is the rotation
		// turning Vector3.left onto Vector3.right whatever the earlier rotation was.
		Quaternion rot = obj.transform.localRotation;
		rot = Quaternion.FromToRotation(Vector3.left, Vector3.right);
		obj.transform.localRotation = rot;
		// Negates the local z of each direct child, so repeated calls toggle the children's depth
		// while the rotation stays the same.
		for(int i = 0; i < obj.transform.childCount; ++i)
		{
			Vector3 ve = obj.transform.GetChild(i).localPosition;
			ve.z *= -1;
			obj.transform.GetChild(i).localPosition = ve;
		}
	}
	/// <summary>
	/// Assigns mat to every SpriteRenderer in the hierarchy, obj included; objects without one are
	/// skipped, but their children are still visited.
	/// </summary>
	public static void SetSpriteMaterial(UnityEngine.GameObject obj, Material mat)
	{
		SpriteRenderer spriteComponent = obj.GetComponent<SpriteRenderer>();
		if(spriteComponent != null)
		{
			spriteComponent.material = mat;
		}
		for(int i = 0; i < obj.transform.childCount; ++i)
		{
			Code_Util.SetSpriteMaterial(obj.transform.GetChild(i).gameObject, mat);
		}

	}

	/// <summary>
	/// Replaces only the shader on each particle system renderer's material in the hierarchy, so
	/// the material's other settings stay as they were.
	/// </summary>
	public static void SetParticleShader(UnityEngine.GameObject obj, Shader shader)
	{
		ParticleSystem pse = obj.GetComponent<ParticleSystem>();
		if(pse != null)
		{
			pse.renderer.material.shader = shader;
		}
		for(int i = 0; i < obj.transform.childCount; ++i)
		{
			Code_Util.SetParticleShader(obj.transform.GetChild(i).gameObject, shader);
		}
	}


	/// <summary>
	/// Tints through each SpriteRenderer's material color, while SetSpriteAlpha below changes the
	/// renderer's own color; these are separate properties.
	/// </summary>
	public static void SetSpriteColor(UnityEngine.GameObject obj, Color color)
	{
		SpriteRenderer spriteComponent = obj.GetComponent<SpriteRenderer>();
		if(spriteComponent != null)
		{
			spriteComponent.material.color= color;
		}
		for(int i = 0; i < obj.transform.childCount; ++i)
		{
			Code_Util.SetSpriteColor(obj.transform.GetChild(i).gameObject, color);
		}
	}

	public static void SetSpriteAlpha(UnityEngine.GameObject obj, float fAlpha)
	{
		SpriteRenderer spriteComponent = obj.GetComponent<SpriteRenderer>();
		if(spriteComponent != null)
		{
			// Keeps the current RGB and replaces only alpha, so fading a hierarchy keeps each
			// sprite's own tint.
			Color color = new Color(spriteComponent.color.r, spriteComponent.color.g, spriteComponent.color.b, fAlpha);
			spriteComponent.color = color;
		}
		for(int i = 0; i < obj.transform.childCount; ++i)
		{
			Code_Util.SetSpriteAlpha(obj.transform.GetChild(i).gameObject, fAlpha);
		}	

	}

	/// <summary>
	/// Applies one sorting layer name to the particle, sprite, trail, mesh and skinned mesh
	/// renderers of obj and each descendant, so an effect built from mixed renderer types draws in
	/// one layer.
	/// </summary>
	public static void SetSortingLayer(UnityEngine.GameObject obj, string strSortingName)
	{
		if(obj.particleSystem != null)
		{
			obj.particleSystem.renderer.sortingLayerName = strSortingName;
		}
		SpriteRenderer spriteComponent = obj.GetComponent<SpriteRenderer>();
		if(spriteComponent != null)
		{
			spriteComponent.sortingLayerName = strSortingName;
		}
		TrailRenderer trailComponent = obj.GetComponent<TrailRenderer>();
		if(trailComponent != null)
		{
			trailComponent.sortingLayerName = strSortingName;
		}
		MeshRenderer meshComponent = obj.GetComponent<MeshRenderer>();
		if(meshComponent != null)
		{
			meshComponent.sortingLayerName = strSortingName;
		}
		SkinnedMeshRenderer skinnedComponent = obj.GetComponent<SkinnedMeshRenderer>();
		if(skinnedComponent != null)
		{
			skinnedComponent.sortingLayerName = strSortingName;
		}

		for(int i = 0; i < obj.transform.childCount; ++i)
		{
			Code_Util.SetSortingLayer(obj.transform.GetChild(i).gameObject, strSortingName);
		}
	}

	/// <summary>
	/// Same walk as SetSortingLayer; every renderer gets the same order, so any relative ordering
	/// between parts of the hierarchy is flattened.
	/// </summary>
	public static void SetSortingOrder(UnityEngine.GameObject obj, int order)
	{
		if(obj.particleSystem != null)
		{
			obj.particleSystem.renderer.sortingOrder = order;
		}
		SpriteRenderer spriteComponent = obj.GetComponent<SpriteRenderer>();
		if(spriteComponent != null)
		{
			spriteComponent.sortingOrder = order;
		}
		TrailRenderer trailComponent = obj.GetComponent<TrailRenderer>();
		if(trailComponent != null)
		{
			trailComponent.sortingOrder = order;
		}
		MeshRenderer meshComponent = obj.GetComponent<MeshRenderer>();
		if(meshComponent != null)
		{
			meshComponent.sortingOrder = order;
		}
		SkinnedMeshRenderer skinnedComponent = obj.GetComponent<SkinnedMeshRenderer>();
		if(skinnedComponent != null)
		{
			skinnedComponent.sortingOrder = order;
		}
		for(int i = 0; i < obj.transform.childCount; ++i)
		{
			Code_Util.SetSortingOrder(obj.transform.GetChild(i).gameObject, order);
		}
	}
	/// <summary>
	/// Returns the first sorting layer found, checking obj and then its direct children in index
	/// order; at each object a particle system wins over a SpriteRenderer. Deeper descendants are
	/// not searched, and an empty string is returned when nothing matches.
	/// </summary>
	public static string GetSortingName(GameObject obj)
	{
		if(obj.particleSystem != null)
		{
			return obj.particleSystem.renderer.sortingLayerName;
		}
		SpriteRenderer spriteComponent = obj.GetComponent<SpriteRenderer>();
		if(spriteComponent != null)
		{
			return spriteComponent.sortingLayerName;
		}
		for(int i = 0; i < obj.transform.childCount; ++i)
		{
			Transform child = obj.transform.GetChild(i);
			if(child.gameObject.particleSystem != null)
			{
				return child.gameObject.particleSystem.renderer.sortingLayerName;
			}
			else
			{
				SpriteRenderer s = child.gameObject.GetComponent<SpriteRenderer>();
				if(s != null)
				{
					return s.sortingLayerName;
				}
			}
			
		}

		return string.Empty;
	}

	/// <summary>
	/// Stops every particle system in the hierarchy and hides the renderer of each object that has
	/// a SpriteRenderer and whose name is in strNameList. Nothing is destroyed here. Names must
	/// match exactly, because List.Contains compares whole strings.
	/// </summary>
	public static void DelayDestoryFX(GameObject obj, List<string> strNameList)
	{
		if(obj.particleSystem != null)
		{
			obj.particleSystem.Stop();
		}
		if(strNameList.Contains(obj.name) )
		{
			SpriteRenderer spriteComponent = obj.GetComponent<SpriteRenderer>();
			if(spriteComponent != null)
			{
				obj.renderer.enabled = false;
			}
		}

		for(int i = 0; i < obj.transform.childCount; ++i)
		{
			Transform child = obj.transform.GetChild(i);
			DelayDestoryFX(child.gameObject, strNameList);
		}
	}
	//暂停特效
	public static void ParticleSystemPause(GameObject fxObj)
	{
		// Pauses particles, disables Animators and multiplies each trail's time by 1000 so that
		// existing trail segments stay visible. ParticleSystemPlay divides the time back, so calls
		// must alternate: two pauses followed by one play leave a trail time 1000 times its
		// original value.
		if(fxObj.particleSystem != null)
		{
			fxObj.particleSystem.Pause();
		}

		TrailRenderer trail = (TrailRenderer)fxObj.GetComponent<TrailRenderer>();
		if(trail != null)
		{
			trail.time *= 1000;
		}

		Animator anim = (Animator)fxObj.GetComponent<Animator>();
		if(anim != null)
		{
			anim.enabled = false;
		}
		// recursion child
		for (int i = 0; i < fxObj.transform.childCount; ++i)
		{
			Transform child = fxObj.transform.GetChild(i);
			Code_Util.ParticleSystemPause(child.gameObject);
		}

	}
	//播放特效
	public static void ParticleSystemPlay(GameObject fxObj)
	{
		// Reverses ParticleSystemPause across the hierarchy: resumes particles, divides trail time
		// by 1000 and enables every Animator, including ones that were disabled for other reasons.
		if(fxObj.particleSystem != null)
		{
			fxObj.particleSystem.Play();
		}

		TrailRenderer trail = (TrailRenderer)fxObj.GetComponent<TrailRenderer>();
		if(trail != null)
		{
			trail.time /= 1000;
		}
        
		Animator anim = (Animator)fxObj.GetComponent<Animator>();
		if(anim != null)
		{
			anim.enabled = true;
		}
		// recursion child
		for (int i = 0; i < fxObj.transform.childCount; ++i)
		{
			Transform child = fxObj.transform.GetChild(i);
			Code_Util.ParticleSystemPlay(child.gameObject);
		}

	}

	/// <summary>
	/// Finds an object by exact name with a depth-first search on a list used as a stack. obj is
	/// checked first. Children are pushed in index order and popped from the end, so the last
	/// child's branch is searched before the others. When nothing matches, obj is returned rather
	/// than null.
	/// </summary>
	public static GameObject GetAttachNode(GameObject obj, string name)
	{
		GameObject tobj;
		List<GameObject> stackStart = new List<GameObject>();
		stackStart.Add(obj);
		while (stackStart.Count > 0)
		{
			tobj = stackStart[stackStart.Count - 1];
			stackStart.RemoveAt(stackStart.Count - 1);
			
			if (tobj.name.Equals(name))
			{
				return tobj;
			}
			
			for (int i = 0; i < tobj.transform.childCount; ++i)
			{
				Transform chtrans = tobj.transform.GetChild(i);
				stackStart.Add(chtrans.gameObject);
			}
		}
		return obj;
	}

	public static TweenPosition TweenPos(GameObject tweenObj, Vector3 worldPosition)
    {
        // Gets the local position that corresponds to worldPosition by moving the object there,
        // reading localPosition, and then putting it back before the tween starts.
        Vector3 oldPosition = tweenObj.transform.localPosition;
        
        tweenObj.transform.position = worldPosition;
        
        Vector3 vector = tweenObj.transform.localPosition;
        
        tweenObj.transform.localPosition = oldPosition;
        
        // z is set to 0, so the tween moves only in the local x–y plane.
        vector = new Vector3(vector.x, vector.y, 0);
        
        // Tweens over 0.5 seconds. worldSpace false makes the target a local position, which
        // matches how the vector was computed.
        TweenPosition pos = TweenPosition.Begin(tweenObj, 0.5f, vector);
        pos.worldSpace = false;
        
        return pos;
    }
	//接近整数的分量取整
	public static Vector3 FormateVec3(Vector3 original)
	{
		// Each component is snapped on its own by FormateFloat; the Vector3.one starting value is
		// always overwritten.
		Vector3 result = Vector3.one;
		float tempX = Code_Util.FormateFloat(original.x);
		float tempY = Code_Util.FormateFloat(original.y);
		float tempZ = Code_Util.FormateFloat(original.z);
		result = new Vector3(tempX, tempY, tempZ); 
		return result;
	}

	/// <summary>
	/// Snaps a value to a whole number when it lies within 0.1 of one, and otherwise returns it
	/// unchanged. For 2.95 the ceiling 3 is 0.05 away, giving 3. For 2.05 the ceiling is 0.95 away,
	/// but the floor 2 is 0.05 away, giving 2. A value of 2.5 stays 2.5, and -2.05 becomes -2
	/// through its ceiling.
	/// </summary>
	private static float FormateFloat(float original)
	{
		float tempZ = original;	
		tempZ = (Mathf.Abs(original - Mathf.Ceil(original)) <= 0.1f) ? Mathf.Ceil(original) : original;	
		tempZ = (Mathf.Abs(tempZ - Mathf.Floor(tempZ)) <= 0.1f) ? Mathf.Floor(tempZ) : tempZ; 
		return tempZ;
	}
	/// <summary>
	/// 添加子物体
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="go">Child.</param>
	public static GameObject AddChild(GameObject parent, GameObject go)
	{
		// Reparents go under parent with a reset local transform, so it sits at the parent's
		// origin with no added rotation or scale. Only go's own layer is copied, not its
		// descendants'. If either argument is null, go is returned untouched.
		if(go != null && parent != null)
		{	
			Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
		}
		return go;
	}
	/// <summary>
	/// 设置物体为该层
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="layer">Layer.</param>
	public static void SetLayer(GameObject go, int layer)
	{
		// Negative layers are ignored. Otherwise go and every descendant get the layer, inactive
		// ones included because of the true argument. GetComponentsInChildren also returns go's
		// own Transform, so go is set again inside the loop.
		if(layer >= 0)
		{
			if(go != null)
			{
				go.layer = layer;

				Transform[] tranls = null;
				tranls = go.GetComponentsInChildren<Transform>(true);
				if(tranls != null)
				{
					for(int i = 0; i < tranls.Length; ++i)
					{
						tranls[i].gameObject.layer = layer;
					}	
				}
				
			}
		}
	}

    public static void Swap<T>(T src, T dst)
    {
        T tmp = src;
        src = dst;
        dst = tmp;
    }
	
	/// <summary>
	/// Returns true only if every character of name is allowed. Characters with codes outside
	/// 0x4E00–0x9FFF always pass, and those inside pass only if one of the five matchChars strings
	/// contains them. An empty name passes, a list without exactly five entries fails the check,
	/// and the first rejected character returns false at once. For "ab" both characters fall
	/// outside the range, so the result is true.
	/// </summary>
	public static bool MatchName(string name)
	{
		if(name.Length == 0)
			return true;
		bool isValidChar = false;
        MatchNameDataMap d = TGLocalDataManager.GetLocalDataMap<MatchNameDataMap>();
        List<MatchNameData> list = null;
        if (d != null)
        {
            list = d.matchNameDataList;
        }

		if(list.Count != 5)
			return false;
		char[] carr1 = list[0].matchChars.ToCharArray();
		char[] carr2 = list[1].matchChars.ToCharArray();
		char[] carr3 = list[2].matchChars.ToCharArray();
		char[] carr4 = list[3].matchChars.ToCharArray();
		char[] carr5 = list[4].matchChars.ToCharArray();
		char[] str = name.ToCharArray();
		for(int i = 0;i<str.Length;i++)
		{
			if(str[i]<0x4E00 || str[i] > 0x9FFF)
			{
				isValidChar = true;
			}	
			else
			{
				if(CheckString(carr1, str[i]))
				{
					isValidChar = true;
				}
				else if(CheckString(carr2, str[i]))
				{
					isValidChar = true;
				}
				else if(CheckString(carr3, str[i]))
				{
					isValidChar = true;
				}
				else if(CheckString(carr4, str[i]))
				{
					isValidChar = true;
				}
				else if(CheckString(carr5, str[i]))
				{
					isValidChar = true;
				}
				else
				{
					isValidChar = false;
				}
				
			}
			if(!isValidChar)
			{
				return isValidChar;
			}	
		}
		return isValidChar;
	}
	
	/// <summary>
	/// Linear scan that reports whether c occurs anywhere in chars; scanning continues after a
	/// match, and an empty array gives false.
	/// </summary>
	private static bool CheckString(char[] chars, char c)
	{
		bool isValid = false;
		for(int i = 0;i<chars.Length;i++)
		{
			if(chars[i] == c)
				isValid = true;
		}
		return isValid;
	}
}
