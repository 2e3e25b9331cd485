/*
 * Defines hurt event kinds, a cooldown contract updated every frame, and the hit-point contract
 * for objects that take damage and die. MaxType closes HurtInfoType and equals its member count.
 */
using UnityEngine;

public enum HurtInfoType
{
    None,
	Hurt,
	HelpHurt,
	Broken,
	Destroy,
	Found,
    Assist,
    Fire,
    AtkBase,
    DefBase,
    MaxType,
}

public interface ICD
{
	//设置当前CD值
	void SetCD(float f);

	//重置当前cd
	void ResetCD();

    //获取当前CD值
    float GetCD();

    //百分比返回CD
    float GetCDPercent();

    //更新cd
    //每帧调用
    void UpdateCD(float extra = 0);
}

public interface IDestroyableObject : IObject,IStateObject //简写的Hp接口 
{
    // 被攻击
    void OnHit(int val, IAttackObject attacker);

    // 获取当前Hp
    int GetCurrentHP();

    // 死亡时被调用
    void OnDead();

    /// <summary>
    /// Reports whether this object is still alive.
    /// </summary>
    bool IsAlive();
}
