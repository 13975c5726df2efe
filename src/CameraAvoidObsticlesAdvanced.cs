/*
 * Lays a grid of spheres ("bubbles") over the box between two corners and draws debug gizmos for
 * it when the object is selected. calculateBubbles asks the physics scene which grid points are
 * clear of colliders and stores them in freeBubblePositions. For each pair of free bubbles whose
 * spheres overlap, it stores a Portal describing the circle where the two spheres meet.
 * onDrawGizmosSelected then draws the box outline, the grid spheres, a square per portal and a
 * line between each portal's two bubbles, each part switched by its own draw flag. The play-mode
 * and update hooks do nothing here.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraAvoidObsticlesAdvanced : CameraObject {
	public const string OBJECT_NAME = "Avoid Obsticles Advanced";
	public const string OBJECT_TOOLTIP = "Not implemented yet";
	
	[SerializeField]
	private Vector3 corner1 = new Vector3(1.0F,1.0F,1.0F);
	[SerializeField]
	private Vector3 corner2 = new Vector3(-1.0F,-1.0F,-1.0F);
	
	[SerializeField]
	private bool drawLines = true;
	[SerializeField]
	private bool drawBubbles = true;
	[SerializeField]
	private bool drawBubblesCenter = true;
	[SerializeField]
	private bool drawPortals = true;
	[SerializeField]
	private bool drawGrid = true;
	
	/// <summary>
	/// Bubble gizmos are drawn only while the grid has fewer points than this, since each point
	/// costs one or two sphere draws per repaint.
	/// </summary>
	[SerializeField]
	private int maxBubbleDrawCount = 2048;
	
	/// <summary>
	/// Used both as the sphere radius for overlap tests and as part of the grid step, which is
	/// bubbleSize + bubbleDistance.
	/// </summary>
	[SerializeField]
	private float bubbleSize = 1.0F;
	[SerializeField]
	private float bubbleDistance = 0.5F;
	
	[SerializeField]
	private Vector3[] freeBubblePositions = new Vector3[0];
	
	[SerializeField]
	private Portal[] portals = new Portal[0];

	public override void onCreate(){
		objectName = OBJECT_NAME;
		objectTooltip = OBJECT_TOOLTIP;
		guiContent = new GUIContent(objectName, objectTooltip);
	}

	public override void onStart() {
	}

	public override void onUpdatePlaymode() {
	}

	public override void onUpdateAll() {
	}
	
	public override void onDrawGizmosSelected(){
		//Draw total space
		if(drawLines){
			drawRectGizmo(corner1, corner2);
		}
		if((drawBubbles || drawBubblesCenter)){
			ArrayList bubblePositions = getBubblePositions();
			// With the default corners at ±1 and a step of 1.5, each axis gets floor(2/1.5)+1 = 2
			// points, so 8 bubbles are drawn.
			if(bubblePositions.Count<maxBubbleDrawCount){
				foreach(Vector3 bubble in bubblePositions){
					if(drawBubbles){
						Gizmos.DrawWireSphere(bubble, bubbleSize);
					}
					if(drawBubblesCenter){
						Gizmos.DrawSphere(bubble, bubbleSize/10);
					}
				}
			}else{
				Debug.Log ("To many bubbles to render!");
			}
		}
		if(drawPortals){
			drawPortalsGizmos();
		}
		if(drawGrid){
			drawPortalGridGizmos();
		}
	}
	
	private void drawPortalsGizmos(){
		Gizmos.color = Color.red;
		for(int i=0;i<portals.Length;i++){
			Vector3 p0 = portals[i].center;
			Vector3 pn = portals[i].normal;
			float r = portals[i].radius;
			// pxt is the normal with its components rotated and scaled to the portal radius; pyt
			// is perpendicular to both pxt and the normal, and the four corners ±pxt±pyt are
			// joined as a square around the portal center.
			Vector3 pxt = new Vector3(-pn.z,pn.x,pn.y).normalized*r;
			Vector3 pyt = Vector3.Cross(pxt, pn).normalized *r;
			Vector3 p1 = (pxt+pyt);
			Vector3 p2 = (pxt-pyt);
			Vector3 p3 = (-pxt+pyt);
			Vector3 p4 = (-pxt-pyt);
			Gizmos.DrawLine(p0+p1, p0+p2);
			Gizmos.DrawLine(p0+p1, p0+p3);
			Gizmos.DrawLine(p0+p3, p0+p4);
			Gizmos.DrawLine(p0+p4, p0+p2);
		}
	}
	
	private void drawPortalGridGizmos(){
		//Draw grid
		foreach(Portal port in portals){
			Gizmos.color = Color.blue;
			Gizmos.DrawLine(port.bubble1Position, port.bubble2Position);
			Gizmos.color = Color.red;
		}
	}
	
	/// <summary>
	/// The parameters shadow the fields of the same names; the other six corners mix the x, y and z
	/// values of the two given corners, and the twelve lines are the box edges.
	/// </summary>
	private void drawRectGizmo(Vector3 corner1, Vector3 corner2){
		Vector3 corner3 = new Vector3(corner1.x,corner1.y,corner2.z);
		Vector3 corner4 = new Vector3(corner2.x,corner1.y,corner2.z);
		Vector3 corner5 = new Vector3(corner1.x,corner2.y,corner2.z);
		Vector3 corner6 = new Vector3(corner2.x,corner2.y,corner1.z);
		Vector3 corner7 = new Vector3(corner1.x,corner2.y,corner1.z);
		Vector3 corner8 = new Vector3(corner2.x,corner1.y,corner1.z);
		
		Gizmos.DrawLine(corner1, corner8);
		Gizmos.DrawLine(corner1, corner3);
		Gizmos.DrawLine(corner1, corner7);
		Gizmos.DrawLine(corner2, corner4);
		Gizmos.DrawLine(corner2, corner5);
		Gizmos.DrawLine(corner2, corner6);
		Gizmos.DrawLine(corner3, corner5);
		Gizmos.DrawLine(corner3, corner4);
		Gizmos.DrawLine(corner6, corner8);
		Gizmos.DrawLine(corner6, corner7);
		Gizmos.DrawLine(corner5, corner7);
		Gizmos.DrawLine(corner4, corner8);
	}
	
	private ArrayList getBubblePositions(){
		float corner_dist_x = Mathf.Abs (corner1.x-corner2.x);
		float corner_dist_y = Mathf.Abs(corner1.y-corner2.y);
		float corner_dist_z = Mathf.Abs(corner1.z-corner2.z);
		
		// Points per axis come from floor(extent / step); the loops below run count+1 times so the
		// minimum corner and each full step after it are included.
		int count_x = (int)Mathf.Floor(corner_dist_x/(bubbleSize+bubbleDistance));
		int count_y = (int)Mathf.Floor(corner_dist_y/(bubbleSize+bubbleDistance));
		int count_z = (int)Mathf.Floor(corner_dist_z/(bubbleSize+bubbleDistance));
		
		ArrayList bubblePos = new ArrayList();
		float offset = 0;
		for(int z=0;z<(count_z+1);z++){
			for(int y=0;y<(count_y+1);y++){
				// Odd rows are shifted by half a bubble in x and z so neighboring rows are
				// staggered.
				if(y%2!=0){
					offset = bubbleSize/2;
				}else{
					offset = 0;
				}
				
				for(int x=0;x<(count_x+1);x++){
					bubblePos.Add (new Vector3(offset+Mathf.Min(corner1.x,corner2.x)+x*(bubbleSize+bubbleDistance), 
					                           Mathf.Min(corner1.y,corner2.y)+y*(bubbleSize+bubbleDistance), 
					                           offset+Mathf.Min(corner1.z,corner2.z)+z*(bubbleSize+bubbleDistance)));
				}
			}
		}
		return bubblePos;
	}
	
	private void calculateBubbles(){
		Debug.Log ("Calculating bubbles");
		ArrayList points = getBubblePositions();
		ArrayList free_points = new ArrayList();
		foreach(Vector3 point in points){
			// A point counts as free only if no collider touches a sphere of radius bubbleSize
			// around it.
			Collider[] coll = Physics.OverlapSphere (point, bubbleSize);
			if(coll.Length==0){
				free_points.Add (point);
			}
		}
		
		//Go through each point and find any other points in its radius
		freeBubblePositions = free_points.ToArray(typeof(Vector3)) as Vector3[];
		Vector3 pos1;
		Vector3 pos2;
		float dist;
		ArrayList cObject = new ArrayList();
		for(int i=0; i<freeBubblePositions.Length;i++){
			pos1 = freeBubblePositions[i];
			// Starting j at i+1 visits each pair once, so every overlapping pair makes one Portal;
			// the cost grows with the square of the free point count.
			for(int j=i+1; j<freeBubblePositions.Length;j++){
				pos2 = freeBubblePositions[j];
				dist = (pos1-pos2).magnitude;
				// Two spheres of radius r overlap when their centers are closer than 2r; the
				// meeting circle has radius sqrt(4r²−d²)/2, e.g. r=1, d=1.5 gives sqrt(1.75)/2 ≈
				// 0.66.
				if(dist<2*bubbleSize){
					Portal gridObj = ScriptableObject.CreateInstance<Portal>();
					gridObj.radius = Mathf.Sqrt(4*bubbleSize*bubbleSize - dist*dist)/2;
					// The portal sits halfway between the two centers, with its normal pointing
					// from the first bubble to the second.
					gridObj.center = (pos2-pos1)/2+pos1;
					gridObj.normal = (pos2-pos1).normalized;
					gridObj.bubble1Position = pos1;
					gridObj.bubble2Position = pos2;
					cObject.Add(gridObj);
				}
			}
		}
		// Replaces the previous portal array instead of adding to it.
		portals = cObject.ToArray(typeof(Portal)) as Portal[];
		
		Debug.Log ("Done calculating");
	}
}
