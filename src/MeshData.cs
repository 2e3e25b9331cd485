/*
 * Holds one piece of mesh geometry, the offsets where MeshBitch stored it, a gradient for
 * recoloring, and a position, rotation and scale. UpdateData bakes scale, then X, Y and Z
 * rotation, then translation straight into mVertices. UpdateColor writes one gradient color into
 * both the piece's own colors and the shared MeshBitch color list at ColorStart, so ColorStart
 * must be current.
 */
using UnityEngine;

public class MeshData
{
    #region 常用
    public Vector3[] mVertices;
	public Vector2[] mUvs;
	public Vector3[] mNormals;
	public Color32[] mColors;
	public int[] mTriangles;
	
	/// <summary>
	/// Set by MeshBitch.Draw and shifted by ObjectMesh.RemoveMeshData when an earlier piece is
	/// removed.
	/// </summary>
	public int VertexStart;
	public int UvStart;
	public int NormalStart;
	public int ColorStart;
	public int TriangleStart;

    #endregion
    #region 颜色渐变
    public Gradient color;
    public float colorTime;
    #endregion
    #region 秒计时器
    private float time;
    #endregion
    #region 转换
    protected Vector3 pos = Vector3.zero;
    protected Vector3 rotate = Vector3.zero;
    protected float scale = 1;
    #endregion
    public MeshData()
    {

    }
	/// <summary>
	/// Takes the arrays straight from the given mesh's properties.
	/// </summary>
	public MeshData(Mesh mesh)
	{
		Mesh m= mesh;
		mVertices= m.vertices;
		mUvs= m.uv;
		mNormals= m.normals;
		mColors= m.colors32;
		mTriangles= m.triangles;
	}
    #region Pos分解
    public Vector3 Pos
    {

        get
        {
            return pos;
        }
        set
        {
            pos = value;
        }
    }
    public Vector3 Rotate
    {

        get
        {
            return rotate;
        }
        set
        {
            rotate = value;
        }
    }
    public float Scale
    {

        get
        {
            return scale;
        }
        set
        {
            scale = value;
        }
    }
    #endregion
    #region 一系列2D->3D转换方法

    /// <summary>
    /// Changes vertices in place, so calling twice applies the transform twice; the scale step
    /// equals v times scale, and a zero vertex stays zero.
    /// </summary>
    public void UpdateData()   //更新数据
    {
        for (int i = 0; i < mVertices.Length; i++)
        {
            mVertices[i] = Vector3.Distance(mVertices[i], Vector3.zero) * scale * mVertices[i].normalized; //缩放
            // Rotation applies about X, then Y, then Z, each in degrees, before pos is added.
            mVertices[i] = RotateX(rotate.x, mVertices[i]);                                                  //旋转
            mVertices[i] = RotateY(rotate.y, mVertices[i]);
            mVertices[i] = RotateZ(rotate.z, mVertices[i]);
            mVertices[i] += pos;                                                                            //移动
        }
    }

    /// <summary>
    /// Turns v about the X axis: y becomes cos·y + sin·z and z becomes cos·z − sin·y, so 90 degrees
    /// takes (0,1,0) to (0,0,-1).
    /// </summary>
    private Vector3 RotateX(float xAngle, Vector3 v)
    {   //2D转绕X轴3D转换方法
        var angle1 = Mathf.Cos(xAngle * Mathf.Deg2Rad);
        var angle2 = Mathf.Sin(xAngle * Mathf.Deg2Rad);
        var mat = new Matrix4x4
        {
            [0, 0] = 1,
            [0, 1] = 0,
            [0, 2] = 0,
            [0, 3] = 0,
            [1, 0] = 0,
            [1, 1] = angle1,
            [1, 2] = angle2,
            [1, 3] = 0,
            [2, 0] = 0,
            [2, 1] = -angle2,
            [2, 2] = angle1,
            [2, 3] = 0,
            [3, 0] = 0,
            [3, 1] = 0,
            [3, 2] = 0,
            [3, 3] = 1
        };
        v = mat.MultiplyVector(v);
        return v;
    }
    /// <summary>
    /// About Y: x becomes cos·x − sin·z and z becomes sin·x + cos·z.
    /// </summary>
    private Vector3 RotateY(float yAngle, Vector3 v)
    {   //2D转绕Y轴3D转换方法
        var angle1 = Mathf.Cos(yAngle * Mathf.Deg2Rad);
        var angle2 = Mathf.Sin(yAngle * Mathf.Deg2Rad);
        var mat = new Matrix4x4
        {
            [0, 0] = angle1,
            [0, 1] = 0,
            [0, 2] = -angle2,
            [0, 3] = 0,
            [1, 0] = 0,
            [1, 1] = 1,
            [1, 2] = 0,
            [1, 3] = 0,
            [2, 0] = angle2,
            [2, 1] = 0,
            [2, 2] = angle1,
            [2, 3] = 0,
            [3, 0] = 0,
            [3, 1] = 0,
            [3, 2] = 0,
            [3, 3] = 1
        };
        return mat.MultiplyVector(v);
    }
    /// <summary>
    /// About Z: x becomes cos·x + sin·y and y becomes cos·y − sin·x.
    /// </summary>
    private Vector3 RotateZ(float zAngle, Vector3 v)
    {
        //2D转绕Z轴3D转换方法
        var angle1 = Mathf.Cos(zAngle * Mathf.Deg2Rad);
        var angle2 = Mathf.Sin(zAngle * Mathf.Deg2Rad);
        var mat = new Matrix4x4
        {
            [0, 0] = angle1,
            [0, 1] = angle2,
            [0, 2] = 0,
            [0, 3] = 0,
            [1, 0] = -angle2,
            [1, 1] = angle1,
            [1, 2] = 0,
            [1, 3] = 0,
            [2, 0] = 0,
            [2, 1] = 0,
            [2, 2] = 1,
            [2, 3] = 0,
            [3, 0] = 0,
            [3, 1] = 0,
            [3, 2] = 0,
            [3, 3] = 1
        };
        return mat.MultiplyVector(v);
    }
    #endregion
    /// <summary>
    /// Samples the gradient at 1 − t, so t = 0 gives the gradient's end color and t = 0.75 the
    /// color at 0.25; the shared list changes reach the Unity mesh only at the next Render.
    /// </summary>
    public void UpdateColor(float t, MeshBitch bitch)
    {
        time += t;
        Color temp = color.Evaluate(1 - t);
        for (int i = 0; i < mColors.Length; i++)
        {
            mColors[i] = temp;
            bitch.mColors[ColorStart + i] = temp;
        }
    }
}
