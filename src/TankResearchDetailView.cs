/*
 * Shows a tank's component statistics as a list of label and value rows. Refresh(uint) reads the
 * tank's gun, body, engine, radio, track and turret records and scales their stored integers into
 * display units. It then concatenates labels and values in one component order. The private
 * Refresh fills the grid: it reuses existing child rows, clones the hidden template for extra ones
 * and hides any surplus. The view-equip button opens the tank detail for the last tank ID passed
 * in.
 */
using UnityEngine;
using Table;
using System.Collections.Generic;


public class TankResearchDetailView : MonoBehaviour
{
	public UILabel tankEquipName;
	public TankEquipDetailItemView item;
	public UIGrid grid;
	public UIScrollView scrollview;
	public GameObject viewEquip;

	public uint tankID;

	private void Awake()
	{
		// The template is kept inactive so it never shows as a row; clones inherit that state,
		// which is why each filled row is activated later.
		item.gameObject.SetActive(false);
	}

	public void Refresh( uint tankid )
	{
		tankID = tankid;

		Tank tank = Table.Tank.Get( tankid );
		string gunID = tank.GunID;
		uint bodyID = tank.BodyID;
		string engineID = tank.EngineID;
		string radioID = tank.RadioID;
		string trackID = tank.TrackID;
		string turretID = tank.TurretID;

		// Component fields may hold several IDs separated by '|', and only the first is used, so
		// "1201|1202" gives 1201; the body ID is already a number.
		uint gunid = uint.Parse(gunID.Split('|')[0]);
		uint bodyid = bodyID;
		uint engineid = uint.Parse(engineID.Split('|')[0]);
		uint radioid = uint.Parse(radioID.Split('|')[0]);
		uint trackid = uint.Parse(trackID.Split('|')[0]);
		uint turretid = uint.Parse(turretID.Split('|')[0]);

		tankEquipName.text = Table.Tank.Get(tank.ID).Name;

		Table.TankComponentEngine tankengine = Table.TankComponentEngine.Get( engineid );

		string[] engineAttr = new string[]
		{
			Common.Localized("发动机功率 (马力)"),
			Common.Localized("发动机重量 (kg)"),
		};
		string[] engineData = new string[]
		{
			string.Format("{0}",tankengine.Power*0.01f),
			tankengine.Weight.ToString(),
		};

		string[] gunAttr = null;
		string[] gunData = null;
		Table.TankComponentGun tankgun = Table.TankComponentGun.Get( gunid );
		// A nonzero LoadBulletNum selects ten rows, including LoadBulletCD and LoadBulletSpeed;
		// otherwise eight rows show Rateire in their place.
		if ( tankgun.LoadBulletNum != 0 )
		{
			gunAttr = new string[] {
				Common.Localized("火炮口径(mm)"), 
				Common.Localized("弹夹中的炮弹数量"), 
				Common.Localized("单发装填时间(秒)"), 
				Common.Localized("总装填时间(秒)"), 
				Common.Localized("平均穿透力"),
				Common.Localized("平均伤害"),
				Common.Localized("百米内射击精度"),
				Common.Localized("瞄准时间(秒)"), 
				Common.Localized("火炮重量(kg)"),
				Common.Localized("适用于炮弹种类"),
			};
			// Caliber is stored in tenths and shown with no decimals, and reload times in
			// thousandths shown to three places: a LoadBulletCD of 2500 shows "2.500".
			gunData = new string[] {
				string.Format("{0:F0}",tankgun.Caliber / 10.0f),
				string.Format("{0}",tankgun.LoadBulletNum),
				string.Format("{0:F3}",tankgun.LoadBulletCD / 1000.0f),
				string.Format("{0:F3}",tankgun.LoadBulletSpeed / 1000.0f),
				tankgun.Penetrate.ToString(),				// 平均穿透力
				tankgun.Attack.ToString(), 					// 平均伤害
				string.Format("{0}%",tankgun.OneHundredAccuracy),
				string.Format("{0:F2}",tankgun.AimTime / 100.0f),
				tankgun.Weight.ToString(), 					// 火炮重量
				tankgun.ApplyBulletType.ToString(), 		// 适用于炮弹种类
			};
		}
		else
		{
			gunAttr = new string[] {
				Common.Localized("火炮口径(mm)"), 
				Common.Localized("每分钟射速"), 
				Common.Localized("平均穿透力"),
				Common.Localized("平均伤害"),
				Common.Localized("百米内射击精度"),
				Common.Localized("瞄准时间(秒)"), 
				Common.Localized("火炮重量(kg)"),
				Common.Localized("适用于炮弹种类"),
			};
			gunData = new string[] 
			{
				string.Format("{0:F0}",tankgun.Caliber / 10.0f),
				string.Format("{0:F2}",tankgun.Rateire / 100.0f),
				tankgun.Penetrate.ToString(),				// 平均穿透力
				tankgun.Attack.ToString(), 					// 平均伤害
				string.Format("{0}%",tankgun.OneHundredAccuracy),
				string.Format("{0:F2}",tankgun.AimTime / 100.0f),
				tankgun.Weight.ToString(), 					// 火炮重量
				tankgun.ApplyBulletType.ToString(), 		// 适用于炮弹种类
			};
		}

		Table.TankComponentRadio tankradio = Table.TankComponentRadio.Get( radioid );
		string[] radioAttr = new string[]
		{
			Common.Localized("通信距离 (米)"),
			Common.Localized("通信设备重量 (kg)"),
		};
		string[] radioData = new string[]
		{
			tankradio.RadioDistance.ToString(),
			tankradio.Weight.ToString(),
		};

		Table.TankComponentTrack tanktrack = Table.TankComponentTrack.Get( trackid );
		string[] trackAttr = new string[]
		{
			Common.Localized("最大载重量 (吨)"),
			Common.Localized("旋转速度 (度/秒)"),
			Common.Localized("履带重量 (kg)"),
		};
		string[] trackData = new string[]
		{
			string.Format("{0}",tanktrack.LoadBearing / 100.0f),
			string.Format("{0}",tanktrack.WheelSpeed / 100.0f),
			tanktrack.Weight.ToString(),
		};

		Table.TankComponentTurret tankturret = Table.TankComponentTurret.Get( turretid );
		string[] turretAttr = new string[]
		{
			Common.Localized("炮塔装甲厚度"),
			Common.Localized("炮塔旋转速度 (度/秒)"),
			Common.Localized("观察范围 (米)"),
			Common.Localized("炮塔重量 (kg)"),
		};
		string[] turretData = new string[]
		{
			tankturret.Armor.ToString(),
			string.Format("{0}",tankturret.TurretRotateSpeed / 100.0f),
			tankturret.View.ToString(),
			tankturret.Weight.ToString(),
		};

		Table.TankComponentBody tankbody = Table.TankComponentBody.Get( bodyid );
		string[] bodyAttr = new string[]
		{
			Common.Localized("火炮俯角"),
			Common.Localized("火炮仰角"),
			Common.Localized("生命值"),
			Common.Localized("护甲前面/侧面/后面"),
			Common.Localized("前进速度(km/h)"),
			Common.Localized("后退速度(km/h)"),
			Common.Localized("隐蔽系数静止/开火"),
			Common.Localized("隐蔽系数移动/开火"),
			Common.Localized("车体爬坡度")
		};
		// Body values are stored in hundredths: an Hp of 45000 shows "450", and the armor row
		// joins three scaled values with slashes.
		string[] bodyData = new string[] 
		{
			string.Format("{0}°",tankbody.TurretDownAngel / 100.0f),
			string.Format("{0}°",tankbody.TurretUpAngel / 100.0f),
			string.Format("{0}",tankbody.Hp / 100.0f),
			string.Format("{0}/{1}/{2}",tankbody.Armor1 / 100.0f, tankbody.Armor2 / 100.0f, tankbody.Armor3 / 100.0f),
			string.Format("{0}",tankbody.ForwardSpeed / 100.0f),
			string.Format("{0}",tankbody.BackSpeed / 100.0f),
			string.Format("{0}/{1}",tankbody.StaticHide / 100.0f, tankbody.StaticFireHide / 100.0f),
			string.Format("{0}/{1}",tankbody.DynamicHide / 100.0f, tankbody.DynamicFireHide / 100.0f),
			string.Format("{0}°",tankbody.ClimbingAngle / 100.0f),				// 车体爬坡度
		};

		// Labels and values must be appended in the same component order, since rows pair them by
		// index; there are 30 rows with the ten-row gun layout and 28 with the eight-row one.
		List<string> totalAttr = new List<string> ();
		totalAttr.AddRange(bodyAttr);
		totalAttr.AddRange(gunAttr);
		totalAttr.AddRange(turretAttr);
		totalAttr.AddRange(radioAttr);
		totalAttr.AddRange(engineAttr);
		totalAttr.AddRange(trackAttr);

		List<string> totalData = new List<string> ();
		totalData.AddRange ( bodyData );
		totalData.AddRange ( gunData );
		totalData.AddRange ( turretData );
		totalData.AddRange ( radioData );
		totalData.AddRange ( engineData );
		totalData.AddRange ( trackData );


		Refresh( grid, totalAttr.ToArray (), totalData.ToArray (), null );
	}

	/// <summary>
	/// key must be at least as long as data, and a non-empty dataup just as long, since both are
	/// indexed up to data's length; a null or empty dataup hides the upgrade value and arrow.
	/// </summary>
	void Refresh( UIGrid grid, string[] key, string[] data, string[] dataup = null )
	{
		List<Transform> lists = grid.GetChildList();

		int len = data.Length;
		for (int i = 0; i < len; ++i)
		{
			TankEquipDetailItemView I = null;
			// Rows beyond the existing children are cloned from the template and parented under
			// the grid.
			if ( i >= lists.Count )
			{
				I = GameObject.Instantiate( item ) as TankEquipDetailItemView;
				Common.AddToParent( I.transform, grid.transform );

			}
			else
			{
				I = lists[i].gameObject.GetComponent<TankEquipDetailItemView>();
			}

			I.gameObject.SetActive(true);
			
			I.attr.text = key[i];
			I.num.text = data[i];
			
			if (dataup != null && dataup.Length > 0)
			{
				I.numUpgrade.text = dataup[i];
				I.numUpgrade.gameObject.SetActive(true);
				I.jiantou.gameObject.SetActive(true);
			}
			else
			{
				I.numUpgrade.gameObject.SetActive(false);
				I.jiantou.gameObject.SetActive(false);
			}
		}

		// Children past the data count stay in the grid but are hidden, so a later call with more
		// rows can reuse them.
		for (int i = len; i < lists.Count; ++i)
		{
			
			lists[i].gameObject.SetActive(false);
		}
		
		grid.Reposition();
		scrollview.ResetPosition();
	}

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(viewEquip).onClick = OnViewEquip;
	}

	void OnViewEquip (GameObject go)
	{
		// Uses tankID from the last Refresh, so the button shows whichever tank was displayed most
		// recently.
		UIPlayerBasicProp.OnViewTankDetail (2, (int)tankID);
	}
}
