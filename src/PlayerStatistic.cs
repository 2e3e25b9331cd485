/*
 * Groups four private boolean check flags; the empty constructor leaves each one false.
 */
using UnityEngine;

public class PlayerStatistic
{
    #region 检测数据

    private bool rankUp;//大于当前军衔等级			
    private bool autoPopTask;//任务条件判定		

    private bool autoPopAD;//是否可以显示广告
    private bool autoPopShowTimesToUpgrade;//任务显示次数判定
    #endregion

    public PlayerStatistic()
    {

    }
}
