using UnityEngine;

/// <summary>
/// Ranked match room labels and texture are set by other code; this class has no logic of its own.
/// </summary>
public class UIGrpRankMatchRoom : MonoBehaviour
{
    public UILabel labelModeName;
    public UILabel labelTarget;
    public UITexture TextureMatch;
    public UILabel desc_S;
    public UILabel desc_D;
    public UILabel desc_M;
    public UILabel Rank;

    // use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
