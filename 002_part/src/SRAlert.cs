using UnityEngine;

/// <summary>
/// A single alert popup; Close destroys the whole object, so each alert is used once.
/// </summary>
public class SRAlert : MonoBehaviour 
{
    public UILabel titleLabel;
    public UILabel contectLabel;
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void SetTitleLabel(string text)
    {
        titleLabel.text = text;
    }

    public void SetContectLabel(string contecttext)
    {
        contectLabel.text = contecttext;
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }
}
