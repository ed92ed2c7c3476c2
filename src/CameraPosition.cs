/*
 * Centres the board camera over a grid through a static call, which is forwarded to the instance
 * saved in Awake. The transform is only cached in Start, so calls made before then fail.
 */
using UnityEngine;

public class CameraPosition : MonoBehaviour {
	private Transform _camera;
	
	private static CameraPosition _instance;
	
	private void Awake() {
		_instance = this;
	}
	
	private void Start () {
		_camera     	= transform;
	}
	
	public static void PositionCamera(int columns, int rows) {
		_instance.MoveCamera(columns, rows);
	}
	
	private void MoveCamera(int columns, int rows) {
		// Set up game board camera position
		Vector3 pos = _camera.position;	
		// x is (columns - 2.5) * 0.5, so 5 columns give 1.25. Counts outside 5 to 10 keep the
		// current x.
		switch(columns) {
		case 5:
			pos.x = 1.25f;
			break;
		case 6:
			pos.x = 1.75f;
			break;
		case 7:
			pos.x = 2.25f;
			break;
		case 8:
			pos.x = 2.75f;
			break;
		case 9:
			pos.x = 3.25f;
			break;
		case 10:
			pos.x = 3.75f;
			break;
		}
		
		// y is (rows + 4.5) * 0.5, so 12 rows give 8.25. Counts outside 7 to 16 keep the current
		// y.
		switch(rows) {
		case 7:
			pos.y = 5.75f;
			break;
		case 8:
			pos.y = 6.25f;
			break;
		case 9:
			pos.y = 6.75f;
			break;
		case 10:
			pos.y = 7.25f;
			break;
		case 11:
			pos.y = 7.75f;
			break;
		case 12:
			pos.y = 8.25f;
			break;
		case 13:
			pos.y = 8.75f;
			break;
		case 14:
			pos.y = 9.25f;
			break;
		case 15:
			pos.y = 9.75f;
			break;
		case 16:
			pos.y = 10.25f;
			break;
		}
		
		_camera.position = pos;
	}
}
