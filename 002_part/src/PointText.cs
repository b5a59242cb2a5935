using UnityEngine;

public class PointText : MonoBehaviour
{
}
