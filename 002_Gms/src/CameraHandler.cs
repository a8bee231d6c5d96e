using UnityEngine;

public class CameraHandler : MonoBehaviour
{
	// Use this for initialization
	private void Start ()
    {
	}
}
