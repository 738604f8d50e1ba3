/*
 * Spins the object around Y at moveSpeed degrees per second, keeping its X and Z Euler angles.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour {


    [SerializeField]
    float moveSpeed = 1f;

	
	void Update ()
    {
        transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x,
            transform.eulerAngles.y + Time.deltaTime * moveSpeed, transform.eulerAngles.z));
    }
}
