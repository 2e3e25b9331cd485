/*
 * Uses the top bar's behaviour unchanged; it adds no members of its own.
 */
using UnityEngine;


public class UIPlayerBasicPropMain : UIPlayerBasicProp
{
}
