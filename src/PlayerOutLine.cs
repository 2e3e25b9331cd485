/*
 * Outlines objects on the Tank layer as an image effect: each frame a hidden camera copies the
 * main camera, renders only those objects with _depthShader into a half-size temporary texture,
 * and OnRenderImage stretches that through one material and blends it over the screen image with
 * another. The camera callbacks run in order, each using what the previous one prepared.
 */
using UnityEngine;



public class PlayerOutLine : MonoBehaviour
{
    private GameObject _cameraGameObject;
    private Camera _camera;
    private Camera _mainCamera;

    public Color OutLineColor = Color.green;

    private RenderTexture _renderTextureDepth;
    private RenderTexture _renderTextureStretch;

    private Material _materialOcclusion;
    private Material _materialStretch;
    private Material _materialMix;

    public Shader _depthShader;
    public Shader _MixShader;
    public Shader _StrShader;

    private int width;
    private int height;
    void Start()
    {
        _mainCamera = Camera.main;
        _cameraGameObject = new GameObject();
        if (!_camera)
        {
            // Kept disabled so it renders only when RenderWithShader is called.
            _camera = _cameraGameObject.AddComponent<Camera>();
            _camera.enabled = false;
        }
        _materialStretch = new Material(_StrShader);
        _materialMix = new Material(_MixShader);
        if (!_depthShader.isSupported || !_materialMix.shader.isSupported || !_materialMix.shader.isSupported)
        {
            return;
        }
    }

    void OnPreCull()
    {
        _camera.CopyFrom(_mainCamera);
        _camera.cullingMask = 1 << LayerMask.NameToLayer("Tank");
        _camera.rect = new Rect(0, 0, 1, 1);
        _camera.renderingPath = RenderingPath.VertexLit;
        _camera.hdr = false;
        // Transparent black clear leaves every pixel outside Tank objects empty.
        _camera.backgroundColor = new Color(0, 0, 0, 0);
        _camera.clearFlags = CameraClearFlags.SolidColor;
        _camera.fieldOfView = _mainCamera.fieldOfView;
        _camera.aspect = _mainCamera.aspect;
    }

    void OnPreRender()
    {
        // Half resolution, e.g. a 1920x1080 view gives 960x540; these sizes are reused in
        // OnRenderImage.
        width = _mainCamera.pixelWidth / 2;
        height = _mainCamera.pixelHeight / 2;
        _renderTextureDepth = RenderTexture.GetTemporary(width, height, 0);
        _camera.targetTexture = _renderTextureDepth;
        _camera.RenderWithShader(_depthShader, string.Empty);
    }

    void OnPostRender()
    {
        _camera.targetTexture = null;
    }
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Size of one texel for the stretch shader, e.g. 1/960 by 1/540.
        Vector4 uvVectorSize = new Vector4(1.0f / width, 1.0f / height, 0, 0);
        _renderTextureStretch = RenderTexture.GetTemporary(width, height, 0, RenderTextureFormat.Default);
        _materialStretch.SetVector("_ScreenSize", uvVectorSize);
        Graphics.Blit(_renderTextureDepth, _renderTextureStretch, _materialStretch);
        _materialMix.SetTexture("_StretchTex", _renderTextureStretch);
        Graphics.Blit(source, destination, _materialMix);
        // Both temporaries are got anew each frame and must be returned here.
        RenderTexture.ReleaseTemporary(_renderTextureDepth);
        RenderTexture.ReleaseTemporary(_renderTextureStretch);
    }
}
