/*
 * Scene-persistent singleton that builds alert popups from the Resources prefab UI/AlertLayer,
 * placed under the camera at SRAlert/Camera.
 */
using UnityEngine;

public class SRAlertManager : MonoBehaviour 
{
    private static SRAlertManager instance;
    public static SRAlertManager Instance
    {
        get
        {
            return instance;
        }       
    }

    void Awake() 
    {
        if (instance != null && instance != this )
        {
            // Only the duplicate component is destroyed, so the first instance stays the single
            // one.
            Destroy(this);
            return;
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
	}
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void ShowAlert(string contecttext, string titletext = "")
    {
        Camera nguiCamera = GameObject.Find("SRAlert/Camera").camera;

        UnityEngine.Object alertPrefab = Resources.Load("UI/AlertLayer");
        GameObject alertLayer = Instantiate(alertPrefab) as GameObject;
        // Parenting under the camera and then resetting scale and position puts the popup at the
        // camera's center at the prefab's own size.
        alertLayer.transform.parent = nguiCamera.gameObject.transform;
        alertLayer.transform.localScale = Vector3.one;
        alertLayer.transform.localPosition = Vector3.zero;
        SRAlert sra = alertLayer.GetComponent<SRAlert>();
        // An empty title keeps the popup's own.
        if (titletext != string.Empty)
        {
            sra.SetTitleLabel(titletext);
        }
        sra.SetContectLabel(contecttext);
    }


}
