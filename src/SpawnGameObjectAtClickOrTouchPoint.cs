/*
 * Spawns a pooled copy of particlesToCreate where a ray from the tagged camera meets a collider;
 * the ray passes through the first touch or the mouse position.
 */
using UnityEngine;

public class SpawnGameObjectAtClickOrTouchPoint : MonoBehaviour
{
    public GameObject particlesToCreate;
    private Camera raysFromCamera;
    private Ray clickRay;
    private RaycastHit clickSpot;

    public string CameraTag = "MainCamera";

    void Start()
    {
        // The camera is looked up once by CameraTag, so the tag must be on an object with a Camera
        // when Start runs.
        raysFromCamera = GameObject.FindWithTag(CameraTag).GetComponent<Camera>();
    }

    private void SpawnParticles(bool touch)
    {
        if (touch)
        {
            Vector3 pos = new Vector3(Input.touches[0].position.x, Input.touches[0].position.y);
            clickRay = raysFromCamera.ScreenPointToRay(pos);
        }
        else
        {
            clickRay = raysFromCamera.ScreenPointToRay(Input.mousePosition);
        }

        if (!Physics.Raycast(clickRay, out clickSpot)) return;

        Vector3 position = clickSpot.point;
        Quaternion rotation = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);

        ObjectPoolManager.CreatePooled(particlesToCreate, position, rotation);
    }

    

}
