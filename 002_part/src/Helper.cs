/*
 * Static utilities used across the game: grid-to-world position formulas, a cached unit quad mesh,
 * camera letterboxing with optional bar cameras, downward physics probes that return the highest
 * floor, Spine model creation with a looping RUN animation, friend block-flag bits, text trimming,
 * a ban-list check, and time, random and easing math. The methods are independent of each other;
 * the only shared state is the lazily built plane mesh and the public direction vectors used by
 * the probes.
 */
using UnityEngine;

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

internal class Helper
{
	#region definition

	/// <summary>
	/// Built lazily by GetPlaneMesh and then returned to every caller, so all users share one Mesh
	/// instance.
	/// </summary>
	private static Mesh PLANE_MESH = null;

	public static Vector3 VEC3_ZERO = Vector3.zero;
	public static Vector3 VEC3_ONE = Vector3.one;
	public static Vector3 VEC3_DOWN = Vector3.down;
	public static Vector3 VEC3_RIGHT = Vector3.right;

	public static T CreateObject<T>(string name = "CreateObject") where T : Component
	{
		GameObject obj = new GameObject(name);
		if (obj != null)
		{
			return obj.AddComponent<T>();
		}
		return null;
	}

	public static T FindObject<T>(string name) where T : Component
	{
		GameObject obj = GameObject.Find(name);
		if (obj != null)
		{
			return obj.GetComponent<T>();
		}
		return null;
	}

	public static Vector3 ToWorld(Vector2 position)
	{
		return ToWorld((int)position.x, (int)position.y);
	}

	public static Vector3 ToWorld(int x, int y)
	{
		// Cells are 68 units apart in x and 59 in y, with y growing downward, and z drops by 1 per
		// row. Example: (1, 2) gives (-135.5, -300.5, -2.1).
		return new Vector3(-203.5f + x * 68, -182.5f - y * 59, -y - 0.1f);
	}

	public static Vector3 GetFarPosition(int x, int y)
	{
		// Uses a tighter 41.5 x spacing and a fixed z of 1; (2, 1) gives (-42.5, 391, 1).
		return new Vector3(-125.5f + x * 41.5f, 450.0f - y * 59, 1f);
	}

	public static Vector3 GetNearPosition(int x, int y)
	{
		// Same x grid as ToWorld but 50.5 units higher and at a fixed z of -1; (1, 2) gives
		// (-135.5, -250, -1).
		return new Vector3(-203.5f + x * 68, -132.0f - y * 59, -1f);
	}

	public static Mesh GetPlaneMesh()
	{
		// Builds a 1x1 quad centred at the origin in the XY plane, split along the top-right to
		// bottom-left diagonal, with UVs spanning the full texture.
		if (PLANE_MESH == null)
		{
			Vector3[] vertices = new Vector3[]
			{
				new Vector3(-0.5F, +0.5F, 0.0F),
				new Vector3(+0.5F, +0.5F, 0.0F),
				new Vector3(-0.5F, -0.5F, 0.0F),
				new Vector3(+0.5F, -0.5F, 0.0F)
			};

			int[] indices = new int[]
			{
				0, 1, 2,
				1, 3, 2,
			};

			Vector2[] uv = new Vector2[]
			{
				new Vector2(0, 1.0F),
				new Vector2(1.0F, 1.0F),
				new Vector2(0, 0),
				new Vector2(1.0F, 0)
			};

			var mesh = new Mesh();
			mesh.vertices = vertices;
			mesh.triangles = indices;
			mesh.uv = uv;
			mesh.RecalculateNormals();

			PLANE_MESH = mesh;
		}

		return PLANE_MESH;
	}

	public static void SetupResolutionUI_Size(float w, float h)
	{
		var obj = GameObject.Find("UI Root/Camera");
		if (obj != null)
		{
			var camera = obj.camera;
			if (camera != null)
			{
				SetupResolution_Size(w, h, camera);
			}
		}
	}
	public static void SetupResolution_Size(float w, float h, Camera camera)
	{
		// orthographicSize becomes the larger scale over the smaller, so it is never below 1.
		// Example: 1920x1080 against 1280x960 gives scl1 1.5, scl2 1.125 and a size of about 1.33.
		float scl1 = Screen.width * 1.0f / w;
		float scl2 = Screen.height * 1.0f / h;

		if (scl1 > scl2)
		{
			camera.orthographicSize = scl1/scl2;
		}
		else 	if (scl1 < scl2)
		{
			camera.orthographicSize = scl2/scl1;
		}
		else
		{
			camera.orthographicSize = 1f;
		}

		camera.rect = new Rect(0, 0, 1, 1);
	}

	public static void SetupResolutionUI(float w, float h, bool useBackScissor = true)
	{
		var obj = GameObject.Find("UI Root/Camera");
		if (obj != null)
		{
			var camera = obj.camera;
			if (camera != null)
			{
				SetupResolution(w, h, camera, useBackScissor);
				// Forces x and width back to the full screen, keeping only the vertical inset,
				// even though side bar cameras may already have been created.
				camera.rect = new Rect(0, camera.rect.y, 1, camera.rect.height);
			}
		}
	}

	public static void SetupResolutionUIWidth(float w, float h, bool useBackScissor = true)
	{
		var obj = GameObject.Find("UI Root/Camera");
		if (obj != null)
		{
			var camera = obj.camera;
			if (camera != null)
			{
				SetupResolutionWidth(w, h, camera, useBackScissor);
			}
		}
	}
	public static void SetupResolutionWidth(float w, float h, Camera camera, bool useBackScissor = true)
	{
		// Handles only the case where the screen is relatively taller than the design; otherwise
		// the camera is left untouched.
		var res = Resources.Load("Common/BackScissor");
		float mod_w = Screen.width / w;
		float mod_h = Screen.height / h;
		// 위아래가 짤림 
		if (mod_w < mod_h)
		{
			float a = (mod_h - mod_w) * 0.5f;
			a /= mod_h;
			camera.rect = new Rect(camera.rect.x, (Screen.height * a / Screen.height) + camera.rect.y * (1f - 2f * a), camera.rect.width, camera.rect.height * (1f - 2f * a));

			if (useBackScissor)
			{
				var bottomScissor = (GameObject)GameObject.Instantiate(res);
				bottomScissor.camera.rect = new Rect(0, 0, 1, (Screen.height * a / Screen.height));

				var topScissor = (GameObject)GameObject.Instantiate(res);
				topScissor.camera.rect = new Rect(0, (Screen.height - Screen.height * a) / Screen.height, 1, (Screen.height * a / Screen.height));
			}
		}
	}

	public static void SetupResolution(float w, float h, string path, bool useBackScissor = true)
	{
		var obj = GameObject.Find(path);
		if (obj != null)
		{
			var camera = obj.camera;
			if (camera != null)
			{
				SetupResolution(w, h, camera, useBackScissor);
			}
		}
	}

	/// <summary>
	/// Shrinks the viewport to a centred area with the design's w:h aspect and can fill the margins
	/// with two BackScissor prefab instances, each expected to carry a Camera. Equal scales change
	/// nothing, and each call that crops creates two new bar objects.
	/// </summary>
	public static void SetupResolution(float w, float h, Camera camera, bool useBackScissor = true)
	{
		var res = Resources.Load("Common/BackScissor");
		float mod_w = Screen.width / w;
		float mod_h = Screen.height / h;
		// 좌우가 짤림
		if (mod_w > mod_h)
		{
			// a is the fraction of screen width taken by each side bar. Example: 2560x1080 against
			// 1280x720 gives mod_w 2, mod_h 1.5 and a 0.125, leaving the middle 1920 px, which is
			// 1280 scaled by 1.5.
			float a = (mod_w - mod_h) * 0.5f;
			a /= mod_w;
			camera.rect = new Rect((Screen.width * a / Screen.width) + camera.rect.x * (1f - 2f * a), camera.rect.y, camera.rect.width * (1f - 2f * a), camera.rect.height);

			if (useBackScissor)
			{
				var leftScissor = (GameObject)GameObject.Instantiate(res);
				leftScissor.camera.rect = new Rect(0, 0, (Screen.width * a / Screen.width), 1);

				var rightScissor = (GameObject)GameObject.Instantiate(res);
				rightScissor.camera.rect = new Rect((Screen.width - Screen.width * a) / Screen.width, 0, (Screen.width * a / Screen.width), 1);
			}
		}
		// 위아래가 짤림 
		else if (mod_w < mod_h)
		{
			// Vertical mirror: 2048x1536 against 1280x720 gives a 0.125, leaving 1152 px of
			// height, which is 720 scaled by 1.6.
			float a = (mod_h - mod_w) * 0.5f;
			a /= mod_h;
			camera.rect = new Rect(camera.rect.x, (Screen.height * a / Screen.height) + camera.rect.y * (1f - 2f * a), camera.rect.width, camera.rect.height * (1f - 2f * a));

			if (useBackScissor)
			{
				var bottomScissor = (GameObject)GameObject.Instantiate(res);
				bottomScissor.camera.rect = new Rect(0, 0, 1, (Screen.height * a / Screen.height));

				var topScissor = (GameObject)GameObject.Instantiate(res);
				topScissor.camera.rect = new Rect(0, (Screen.height - Screen.height * a) / Screen.height, 1, (Screen.height * a / Screen.height));
			}
		}
	}

	public static StringReader LoadTextAsset(string path)
	{
		var textAsset = DownloadableAssets.Get<TextAsset>(path);
		return new StringReader(new StreamReader(new MemoryStream(textAsset.bytes)).ReadToEnd());
	}

	public static void SaveTextAsset(string path, string fileName, string text)
	{
		StreamWriter file = new StreamWriter(path + "/" + fileName, false, System.Text.Encoding.UTF8);
		file.Write(text);
		file.Close();
	}

	// return max height

	public static float CheckCollider(Vector3 pos1, Vector3 pos2, float radius, int layerMask, out RaycastHit hit)
	{
		float floory = -1000f;
		// Sweeps a capsule with end centres pos2 and pos1 downward for up to 520 units; on a miss,
		// -1000 is returned and hit is a default struct.
		if (Physics.CapsuleCast(pos2, pos1, radius, VEC3_DOWN, out hit, 520f, layerMask))
		{
			floory = hit.point.y;
		}
		else
		{
			hit = new RaycastHit();
		}
		return floory;
	}
	public static float CheckCollider(Vector3 pos, float term, int layerMask)
	{
		var x = pos.x;
		float floory = -1000f;
		// Three rays at x + term, x and x - term, each 500 long; the highest hit y wins, and -1000
		// means no ray hit.
		for (int i = 1; i > -2; --i)
		{
			pos.x = x + term * i;
			RaycastHit hit;
			if (Physics.Raycast(pos, VEC3_DOWN, out hit, 500f, layerMask))
			{
				if (floory < hit.point.y)
				{
					floory = hit.point.y;
				}
			}
		}
		return floory;
	}

	public static float CheckCollider(Vector3 pos, float term, int layerMask, out int hitLayer)
	{
		var x = pos.x;
		float floory = -1000f;
		// Stays -1 when nothing is hit; otherwise it holds the layer of the collider with the
		// highest point. These rays reach 520.
		hitLayer = -1;
		for (int i = 1; i > -2; --i)
		{
			pos.x = x + term * i;
			RaycastHit hit;
			if (Physics.Raycast(pos, VEC3_DOWN, out hit, 520f, layerMask))
			{
				if (floory < hit.point.y)
				{
					floory = hit.point.y;
					hitLayer = hit.collider.gameObject.layer;
				}
			}
		}
		return floory;
	}

	public static float CheckCollider(Vector3 pos, float term, int layerMask, out RaycastHit hit)
	{
		var x = pos.x;
		float floory = -1000f;
		hit = new RaycastHit();
		// Casts five rays from 2 terms right to 2 terms left; hit is the one that set the highest
		// floor.
		for (int i = 2; i > -3; i--)
		{
			pos.x = x + term * i;
			RaycastHit rayHit;
			if (Physics.Raycast(pos, VEC3_DOWN, out rayHit, 520f, layerMask))
			{
				if (floory < rayHit.point.y)
				{
					floory = rayHit.point.y;
					hit = rayHit;
				}
			}
		}
		return floory;
	}

	public static GameObject CreateUIFX(string name)
    {
        UnityEngine.Object prefab = Resources.Load("UI/FX/"+name);
        if (prefab != null)
        {            
            return (GameObject)GameObject.Instantiate(prefab);            
        }
        return null;
    }

	public static GameObject CreateCharacterModel(int sid)
	{
		SysTable.CHARACTER sys = SysTable.Get<SysTable.CHARACTER>(sid);
		// When the table has no row for sid, this fixed name is passed on, and the string overload
		// decides what gets built.
		string name = "____________________";
		if(sys != null)
		{
			name = sys.ModelName;
		}
		return CreateCharacterModel(name);
	}
	
	public static GameObject CreateCharacterModel(string name)
	{
		// A found asset loops RUN with its animated pose bound; otherwise Character_Silhouette is
		// instantiated and loops RUN without binding the pose.
		UnityEngine.Object asset = CCAssetReferenceSet.GetAsset(name);
		if (asset != null)
		{
			GameObject go = (GameObject)GameObject.Instantiate(asset);
			tk2dSpineAnimation anim = go.GetComponent<tk2dSpineAnimation>(); 
			anim.animationName = "RUN";
			anim.loop = true;
			anim.SetBindAnimatedPose(true);
			return go;
		}
		else
		{
			var prefab = GameObject.Instantiate(CCAssetReferenceSet.GetAsset("Character_Silhouette")) as GameObject;
			var anim = prefab.GetComponent<tk2dSpineAnimation>(); 
			anim.animationName = "RUN";
			anim.loop = true;
			return prefab;
		}
    }

	public static GameObject CreateCharacterModelFromInGame(string name)
	{
		UnityEngine.Object asset = Resources.Load ("Models/Characters/" + name);
		if (asset != null)
		{
			GameObject go = (GameObject) GameObject.Instantiate (asset);
			tk2dSpineAnimation anim = go.GetComponent<tk2dSpineAnimation> ();
			anim.animationName = "RUN";
			anim.loop = true;
			anim.SetBindAnimatedPose (true);
			return go;
		}
		return null;
	}

	public static GameObject CreateCandymonModel(int sid)
	{
		SysTable.PARTNER sys = SysTable.Get<SysTable.PARTNER>(sid);
		string name = "____________________";
		if(sys != null)
		{
			name = sys.ModelName;
		}
		return CreateCandymonModel(name);
	}
	
	public static GameObject CreateCandymonModel(string name)
	{
		// Unlike the character version, neither branch calls SetBindAnimatedPose; the fallback
		// asset is Partner_silhouette.
		UnityEngine.Object asset = CCAssetReferenceSet.GetAsset(name);
		if (asset != null)
		{
			GameObject go = (GameObject)GameObject.Instantiate(asset);
			tk2dSpineAnimation anim = go.GetComponent<tk2dSpineAnimation>(); 
			anim.animationName = "RUN";
			anim.loop = true;
			return go;
		}
		else
		{
			var prefab = GameObject.Instantiate(CCAssetReferenceSet.GetAsset("Partner_silhouette")) as GameObject;
			var anim = prefab.GetComponent<tk2dSpineAnimation>(); 
			anim.animationName = "RUN";
			anim.loop = true;
			return prefab;
		}
	}
	public static GameObject CreateCandymonModelFromInGame(string name)
    {
        UnityEngine.Object asset = Resources.Load("Models/Candymons/" + name);		
        if (asset != null)
        {
            GameObject go = (GameObject)GameObject.Instantiate(asset);          	
			tk2dSpineAnimation anim = go.GetComponent<tk2dSpineAnimation>(); 
			anim.animationName = "RUN";
			anim.loop = true;		
			return go;    
		}
		return null;
    }

	/// <summary>
	/// go must carry a tk2dSpineAnimation because it is used without a null check; speed scales
	/// playback and defaults to 1.
	/// </summary>
	public static void SetAnimation(GameObject go, string animationName, bool loop, float speed = 1)
	{
		tk2dSpineAnimation anim = go.GetComponent<tk2dSpineAnimation>(); 
		anim.animationName = animationName;
		anim.loop = loop;
		anim.animationSpeed = speed;
		anim.SetBindAnimatedPose(true);
	}


	public static Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		// Cubic Bernstein form: t 0 gives p0, t 1 gives p3, and t 0.5 gives (p0 + 3p1 + 3p2 + p3)
		// / 8.
		float u = 1f - t;
		float tSquared = t * t;
		float uSquared = u * u;
		float uCubed = uSquared * u;
		float tCubed = tSquared * t;
		return uCubed * p0 + 3f * uSquared * t * p1 + 3f * u * tSquared * p2 + tCubed * p3;
	}

	public static IEnumerator AutoUnspawnObject(GameObject go, float time)
	{
		yield return new WaitForSeconds(time);
		CCSys.Unspawn(go);
	}


	public static float GetFontWidth (UILabel label)
	{
		Vector2 relativeSize = label.relativeSize;
		int fontSize = label.font.size;
		return relativeSize.x * fontSize;
	}

	public static string GetClassIconName(string className)
	{
		if (className == "r") return "store_candymon_grade_r";
		if (className == "s") return "store_candymon_grade_s";
		if (className == "a") return "store_candymon_grade_a";
		if (className == "b") return "store_candymon_grade_b";
		if (className == "c") return "store_candymon_grade_c";
		if (className == "d") return "store_candymon_grade_d";
		return string.Empty;
	}

	public static void SetUILabelText(ref UILabel label, string text, int maxWidth)
	{
		label.lineWidth = maxWidth;
		label.maxLineCount = 1;
		label.text = text;

		// When the fitted single-line text differs from the input, the last visible character is
		// replaced by an ellipsis, and lineWidth is cleared so the result is not wrapped again.
		if(text != label.processedText)
		{
			label.text = label.processedText.Remove(label.processedText.Length - 1) + "...";
			label.lineWidth = 0;
		}
	}
	public static string Substring(string text, int length)
	{
		// Keeps length - 1 characters plus three dots, so "abcdef" with length 4 becomes "abc...";
		// length must be at least 1 when text is longer, or Substring throws.
		if(text.Length > length)
			return text.Substring(0, length - 1) + "...";

		return text;
	}

	public static bool IsMasking(byte data, int mask)
	{
		// True when data shares any bit with mask, so a multi-bit mask tests for at least one of
		// them.
		return (data & mask) == 0 ? false : true;
	}
	
	public static bool IsMasking(byte data, eFriendBlockType mask)
	{
		return IsMasking(data, (int) mask);
	}

	public static void SetFriendblocktype(ref byte data, eFriendBlockType type, bool value)
	{
		// Rebuilds the byte from zero: the bit for type takes value, the other four known bits are
		// copied from the old byte, and any other bits are dropped. Bits are BLOCK 0x01,
		// BLOCK_RECV 0x02, BLOCK_SEE 0x04, BLOCK_SEE_SEND 0x08 and BLOCK_SEE_RECV 0x10. Example:
		// 0x05 with BLOCK_RECV true becomes 0x07, and 0x25 with BLOCK false becomes 0x04.
		byte oldData = data;
		data = 0;
		
		if(type == eFriendBlockType.BLOCK)
		{
			if(value)
				data |= 0x01;
		}else if((oldData & 0x01) != 0)
			data |= 0x01;
		
		if(type == eFriendBlockType.BLOCK_RECV)
		{
			if(value)
				data |= 0x02;
		}else if((oldData & 0x02) != 0)
			data |= 0x02;
		
		if(type == eFriendBlockType.BLOCK_SEE)
		{
			if(value)
				data |= 0x04;
		}else if((oldData & 0x04) != 0)
			data |= 0x04;
		
		if(type == eFriendBlockType.BLOCK_SEE_RECV)
		{
			if(value)
				data |= 0x10;
		}else if((oldData & 0x10) != 0)
			data |= 0x10;
		
		if(type == eFriendBlockType.BLOCK_SEE_SEND)
		{
			if(value)
				data |= 0x08;
		}else if((oldData & 0x08) != 0)
			data |= 0x08;
	}

	public static void SetMyFriendblocktype(eFriendBlockType type, bool value)
	{
		byte result = Account.Instance.MyInfo.friendblocktype;
		
		SetFriendblocktype(ref result, type, value);
		
		Account.Instance.MyInfo.friendblocktype = result;
	}
	
	/// <summary>
	/// 카카오톡 메세지를 전송해야 할 친구인지를 체크 한다.
	/// </summary>
	/// <returns>[true : 전송 해야 함]</returns>
	/// <param name="friend">FriendInfo</param>
	public static bool IsSendKKOMessage(FriendInfo friend)
	{
		if(friend.kkafriend == 1 && !Helper.IsMasking(friend.friendblocktype, eFriendBlockType.BLOCK_RECV) && !Helper.IsMasking(friend.friendblocktype, eFriendBlockType.BLOCK_SEE_RECV))
			return true;
		
		return false;
	}
	
	public static bool IsShowPortrait(byte friendblocktype)
	{
		if(!Helper.IsMasking(friendblocktype, eFriendBlockType.BLOCK_SEE))
			return true;
		
		return false;
	}
	
	/// <summary>
	/// 상대방의 프로필 이미지를 보여 줘야 할 지 반환 합니다.
	/// </summary>
	/// <returns>[true면 보여줌]</returns>
	/// <param name="friend">Friend.</param>
	public static bool IsShowPortrait(FriendInfo friend)
	{
		// Unlike the byte overload, kkafriend 1 or Suid -1001 shows the portrait even when
		// BLOCK_SEE is set.
		if(!Helper.IsMasking(friend.friendblocktype, eFriendBlockType.BLOCK_SEE) || friend.kkafriend == 1 || friend.Suid == -1001L)
			return true;
	
		return false;
	}
	
	public static bool SameDay(DateTime d1, DateTime d2)
	{
		// Compares calendar fields only, ignoring time of day and DateTimeKind.
		bool rtn = true;

		if(d1.Year != d2.Year)
		{
			rtn = false;
		}
		else if(d1.Month != d2.Month)
		{
			rtn = false;
		}
		else if(d1.Day != d2.Day)
		{
			rtn = false;
		}

		return rtn;
	}
	
	public static bool SameDay(DateTime d)
	{
		return SameDay(d, DateTime.Now);
	}

	public static bool Contains(Vector3 min, Vector3 max, Vector3 center, Vector3 size)
	{
		if(Character.Self.Status.CandyTime <= 0)
			return false;
		
		// size is a half extent, as in DrawBox, and comparisons are strict, so boxes that only
		// touch do not count; z is ignored.
		if (min.x < center.x+size.x && max.x > center.x-size.x && max.y > center.y-size.y && min.y < center.y+size.y)
		{
			// center에 box 존재
			return true;
		}

		return false;
	}
	
	public static void DrawBoxMinMax(Vector3 min, Vector3 max, Color c)
	{
		// new Vector3(x, y) sets z to 0, so the outline lies in the XY plane whatever the inputs'
		// z.
		Debug.DrawLine(new Vector3(min.x, max.y), new Vector3(max.x, max.y), c);
		Debug.DrawLine(new Vector3(min.x, min.y), new Vector3(max.x, min.y), c);
		Debug.DrawLine(new Vector3(min.x, min.y), new Vector3(min.x, max.y), c);
		Debug.DrawLine(new Vector3(max.x, min.y), new Vector3(max.x, max.y), c);
	}
	
	public static void DrawBoxMinMax(Vector3 min, Vector3 max)
	{
		DrawBoxMinMax(min, max, Color.white);
	}
	public static void DrawBox(Vector3 center, Vector3 size)
	{
		Vector3 min = center - size;
		Vector3 max = center + size;
		DrawBoxMinMax(min, max, Color.white);
	}
	public static void DrawBox(Vector3 center, Vector3 size, Color c)
	{
		Vector3 min = center - size;
		Vector3 max = center + size;
		DrawBoxMinMax(min, max, c);
	}
	
	public static float HigherPowersInv(float t, float maxT, float A, float B)
	{
		// Ease-out from A to B: progress is capped at 1 and curved by 1 - (1 - p)^2. Example: t
		// 0.5 with maxT 1 returns A + 0.75 * (B - A).
		float time = Mathf.Min(t / maxT, 1.0f);
		time = 1 - (1.0f - time) * (1.0f - time);
		return B * time + A * (1-time);
	}

	public static string getOrderId()
	{
		System.TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0,0);
		// The fractional epoch seconds are formatted in the current culture before hashing, and
		// the first 24 characters of the digest are kept.
		string order_id_tmp = ts.TotalSeconds.ToString();
		string order_id = Encoders.Md5Sum(order_id_tmp);
		return order_id.Substring(0, 24);
	}

	public static bool checkName(string nickname)
	{
		StringReader sr = Helper.LoadTextAsset("Tables/ban");
		string line;
		bool check = false;
		// Every non-blank tab-separated token is a banned substring, matched case-sensitively. The
		// break exits only the token loop, so later lines are still read, but check never returns
		// to false.
		while ((line = sr.ReadLine())!=null) {
			line.Trim();
			var strs = line.Split(new char[]{'\t'});
			foreach (string s in strs) {
				if(s.Trim().Length == 0)
				{
					continue;
				}

				if (nickname.Contains(s.Trim())) {
					check = true;
						break;
					}
			}
		}
		return check;
	}
	
	public static int mRandomNumber (Dictionary<string,int> dic) 
	{
		int result = 0;
		int remainingWeight = 0;
		
		// Keys must run from "1" to "Count". Each step draws from 1 to the remaining weight, so
		// overall each key wins with probability weight / total. Example: {"1":2, "2":3} picks 1
		// on draws 1-2 (2 in 5), otherwise 2. An empty dictionary returns 0.
		for (int i = 1; i <= dic.Count; i++) {
			remainingWeight += dic[i.ToString ()];
		}
		
		for (int i = 1; i <= dic.Count; i++) {
			result = UnityEngine.Random.Range (1, remainingWeight + 1);
			if (result <= dic[i.ToString()]) {
				result = i;
				break;
			} else {
				remainingWeight -= dic[i.ToString()];
			}
		}
		
		return result;
	}

	public static double GetTimeStamp() {

		DateTime UTC = DateTime.UtcNow;
		
		System.TimeSpan span = UTC - new DateTime(1970, 1, 1, 0, 0, 0, 0);
		
		return span.TotalMilliseconds;
	}
	
	public static long GetSecTimeStamp() 
	{
		return System.Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
	}

	public static void Shuffle<T>(List<T> list)
	{
		// Fisher-Yates in place: position n swaps with a random index from 0 to n inclusive.
		System.Random rng = new System.Random();
		int n = list.Count;
		while (n > 1) {
			n--;
			int k = rng.Next(n + 1);
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}

	#endregion
}
