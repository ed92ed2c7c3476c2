/*
 * Draws a waving line toward Target with one vertex per quarter unit of distance. When the vertex
 * count changes it rebuilds a straight line and re-reads the grandparent's x scale for width and
 * spacing; on other frames it shifts each vertex sideways by a sine term.
 */
using UnityEngine;

public class SimpleLightningBoltSin : MonoBehaviour
{
    public Transform Target { get; set; }
	
    private Transform _transform;
    private LineRenderer _lineRenderer;
    private float _lengthF;
	private int _length;
	private float _sin;
	private Vector3[]  _pos = new Vector3[0];

	private float boltWidth = 2f;
	private float scale = 0.0001f;
	private float speed = 10f;
	private float _elementScale = 1f;
	
	public void Start ()
	{
		_transform = this.transform;
		_lineRenderer = _transform.GetComponent<LineRenderer>();
		_lineRenderer.SetWidth(boltWidth, boltWidth);
		_lineRenderer.SetVertexCount(_length);
	}
	
	public void LateUpdate()
	{
		if(Target)
		{
			_transform.LookAt(Target);
			_lengthF = Vector3.Distance(_transform.position, Target.position) * 4f;
			// Example: a distance of 2 gives 8, so 9 vertices from z 0 to 2 over the scale.
			_length = (int)_lengthF;
			_length += 1;
		}
		else
		{
			_length = 0;
			_lineRenderer.SetVertexCount(_length);
		}
				
		if(_length != 0)
		{
			_lineRenderer.SetVertexCount(_length);
			_lineRenderer.SetColors(RunGameBoardObjects.LightningBoltColour, RunGameBoardObjects.LightningBoltColour);
			if(_length !=_pos.GetLength(0))
			{
				_pos = new Vector3[_length];
				
				_elementScale = transform.parent.parent.localScale.x;
				_lineRenderer.SetWidth(boltWidth * _elementScale/4, boltWidth * _elementScale/4);
				for(int i = 0; i < _length; i++)
				{
					_pos[i] = new Vector3(0, 0, i*.25f/_elementScale);
					_lineRenderer.SetPosition(i, _pos[i]);
				}
			}
			else
			{
				for(int i = 0; i < _length; i++)
				{
					// Adds to the previous y offset rather than replacing it, and writes the same
					// value to x and y. The per-vertex phase step of 0.25 makes the wave travel
					// along the line.
					_sin = _pos[i].y + Mathf.Sin(Time.time * speed + i * 0.25f) * scale * _elementScale;
					_pos[i] = new Vector3(_sin, _sin, _pos[i].z);
					_lineRenderer.SetPosition(i, _pos[i]);
				}
			}
		}
	}
}
