/*
 * Builds a single-triangle mesh once at startup from the world positions of three assigned
 * Transforms. All three corners get the same vertex color, and the mesh goes to this object's
 * MeshFilter while the renderer's sorting order is set from m_SortingOrder.
 */
using UnityEngine;
//************************************************************************************************
//三角ポリゴン作るクラスです
//************************************************************************************************
public class CreateTriangleMeshScript : MonoBehaviour 
{//三角ポリゴンの頂点
	public Transform[] m_Vertices = null;
	public int m_SortingOrder = 0;
    public Color m_Color;//色
	//************************************************************************************************
	// 初期化処理
	//************************************************************************************************
	void Start () 
	{
		Mesh mesh;
		Vector3[] vertices;
		Vector2[] uv;
		int[] triangles;
		Color[] colors;
		mesh = new Mesh();
        vertices = new Vector3[3];
        uv = new Vector2[3];
        triangles = new int[3];
        colors = new Color[3];

        // Positions are read only here in Start, so moving the three Transforms afterwards leaves
        // the triangle unchanged. m_Vertices needs at least three entries.
        vertices[0] = m_Vertices[0].position;
        vertices[1] = m_Vertices[1].position;
        vertices[2] = m_Vertices[2].position;

        uv[0] = new Vector2(1.0f, 1.0f);
        uv[1] = new Vector2(0.0f, 0.0f);
        uv[2] = new Vector2(0.0f, 1.0f);

        // The order of these indices decides which side of the triangle is its front face, so
        // swapping two entries in m_Vertices can turn it away from the camera under back-face
        // culling.
        triangles[0] = 0;   // 1つ目の三角ポリゴンは(0, 1, 2)の頂点から
        triangles[1] = 1;
        triangles[2] = 2;

        colors[0] = m_Color;
        colors[1] = m_Color;
        colors[2] = m_Color;

        mesh.vertices = vertices;
        mesh.uv  = uv;
        mesh.triangles = triangles;
        mesh.colors = colors;

        mesh.RecalculateNormals();
		mesh.RecalculateBounds();


		//三角ポリゴンのMesh、Material、ShortingLayerの設定
		MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
		// Both MeshFilter and MeshRenderer must already be on this object, because the
		// GetComponent results are used without a null check.
		meshFilter.sharedMesh = mesh;
		meshFilter.sharedMesh.name = "Triangle";
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		meshRenderer.GetComponent<Renderer> ().sortingOrder = m_SortingOrder;
	}

	//************************************************************************************************
	// 更新処理
	//************************************************************************************************
	void Update () 
	{
	}
}
