/*
 * A looping scroll list of PlayerTank entries, each row drawn by MainSelectTankItemView.
 */
using UnityEngine;
using DataWrapper;
using Table;

public class MainSelectTankScrollView : UILoopScrollView<PlayerTank,MainSelectTankItemView> {

}
