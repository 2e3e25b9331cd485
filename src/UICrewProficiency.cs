/*
 * Shows the crew proficiency of the currently selected tank and lets the player buy a speed-up to
 * 50%, 75% or 100%. Awake caches the tank, binds the buttons and refreshes, and the panel
 * refreshes again on each tank info update; a crew at full proficiency sends the player straight
 * to the crew skill scenario instead. Refresh stores the five current main properties. BindSpeedup
 * then selects the first option above the current proficiency, which previews the properties at
 * that option's level and copies its cost for BuySpeedup. The camera blur is on only while the
 * panel is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using DortaLix;

public class UICrewProficiency : MonoBehaviour {
        /// <summary>
        /// Main property values at current proficiency, indexed 0 to 4 like the property rows;
        /// refilled by Refresh and compared against in RefreshTankProperty.
        /// </summary>
        protected List<float> currentMainProps = new List<float>();

        public UISprite currentProficiency = null;
        public UISprite speedupProficiency = null;

        public UILabel labelCurrentProficiency = null;
        public UIGrid propertyGrid = null;
        public GameObject propertyItem;

        public UIGrid speedupGrid = null;
        public UILabel speedupCost = null;
        public UISprite speedupCostType = null;
        public UILabel tankName = null;
        public GameObject btn_Skill;
        public GameObject btn_TrainCrew;

        protected GameObject currentSpeedup = null;

        private DataWrapper.PlayerTank tank;
        /// <summary>
        /// Fraction from 0 to 1; keeps its previous value when the tank has no crew entry.
        /// </summary>
        private float proficencyPercent;

        /// <summary>
        /// 0, 1 or 2 for the selected speed-up option, in grid child order.
        /// </summary>
        private byte speedupIdx;

        void OnEnable()
        {
            if (Camera.main != null)
            {
                NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = true;
            }
        }
        void OnDisable()
        {
            if (Camera.main != null)
            {
                NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = false;
            }
        }

        void BindButtons()
        {
            UIEventListener.Get(btn_TrainCrew).onClick = BuySpeedup;
            
            UIEventListener.Get(btn_Skill).onClick = (GameObject go)=>
            {
                SystemLoader.LoadScenerio(EScenario.crewSkill);
            };
            // Clears the selection marker on each option before any is chosen.
            for (int i = 0; i < speedupGrid.transform.childCount; i++)
            {
                SelectSpeedUp(speedupGrid.GetChild(i).gameObject, false);
                UIEventListener.Get(speedupGrid.GetChild(i).gameObject).onClick = OnClickSpeedup;
            }
        }

        /// <summary>
        /// Option 0 has no purchase path here. The cost is parsed from the label that
        /// OnClickSpeedup copied, so the label must hold a plain unsigned number or uint.Parse
        /// throws.
        /// </summary>
        void BuySpeedup(GameObject go)
        {
            if (speedupIdx > 0)
            {
                // Option 1 is paid in coin and sends 2 as the second argument; option 2 is paid in
                // gold and sends 1.
                if (speedupIdx == 1)
                {
                    UIAlert.UseCoin(uint.Parse(speedupCost.text), () =>
                    {
                        CrewManager.SendSpeedUp(DataWrapper.Player.instance.currentSelectedTank.id, 2);
                    });
                }

                if (speedupIdx == 2)
                {
                    UIAlert.UseGold(uint.Parse(speedupCost.text), () =>
                    {
                        CrewManager.SendSpeedUp(DataWrapper.Player.instance.currentSelectedTank.id, 1);
                    });
                }
            }
        }

        void SelectSpeedUp(GameObject go, bool b)
        {
            go.transform.FindChild("Selected").gameObject.SetActive(b);
        }

        void OnClickSpeedup(GameObject go)
        {
            if (currentSpeedup != null)
            {
                SelectSpeedUp(currentSpeedup, false);
            }
            currentSpeedup = go;
            SelectSpeedUp(currentSpeedup, true);

            // Any child other than the first two counts as option 2.
            if (go == speedupGrid.transform.GetChild(0).gameObject)
            {
                speedupIdx = 0;
            }
            else if (go == speedupGrid.transform.GetChild(1).gameObject)
            {
                speedupIdx = 1;
            }
            else
            {
                speedupIdx = 2;
            }

            // The preview fill is set before RefreshTankProperty runs, because that method reads
            // it as the proficiency to preview.
            switch (speedupIdx)
            {
                case 0:
                    speedupProficiency.fillAmount = 0.5f;
                    break;
                case 1:
                    speedupProficiency.fillAmount = 0.75f;
                    break;
                case 2:
                    speedupProficiency.fillAmount = 1f;
                    break;
            }

            RefreshTankProperty();

            // The currency icon comes from the first child of the option's Cost label.
            var findCost = go.transform.FindChild("Cost");
            speedupCost.text = findCost.GetComponent<UILabel>().text;
            speedupCostType.spriteName = findCost.GetChild(0).GetComponent<UISprite>().spriteName;
        }

        /// <summary>
        /// Needs currentMainProps from Refresh. The shown gain is the absolute difference, so
        /// properties that fall as they improve still show a positive number: a current 2.0 and a
        /// preview 1.6 give 0.40, with the culture's default decimals.
        /// </summary>
        void RefreshTankProperty()
        {
            for (int i = 0; i < 5; i++)
            {
                var propIdx = (TankMainProp)i;
                var curValue = tank.GetMainProperty(propIdx, speedupProficiency.fillAmount);
                var curUpValue = Mathf.Abs(currentMainProps[i] - curValue);

                UIObjectMap map = propertyGrid.GetChild(i).GetComponent<UIObjectMap>();
                map.Get("upValue").GetComponent<UILabel>().text = string.Format("{0:N}", curUpValue);
                map.Get("value").GetComponent<UILabel>().text = string.Format("{0:N}", curValue);
            }
        }

        void Awake()
        {
            Init();
            // Unregistered in OnDestroy.
            Singleton<EventManager>.Instance.Reg(GameEventType.TankInfoUpdateRsp, OnEvent);
        }
        void OnDestroy()
        {
            Singleton<EventManager>.Instance.UnReg(GameEventType.TankInfoUpdateRsp, OnEvent);
        }

        void OnEvent(GameEventType e, object[] args)
        {
            Refresh();
        }

        void UpdateProficencyPercent()
        {
            var crew = CrewManager.GetCrew(tank.id);
            if (crew != null) proficencyPercent = crew.GetProficencyPercent();
        }

        void Init()
        {
            tank = DataWrapper.Player.instance.currentSelectedTank;
            tankName.text = tank.data.Name;
            BindButtons();
            Refresh();
        }

        void Refresh()
        {
            UpdateProficencyPercent();
            // Full proficiency leaves nothing to speed up, so the panel hands over to the crew
            // skill scenario.
            if (proficencyPercent == 1)
            {
                SystemLoader.LoadScenerio(EScenario.crewSkill);
                return;
            }

            labelCurrentProficiency.text = string.Format("{0:F0}%", proficencyPercent * 100);
            currentProficiency.fillAmount = proficencyPercent;
            speedupProficiency.fillAmount = 0;

            // The loops below and RefreshTankProperty use the first five children of propertyGrid.
            Common.SmartGrid(propertyGrid, 5, propertyItem);

            currentMainProps.Clear();
            for (int i = 0; i < 5; i++)
            {
                InitProperty(propertyGrid.GetChild(i).gameObject, i);
            }

            BindSpeedup();
        }

        void InitProperty(GameObject go, int idx)
        {
            var name = string.Empty;
            var map = go.GetComponent<UIObjectMap>();
            var arrow = map.Get("arrow");

            // The label picks an explicit member for each row, while the stored value uses
            // (TankMainProp)idx, so the two agree only if those members are 0 to 4 in this order.
            // The AimTime and Accuracy rows turn their arrow by 180 degrees.
            switch (idx)
            {
                case 0:
                    name = Common.GetTankMainPropName(TankMainProp.RotateSpeed);
                    break;
                case 1:
                    name = Common.GetTankMainPropName(TankMainProp.ShootSpeed);
                    break;
                case 2:
                    name = Common.GetTankMainPropName(TankMainProp.AimTime);
                    var e = arrow.transform.localEulerAngles;
                    e.z = 180;
                    arrow.transform.localEulerAngles = e;
                    break;
                case 3:
                    name = Common.GetTankMainPropName(TankMainProp.Accuracy);
                    e = arrow.transform.localEulerAngles;
                    e.z = 180;
                    arrow.transform.localEulerAngles = e;
                    break;
                case 4:
                    name = Common.GetTankMainPropName(TankMainProp.View);
                    break;
            }

            map.Get("name").GetComponent<UILabel>().text = name;

            currentMainProps.Add(tank.GetMainProperty((TankMainProp)idx));
        }

        void BindSpeedup()
        {
            var lv = (int) tank.data.Level;
            // Costs are indexed by tank level, so crewProCosts needs an entry for every level.
            var cost = CrewManager.crewProCosts[lv];

            // Only options 1 and 2 get a cost here; option 0 keeps whatever its label holds.
            speedupGrid.transform.GetChild(1).Find("Cost").GetComponent<UILabel>().text = cost.coin.ToString();
            speedupGrid.transform.GetChild(2).Find("Cost").GetComponent<UILabel>().text = cost.gold.ToString();

            var go = speedupGrid.transform.GetChild(0).gameObject;
            // Options already reached are hidden and the next one is selected: at 0.6 the 50%
            // option is hidden and the 75% option is selected; at 0.8 only the 100% option
            // remains.
            if (proficencyPercent >= 0.5f)
            {
                speedupGrid.transform.GetChild(0).gameObject.SetActive(false);
                go = speedupGrid.transform.GetChild(1).gameObject;
                if (proficencyPercent >= 0.75f)
                {
                    speedupGrid.transform.GetChild(1).gameObject.SetActive(false);
                    go = speedupGrid.transform.GetChild(2).gameObject;
                }
            }
            speedupGrid.Reposition();
            OnClickSpeedup(go);
        }

}
