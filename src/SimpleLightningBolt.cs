/*
 * Draws a jittering straight bolt from this object toward Target with a LineRenderer, rebuilding
 * the vertices every frame: one vertex per unit of distance plus one, fixed endpoints, and random
 * sideways offsets between them. On the first frame after enabling it reads the grandparent's x
 * scale and scales width, noise and spacing by it.
 */
using System;
using UnityEngine;

public class SimpleLightningBolt : MonoBehaviour
{
    public Transform Target { get; set; }

    private Transform _transform;
    private LineRenderer _lineRenderer;
    private float _lengthF;
	private int _length;
	private Vector3[] _pos;
	private float _localNoise;
	
	private float boltWidth = 0.5f;
	private float noise = 0.15f;
	private bool _firstPass = true;
    private float _elementScale = 1f;
	
    public void Start()
    {
        _transform = this.transform;
        _lineRenderer = this.GetComponent<LineRenderer>();
		_lineRenderer.SetWidth(boltWidth, boltWidth);
		
		_lineRenderer.SetVertexCount(_length);
    }
	
	
    public void Update()
    {
        if (Target)
        {
            _transform.LookAt(Target);
            _lengthF = Vector3.Distance(_transform.position, Target.position);
            // Example: a distance of 5.6 gives 6 vertices, with interior ones at z 1 to 4 over the
            // scale and the last at 5.6 over the scale. Below 2 units nothing is drawn.
            _length = (int)_lengthF;
            _length++;
        } else
        {
            _length = 0;
        }
        if (_length > 2)
        {
            _pos = new Vector3[_length];

            _lineRenderer.SetVertexCount(_length);
            _lineRenderer.SetColors(RunGameBoardObjects.LightningBoltColour, RunGameBoardObjects.LightningBoltColour);
            for (int i = 1; i < _length - 1; i++)
            {
                if (_firstPass)
                {
                    _firstPass = false;
                    _elementScale = transform.parent.parent.localScale.x;
                    _pos[i] = new Vector3(0, 0, i/_elementScale);
                    _lineRenderer.SetWidth(boltWidth * _elementScale/4, boltWidth * _elementScale/4);
                    _localNoise = noise * _elementScale/4;
                }
                else
                {
                    _pos[i] = new Vector3(UnityEngine.Random.Range(-_localNoise, _localNoise), UnityEngine.Random.Range(-_localNoise, _localNoise), i/_elementScale);
                }
                _lineRenderer.SetPosition(i, _pos[i]);
            }
            _lineRenderer.SetPosition(0, Vector3.zero);
            _lineRenderer.SetPosition(_length - 1, new Vector3(0, 0, _lengthF/_elementScale));
        } else
        {
            _lineRenderer.SetVertexCount(0);
        }
    }

    /// <summary>
    /// Forces the grandparent scale to be re-read on the next frame after re-enabling.
    /// </summary>
    private void OnEnable()
    {
        _firstPass = true;
    }
}
