/*
 * Marks whether a data change adds, removes or replaces entries.
 */
using UnityEngine;

 
public enum EDataOpration
{
    add,
    remove,
    replace,
};
