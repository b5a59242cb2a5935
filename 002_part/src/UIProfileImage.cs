/*
 * Shows a remotely cached profile texture over a default image using two child UITextures, Back
 * and Fore. Setting TextureName cancels any pending download and shows a cached texture at once.
 * Update keeps polling the cache and requests the file when it is missing; on completion, Fore
 * fades in over a quarter second before Back is hidden. OnDisable cancels an outstanding request.
 */
using UnityEngine;

public class UIProfileImage : MonoBehaviour
{
	private string _textureName;
	
	/// <summary>
	/// Nonzero while a cache request is pending; zero lets Update issue a new one.
	/// </summary>
	uint index = 0;
	
	public Texture2D defaultTexture;
	
	Texture2D lastAppliedTexture;
	
	UITexture back;
	UITexture fore;
	
	bool fadeIn = false;
	float fadeStartedTime;
	
	public string TextureName
	{
		get { return _textureName; }
		set
		{
			if (value != _textureName)
			{
				_textureName = value;
				fadeIn = false;
				if (index != 0)
				{
					CCRemoteFileCache.CancelRequest(index);
					index = 0;
				}
				if (string.IsNullOrEmpty(_textureName))
				{
					SetTexture(null, false);
				}
				else
				{
					Texture2D tex = CCRemoteFileCache.Get(_textureName);
					if (tex == null)
						SetTexture(null, false);
					else
					{
						SetTexture(tex, false);
					}
				}
			}
		}
	}
	
	bool PrepareChildren()
	{
		if (back == null)
		{
			back = transform.Find("Back").GetComponent<UITexture>();
			fore = transform.Find("Fore").GetComponent<UITexture>();
			back.transform.localPosition =  new Vector3(0, 0, -0.2f);
			fore.transform.localPosition = new Vector3(0, 0, -0.4f);
			
			back.gameObject.SetActive(true);
			fore.gameObject.SetActive(false);
		}
		
		return back != null && fore != null;
	}
	
	void Start()
	{
		SetTexture(null, false);
	}
	
	void Update()
	{
		if (!back.gameObject.activeSelf && !fore.gameObject.activeSelf)
		{
			SetTexture(null, false);
		}
		
		Texture2D tex = null;
		if (!string.IsNullOrEmpty(_textureName))
		{
			tex = CCRemoteFileCache.Get(_textureName);
			if (tex == null)
			{
				if (index == 0)
				{
					SetTexture(null, false);
					
					index = CCRemoteFileCache.Request(_textureName, TextureLoadingCompleted);
				}
			}
			else
			{
				CCRemoteFileCache.Touch(_textureName);
				SetTexture(tex, false);
			}
		}
		else
			SetTexture(null, false);
			
		
		
		if (fadeIn)
		{
			// Alpha reaches 1 after 0.25 s of real time; for example, 0.1 s in gives alpha 0.4.
			float elapsedTimePercentage = (Time.realtimeSinceStartup - fadeStartedTime) / 0.25f;
			if (elapsedTimePercentage < 1.0f)
			{
				fore.color = new Color(1, 1, 1, elapsedTimePercentage);
			}
			else
			{
				fadeIn = false;
				fore.color = Color.white;
				back.gameObject.SetActive(false);
			}
		}
	}
	
	void TextureLoadingCompleted(Texture2D tex)
	{
		index = 0;
		// While disabled, only index is cleared, so no fade starts.
		if (enabled)
			SetTexture(tex, true);
	}
	
	void SetTexture(Texture2D tex, bool fading)
	{
		if (!PrepareChildren())
			return;
		// Skipping a repeated texture keeps Update's per-frame calls from restarting the fade or
		// resetting alpha.
		if (tex == lastAppliedTexture)
			return;
		lastAppliedTexture = tex;
		
		if (tex == null)
		{
			back.gameObject.SetActive(true);
			back.mainTexture = defaultTexture;
			fore.gameObject.SetActive(false);
		}
		else
		{
			fadeIn = fading;
			if (fadeIn)
			{
				fadeStartedTime = Time.realtimeSinceStartup;
				back.gameObject.SetActive(true);
				fore.mainTexture = tex;
				fore.color = new Color(1, 1, 1, 0);
				fore.gameObject.SetActive(true);
			}
			else
			{
				back.gameObject.SetActive(false);
				fore.mainTexture = tex;
				fore.color = new Color(1, 1, 1, 1);
				fore.gameObject.SetActive(true);
			}
		}
	}
	
	void OnDisable()
	{
		if (index != 0)
		{
			CCRemoteFileCache.CancelRequest(index);
			index = 0;
		}
	}
}
