/*
 * Scrolls the texture's UV to the left by m_UvMoveSpeed per second, jumping back to 0 after it
 * passes -1.
 */
using UnityEngine;

public class UIMainBgUv : MonoBehaviour
{
    public float m_UvMoveSpeed = 0.01f;
    private float _AddUVx = 0.0f;

    void Start()
    {
    }

    void Update()
    {
        float _dt = Time.deltaTime;
        _AddUVx -= (_dt * m_UvMoveSpeed);
        if (_AddUVx < -1f)
        {
            _AddUVx = 0f;
        }
        transform.GetComponent<UITexture>().uvRect = new Rect(_AddUVx, 0.0f, 1f, 1f);
    }
}
