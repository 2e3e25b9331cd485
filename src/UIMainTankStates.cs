/*
 * Shows status badges for a tank. Awake takes the grid's first four children by index, so their
 * order in the hierarchy decides which badge is which. Refresh sets each warning badge from the
 * tank's state, shows the ready badge only when all three warnings are hidden, and repositions the
 * grid so the visible badges are packed together.
 */
using UnityEngine;

public class UIMainTankStates : MonoBehaviour
{
    protected GameObject noArmor;
    protected GameObject crewNotTrained;
    protected GameObject moduleNotUpgraded;
    protected GameObject ready; 


    public static UIMainTankStates instance;

    protected UIGrid grid;

    // Use this for initialization
    void Awake()
    {
        instance = this;
        grid = gameObject.GetComponent<UIGrid>();
        noArmor = grid.transform.GetChild(0).gameObject;
        crewNotTrained = grid.transform.GetChild(1).gameObject;
        moduleNotUpgraded = grid.transform.GetChild(2).gameObject;
        ready = grid.transform.GetChild(3).gameObject;
    }

    void OnDestroy()
    {
        instance = null;
    }


    public void Refresh(DataWrapper.PlayerTank tank)
    {
        if (tank != null)
        {
            noArmor.SetActive(tank.GetState(DataWrapper.PlayerTank.State.zeroArmor));
            // This badge is shown when the crew is not trained, so the state is negated.
            crewNotTrained.SetActive(!tank.GetState(DataWrapper.PlayerTank.State.crewTrained));
            moduleNotUpgraded.SetActive(tank.GetState(DataWrapper.PlayerTank.State.canUpgrade));

            if (!noArmor.activeSelf && !crewNotTrained.activeSelf && !moduleNotUpgraded.activeSelf)
                ready.gameObject.SetActive(true);
            else
                ready.gameObject.SetActive(false);
            // Called after the visibility changes so the grid lays out only the active badges.
            grid.Reposition();
        }
    }
}
