using UnityEngine;

public class FaceSun_Azure : MonoBehaviour
{
    public GameObject sun;
    public GameObject moon;
    Vector3 startingPos;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        MoveWithSun();
      

    }
    void MoveWithSun()
    {
        Quaternion rotation = transform.rotation;
        // As FaceSun: the sun hangs under this object, so turning by its negated yaw on top of the
        // current rotation keeps it at a yaw of 0; the moon is not read.
        transform.rotation = rotation * Quaternion.AngleAxis(sun.transform.eulerAngles.y * -1 + 0, Vector3.up);
       


    }
}
