/*
 * Read-only bullet parameters: speed, gravity and an integer type code.
 */
using UnityEngine;

public interface IBullet
{
    float GetSpeed();

    float GetGravity();

    int GetType();
};
