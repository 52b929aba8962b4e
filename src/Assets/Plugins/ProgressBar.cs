/*
 * Builds a three-part bar mesh on this object's MeshFilter: a left cap, a middle strip that
 * stretches, and a right cap whose end follows the current progress. Each property setter stores
 * its value and then calls RefreshProgress, which rebuilds the vertices, triangles and both UV
 * sets. RefreshProgress writes to mf, so no rebuild can succeed until Awake has fetched the
 * MeshFilter.
 */
using UnityEngine;


[ExecuteInEditMode]
// must have just MeshFilter for UVAnimation
[RequireComponent(typeof(MeshFilter))]
// must have a MeshRenderer
[RequireComponent(typeof(MeshRenderer))]
public class HProgressBar : MonoBehaviour {
    #region Serialized Member
    #region left border
	
	#region property
	 [SerializeField]
	private float lb = .1f;
	public float leftBorder
    {
        get { return lb; }
        set
        {
            lb = value;
			RefreshProgress();
        }
    }
	#endregion

	#endregion
	 #region right border
	 #region property
	 [SerializeField]
	private float rb = .1f;
    public float rightBorder
    {
        get { return rb; }
        set
        {
            rb = value;
			RefreshProgress();
        }
    }
	#endregion

	#endregion
	 #region uv scale X
	#region property
	[SerializeField]
	private float uvTx = 1.0f;
	public float uvTileX
	{
		get { return uvTx; }
		set
		{
			uvTx = value;
			RefreshProgress();
		}
	}
	#endregion


	#endregion
	 #region uv scale Y
	#region property
	[SerializeField]
	private float uvTy = 1.0f;
	public float uvTileY
	{
		get { return uvTy; }
		set
		{
			uvTy = value;
			RefreshProgress();
		}
	}
	#endregion

	#endregion
	#region current progress
	#region property
	[SerializeField]
	private float cp = 0;
	public float curProgress
	{
		get { return cp; }
		set
		{
            // Out-of-range input is clamped before the rebuild, so 1.5 becomes 1 and -0.2 becomes
            // 0.
            cp = Mathf.Clamp01(value);
			RefreshProgress();
		}
	}
	#endregion

	#endregion
	#endregion

    #region Non-Serialized Members

    private MeshFilter mf;
    private Mesh progressMesh;

    #endregion

    #region Unity Lifecycle

    void Awake()
    {
        mf = GetComponent<MeshFilter>();
        // Assigning the property to itself runs the setter, which clamps the serialized value and
        // builds the first mesh now that mf is set. ExecuteInEditMode means this also happens in
        // the editor.
        curProgress = curProgress;

    }
	void OnSliderChange(float v)
	{
		
		curProgress = v;
	}
	#endregion

    #region Custom Functions

    private void RefreshProgress()
    {
        // One mesh is created and reused, and each rebuild overwrites its arrays.
        if (progressMesh == null) progressMesh = new Mesh();
        Mesh m = progressMesh;
        Vector3 scale = transform.localScale / 1;
        Vector3[] verts = new Vector3[8];

        // Dividing by the X scale keeps each cap the same width after scaling; with leftBorder 0.1
        // and scale.x 2, lbX is 0.05 in local units.
        float lbX = leftBorder / scale.x;
        // rbX is where the right cap starts. With progress 0.5, rightBorder 0.1 and scale.x 2, rbX
        // = 0.45 and the bar ends at 0.5. At progress 0, rbX is clamped up to lbX, so the bar
        // never gets shorter than its two caps.
        float rbX = Mathf.Clamp(curProgress - rightBorder / scale.x, lbX, 1 - rightBorder / scale.x);

        
        verts[0] = new Vector3(0, 0, 0);
        verts[1] = new Vector3(0, 1, 0);
        verts[2] = new Vector3(rbX + rightBorder / scale.x, 1, 0);
        verts[3] = new Vector3(rbX + rightBorder / scale.x, 0, 0);

        verts[4] = new Vector3(lbX, 0, 0);
        verts[5] = new Vector3(lbX, 1, 0);
        verts[6] = new Vector3(rbX, 1, 0);
        verts[7] = new Vector3(rbX, 0, 0);


        // Vertices are assigned before triangles because Unity checks triangle indices against the
        // mesh's current vertex count.
        m.vertices = verts;

        // There are two triangles per quad: the left cap (0,1,4,5), the middle (4,5,6,7) and the
        // right cap (7,6,2,3).
        int[] tri = new int[] {
			0, 1, 4,
			4, 1, 5,
			4, 5, 7,
			7, 5, 6,
			3, 7, 6,
			3, 6, 2,
		};

        m.triangles = tri;

        Vector2[] uv = new Vector2[8];

        uv[0] = new Vector2(0, 0);
        uv[1] = new Vector2(0, 1);
        uv[2] = new Vector2(1, 1);
        uv[3] = new Vector2(1, 0);

        // The texture coordinates use the unscaled border fractions, so the caps always sample the
        // same texture region while the middle region stretches.
        float lbU = leftBorder;
        float rbU = 1 - rightBorder;
        float yD = 0;
        float yU = 1;

        uv[4] = new Vector2(lbU, yD);
        uv[5] = new Vector2(lbU, yU);
        uv[6] = new Vector2(rbU, yU);
        uv[7] = new Vector2(rbU, yD);

        m.uv = uv;

        Vector2[] uvAnim = new Vector2[8];

        // This second UV set follows each vertex's X position times the tile factors, so a texture
        // on uv2 repeats along the bar's current length instead of being stretched.
        uvAnim[0] = new Vector2(0, 0 * uvTileY);
        uvAnim[1] = new Vector2(0, 1 * uvTileY);
        uvAnim[2] = new Vector2(verts[2].x * uvTileX, 1 * uvTileY);
        uvAnim[3] = new Vector2(verts[3].x * uvTileX, 0 * uvTileY);
        uvAnim[4] = new Vector2(verts[4].x * uvTileX, 0 * uvTileY);
        uvAnim[5] = new Vector2(verts[5].x * uvTileX, 1 * uvTileY);
        uvAnim[6] = new Vector2(verts[6].x * uvTileX, 1 * uvTileY);
        uvAnim[7] = new Vector2(verts[7].x * uvTileX, 0 * uvTileY);

        m.uv2 = uvAnim;

        mf.mesh = m;
    }

    #endregion
}
