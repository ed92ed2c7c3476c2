/*
 * Coordinates a bolt's two child lines and its glow spot. Setting Target forwards it to the Line1
 * sine line and the Line2 jitter line, and the Spot child is shown only while a target exists,
 * tinted each frame.
 */
using UnityEngine;

public class SimpleLightningBoltMaster : MonoBehaviour
{
	private Transform _target;
    private Transform _line1;
	private Transform _line2;
	private Transform _spot;

    /// <summary>
    /// Awake must run first, since the setter uses the child references it finds.
    /// </summary>
    public Transform Target
    {
        get
        {
            return _target;
        }
        set
        {
            _target = value;
            _line1.GetComponent<SimpleLightningBoltSin>().Target = _target;
            _line2.GetComponent<SimpleLightningBolt>().Target = _target;
        }
    }
	
	private bool _lightSpot;
	
	public void Awake()
	{
		_line1 = transform.FindChild("Line1");
        _line2 = transform.FindChild("Line2");
        _spot = transform.FindChild("Spot");
		
		if(_spot != null)
		{
			_spot.gameObject.active = false;
		}
		
	}
	
	public void Update()
	{
	
		if(_spot != null)
		{
			if(Target != null)
			{
				if(!_lightSpot)
				{
					_spot.gameObject.active = true;
					_lightSpot = true;
				}
			}
			else
			{
				_spot.gameObject.active = false;
				_lightSpot = false;
			}
			
			if(_lightSpot)
			{
				_spot.GetComponent<MeshRenderer>().material.SetColor("_TintColor", RunGameBoardObjects.LightningBoltColour);
			}

		}
		
	}
}
