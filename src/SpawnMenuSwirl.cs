/*
 * Spawns one pooled particle effect where a new mouse or touch press hits a collider tagged Menu
 * Button or Menu Button Other. The ray is cast from guiCam.
 */
using UnityEngine;

public class SpawnMenuSwirl : MonoBehaviour
{
	public GameObject particlesToCreate;
	public Camera guiCam;

    /// <summary>
    /// True while the button is up, so a held press spawns only once, on the first frame it is
    /// down.
    /// </summary>
    private bool _inputRelease;
    private RaycastHit _clickSpot;
    private Ray _clickRay;
    
    public void Start()
    {
        _inputRelease = true;
    }
	
	public void Update()
	{
        if(Input.GetMouseButton(0))
        {
            if(_inputRelease)
            {
                SpawnParticles();
                _inputRelease = false;
            }
        }
        else
        {
            if(!_inputRelease)
            {
                _inputRelease = true;
            }
        }
	}
	
    private void SpawnParticles()
    {
        // Nothing spawns while Time.timeScale is 0.
        if(Time.timeScale != 0)
        {
            _clickRay = guiCam.ScreenPointToRay(Input.mousePosition);

            if(Physics.Raycast(_clickRay, out _clickSpot))
            {
                if(_clickSpot.collider.tag == "Menu Button" || _clickSpot.collider.tag == "Menu Button Other")
                {
                    Vector3 position = _clickSpot.point;
                    Quaternion rotation = new Quaternion(0, 0, 0, 1);

                    ObjectPoolManager.CreatePooled(particlesToCreate, position, rotation);
                }
            }
        }
    }
}
