/*
 * Plays a logo movie full screen when this component wakes, unless playOver or SysEnv.isGameRun is
 * already set. On Android it also checks for the movie inside the packaged assets, but that check
 * only logs.
 */
using UnityEngine;
using System.IO;

public class PlayMovie : MonoBehaviour
{


    private bool playOver;

    void Awake()
    {
        Debug.Log("playOver =" + playOver + " SysEnv.isGameRun =" + SysEnv.isGameRun);

        if (!playOver && !SysEnv.isGameRun)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (File.Exists("jar:file://" + Application.dataPath + "!/assets/Movie/logo.mp4"))
                {
                    Debug.Log("存在视频");


                }
            }
            try
            {
                Debug.Log("播放视频");
                //视频播放的的源文件必须在StreamingAseet文件夹中，不然iOS找不到文件
                Handheld.PlayFullScreenMovie("Movie/logo.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);

                // playOver is set only if the playback call returns without throwing. An exception
                // is logged and swallowed, and playOver stays false.
                playOver = true;
            }
            catch(System.Exception ex)
            {
                Debug.Log("视频不能播放 = "+ex.Message);
            }
        }
    }
}
