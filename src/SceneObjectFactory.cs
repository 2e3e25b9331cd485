using UnityEngine;

/// <summary>
/// Builds the scene objects the battle server adds while a battle runs.
/// </summary>
public static class SceneObjectFactory
{
    private const string BlockResPath = "SceneBlock/";

    /// <summary>
    /// A block of model (the prefab SceneBlock/&lt;model&gt;) with server id id, standing at pos and
    /// facing along dir (kept unturned for a zero dir).
    /// </summary>
    public static ASceneObject CreateSceneBlcok(uint id, uint model, Vector3 pos, Vector3 dir)
    {
        GameObject go = Common.GenerateResource(BlockResPath + model, ObjectState.State.Normal);
        if (go == null)
        {
            go = new GameObject();
        }
        go.name = "block_" + id;
        go.transform.position = pos;
        if (dir != Vector3.zero)
        {
            go.transform.rotation = Quaternion.LookRotation(dir);
        }
        ASceneObject block = go.GetComponent<ASceneObject>();
        if (block == null)
        {
            block = go.AddComponent<ASceneObject>();
        }
        block.SetPlayerID(id);
        block.Activate();
        return block;
    }
}
