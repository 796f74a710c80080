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
        // Composes onto the current rotation each frame, so the object turns continuously while
        // the sun's yaw is nonzero; the moon is not read.
        transform.rotation = rotation * Quaternion.AngleAxis(sun.transform.eulerAngles.y * -1 + 0, Vector3.up);
       


    }
}
