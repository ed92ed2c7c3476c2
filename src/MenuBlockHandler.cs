/*
 * Moves this object and all its children between layer 9 and layer 8 depending on whether its y
 * position lies strictly between two bumper transforms. The switch only happens while the linked
 * panel reports visible. The object is on layer 8 and `panelVisible` is true only inside the band.
 * Checking the current layer first makes each switch run once per crossing rather than every
 * frame.
 */
using UnityEngine;

public class MenuBlockHandler : MonoBehaviour {
	
	public Transform bumperTop;
	public Transform bumperBottom;
	public bool panelVisible;
	public UIButtonScaleOnEnablePanel uiScale;
	
	private float _distance;
	
	public void Start () {
		
		// GetComponentsInChildren also returns this object's own transform, so everything starts
		// on layer 9, the outside-band state.
		Transform[] children = GetComponentsInChildren<Transform>();
		foreach (Transform trans in children) {
			trans.gameObject.layer = 9;
		}
		gameObject.layer = 9;
		
	}
	
	public void Update () {
		
		
		// With no scale component or a hidden panel, the layer is left as it was, even if the
		// object is inside the band.
		if( uiScale != null && uiScale.visible ){
			
			
			// Inside means below bumperTop and above bumperBottom; sitting exactly on either
			// bumper counts as outside.
			if ( transform.position.y < bumperTop.position.y ) {
				if( transform.position.y > bumperBottom.position.y ) {
					if(gameObject.layer == 9){
						
						panelVisible=true;
						
						Transform[] children = GetComponentsInChildren<Transform>();
						if(children!=null){
							foreach (Transform trans in children) {
								trans.gameObject.layer = 8;
								
							}
							gameObject.layer = 8;
						}
					}
				} else {
					if(gameObject.layer == 8){
					
						panelVisible=false;
						
						Transform[] children = GetComponentsInChildren<Transform>();
						if(children!=null){
							foreach (Transform trans in children) {
								trans.gameObject.layer = 9;
							}
							gameObject.layer = 9;
						}
					}
				}
			} else {
				if(gameObject.layer == 8){
					
					panelVisible=false;
					
					Transform[] children = GetComponentsInChildren<Transform>();
					if(children!=null){
						foreach (Transform trans in children) {
							trans.gameObject.layer = 9;
						}
						gameObject.layer = 9;
					}
				}
			}
			
			
		}
	}
}
