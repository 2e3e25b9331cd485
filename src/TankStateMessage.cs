/*
 * Wraps a list of PlayerTank objects for passing as one message; it has no logic.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;
using DataWrapper;
using DortaLix;

// 状态变化
public class TankStateMessage
{
	public List<PlayerTank> tanks;
}
