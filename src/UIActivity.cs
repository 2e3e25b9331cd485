/*
 * Turns a BlurOptimized effect on the main camera on while this object is enabled and off when it
 * is disabled, adding the component if it is missing.
 */
using UnityEngine;

public class UIActivity : MonoBehaviour
{


    void Start()
    {
    }


    void OnEnable()
    {

        if (Camera.main != null)
        {
            var blurEffect = NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject);
            blurEffect.enabled = true;
        }

    }

    void OnDisable()
    {
        if (Camera.main != null)
        {
            var blurEffect = NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject);
            blurEffect.enabled = false;
        }
    }




}
