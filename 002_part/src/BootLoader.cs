/*
 * Sets global runtime options once at startup, writes the build channel to a file if none exists
 * yet, and moves to the "Init" scene once this scene has run for more than half a second.
 */
using UnityEngine;
using System;
using System.IO;

public class BootLoader : MonoBehaviour
{
    void Awake()
    {

		GameSystem.ShopShowFlag = 1;
		// Seeds Unity's random generator from the current tick count, keeping only the low 32 bits
		// of the cast value.
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        if (Time.timeScale <= 0)
        {
            Debug.LogWarning("Time.timeScale value is 0, fixed it to 1.0");
            Time.timeScale = 1;
        }
        Holoville.HOTween.HOTween.Init(true, true, true);
		QualitySettings.vSyncCount = 1;
		QualitySettings.masterTextureLimit = 0;
		ToText(BuiltInfo.Channel);
    }

 	public void ToText(string  marks)
	{
		if(marks == null || marks.Length == 0)
		{
			return;
		}
		String path = UnityEngine.Application.persistentDataPath;
		if(path == null || Application.persistentDataPath.Length <= 1)
		{
			return;
		}
		String fileName = path + "/mark.txt";
		Debug.Log("access path:"+fileName);
		StreamWriter sw;
		FileInfo fi;
		try
		{
			fi = new FileInfo(fileName);
		}catch(Exception e){
			Debug.Log("ToText Exception:"+e.ToString());
			return;
		}
		// An existing mark.txt is left as it is, so the channel written first is kept.
		if (!fi.Exists) {
			sw = fi.CreateText();
			sw.WriteLine (marks);
			sw.Close ();
			sw.Dispose ();
		}
	}
	
    void Update()
    {
		// Checked each frame, so the load is requested as soon as 0.5 seconds have passed.
		if (Time.timeSinceLevelLoad > 0.5f) {
			Application.LoadLevel("Init");
		}
    }
}
