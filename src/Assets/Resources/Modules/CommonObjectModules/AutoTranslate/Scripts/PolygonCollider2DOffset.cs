/*
 * Shifts and rescales a PolygonCollider2D's outline. Each new outline is computed from the copy in
 * points, taken on enable or validate, rather than from the collider's current points.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
[RequireComponent(typeof(PolygonCollider2D))]
public class PolygonCollider2DOffset : MonoBehaviour {

	PolygonCollider2D polygonCollider;
	Vector2[] points;
	public Vector2 offset = Vector2.zero;
	public Vector2 scale = Vector2.one;
	void OnEnable(){
		polygonCollider = gameObject.GetComponent<PolygonCollider2D>();
		if(points == null){
			Debug.Log("INIT");
			points = polygonCollider.points;
		}
	}
	void OnValidate(){
		if(polygonCollider == null){
			polygonCollider = gameObject.GetComponent<PolygonCollider2D>();
			Debug.Log("INIT");
			points = polygonCollider.points;
		}
	}
	public void ApplyOffsetAndScale()
	{
		List<Vector2> points2d = new List<Vector2>();
		foreach(Vector2 point in points){
			// Offset is added before scaling: point (1, 2) with offset (0.5, 0) and scale (2, 2)
			// becomes (3, 4).
			Vector2 point2d = new Vector2((point.x + offset.x) * scale.x,(point.y + offset.y) * scale.y);
			points2d.Add(point2d);
			polygonCollider.points = points2d.ToArray();
		}
	}
}
