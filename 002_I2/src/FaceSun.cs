using UnityEngine.Rendering;
using UnityEngine;

public class FaceSun : MonoBehaviour
{
    public Light lightsun;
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
        // The turn is applied on top of the current rotation every frame, so the object keeps
        // spinning by the sun's negated yaw each frame rather than settling at a heading.
        transform.rotation = rotation * Quaternion.AngleAxis(lightsun.transform.eulerAngles.y * -1 + 0, Vector3.up);
       


    }
}
