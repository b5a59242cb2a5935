/*
 * Relays this object's renderer visibility callbacks to the target via SendMessage, only while
 * onBecameVisible is true and a target is assigned; the flag gates both directions.
 */
using UnityEngine;

public class ForwardEvents : MonoBehaviour
{
    public GameObject target;
    public bool onBecameVisible = false;

    void OnBecameInvisible()
    {
        if (onBecameVisible && target != null)
        {
            target.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnBecameVisible()
    {
        if (onBecameVisible && target != null)
        {
            target.SendMessage("OnBecameVisible", SendMessageOptions.DontRequireReceiver);
        }
    }
}
