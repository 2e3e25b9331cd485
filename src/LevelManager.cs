/*
 * A concrete level manager that adds nothing to LevelManagerBase.
 */
using UnityEngine;
using DortaLix;

public class LevelManager : LevelManagerBase
{
}
