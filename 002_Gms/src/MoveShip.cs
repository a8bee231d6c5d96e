using UnityEngine;

public class MoveShip : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {

    }
    // Update is called once per frame
    void Update ()
    {
	
    }

    public void SetFinalPos()
    {
        gameObject.transform.localPosition = Vector3.zero;
        GetComponent<Animator>().enabled = false;
    }
}
