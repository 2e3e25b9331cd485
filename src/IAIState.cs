/*
 * State contract for AI units, notified when a state starts and ends.
 */
using UnityEngine;

public interface IAIState
{
    // 进入战斗状态时调用
    void OnEnter();
    void OnExit();
}
