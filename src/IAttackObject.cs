/*
 * Contract for objects that attack targets and expose weapons and an attack transform.
 */
using UnityEngine;

public interface IAttackObject : IObject,
                                 IStateObject
{
    // 攻击
    void Attack(IObject target);

    // 获取武器
    IWeapon GetWeapon(int i);

    UnityEngine.Transform GetAttackTransform();
}
