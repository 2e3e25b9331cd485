/*
 * Builds tank objects from Table.Tank rows, turns them into local, remote or AI tanks, and spawns
 * their bullets. CreateTankObject loads the model, applies replacement textures found in
 * persistent storage, and either merges hull meshes for low detail or marks the tank as detailed.
 * The Create methods then add the controller component, set data and ID, look up the smoke dummy
 * and, for the low-detail remote and AI tanks, add a two-level LOD group. CreateBullet and
 * CreateOnlineBullet take bullets from pools and share each tank's lastFireEffTime, so muzzle
 * effects play at most once per second.
 */
using UnityEngine;
using hamsterbyte.PoolMaster;

public class TankFactory : MonoBehaviour
{
    public static void ApplyCoating(GameObject tank, ushort coatingID, bool isPlayer = true)
    {
        // ID 0 means no coating and leaves the materials unchanged; a texture that fails to load
        // also returns early.
        if (coatingID == 0)
            return;
        Table.TankCoating tc = Table.TankCoating.Get(coatingID);
        Texture tex = Common.LoadResource("Coating/" + tc.CoatingRes, tank.GetComponent<TankParts>()) as Texture;
        if (tex == null)
            return;
        Material render = tank.GetComponent<TankParts>().GetBodyMaterial();
        render.SetTexture("_SecondTexture", tex);
        // The coating goes into _SecondTexture tiled 3×3; the extra material gets the same only
        // when GetExtraMaterial returns one.
        render.SetTextureScale("_SecondTexture", new Vector2(3.0f, 3.0f));
        //炮管的贴图设置
        render = tank.GetComponent<TankParts>().GetExtraMaterial();
        if (render != null)
        {
            render.SetTexture("_SecondTexture", tex);
            render.SetTextureScale("_SecondTexture", new Vector2(3.0f, 3.0f));
        }
    }
    //创建坦克显示对象
    public static GameObject CreateTankObject(uint tankID,bool detailed = false,bool isSelfTeam = true)
    {
        // Unknown IDs and models that fail to load are logged and give null, and every caller here
        // checks for that before adding components.
        if (!Table.Tank.datas.ContainsKey(tankID))
        {
            Util.Log("error tankid = " + tankID);
            return null;
        }
        Table.Tank tank = Table.Tank.Get(tankID);
        GameObject tankObj = Common.GenerateResource("Tank/" + tank.ModelID);

        if (tankObj == null)
        {
            Debug.LogErrorFormat("{0} not find id {1} ", tank.ModelID, tankID);
            return null;
        }
        
        tankObj.AddComponent<WarehouseTank>();
        tankObj.SetActive(true);


        // A file at mods/textures/<ModelID>/<ModelID>.jpg in persistent storage replaces the
        // body's main texture, and <ModelID>_bump.jpg replaces its normal map. LoadImage resizes
        // the 512×512 placeholder texture to the image's own size.
        string path = string.Format("{0}/{1}/{2}", "mods/textures", tank.ModelID, tank.ModelID + ".jpg");
        if (FileUtils.ExistsInPersistent(path))
        {
            byte[] jpgData = FileUtils.ReadFileInPersistent(path, false);
            Texture2D tt = new Texture2D(512, 512);
            tt.LoadImage(jpgData);
            Material render = tankObj.GetComponent<TankParts>().GetBodyMaterial();
            render.SetTexture("_MainTex",tt);
        }
        path = string.Format("{0}/{1}/{2}", "mods/textures", tank.ModelID, tank.ModelID + "_bump.jpg");
        if (FileUtils.ExistsInPersistent(path))
        {
            byte[] jpgData = FileUtils.ReadFileInPersistent(path, false);
            Texture2D tt = new Texture2D(512, 512);
            tt.LoadImage(jpgData);
            Material render = tankObj.GetComponent<TankParts>().GetBodyMaterial();
            render.SetTexture("_BumpMap", tt);
        }

        if (tankObj != null)
        {
            // Non-detailed tanks have most hull meshes merged; detailed ones only get the flag set
            // on TankParts.
            if (!detailed)
                tankObj = MakeLowDetailTank(tankObj);
            else
                tankObj.gameObject.GetComponent<TankParts>().detailed = true;
            tankObj.SetActive(true);
            // The normal-map shader keyword follows the detailed-tank battle setting, independent
            // of the detailed argument.
            bool isOD = BattleSettings.GetBool(BattleSettings.type.detailedTank);
            if(isOD)
                tankObj.GetComponent<TankParts>().GetBodyMaterial().EnableKeyword("_NORMALMAP");
            else
                tankObj.GetComponent<TankParts>().GetBodyMaterial().DisableKeyword("_NORMALMAP");
        }

        return tankObj;
    }

    //合并坦克网格并且不需要碰撞体的
    private static GameObject CombineMesh_NoCollision(string combineMeshName, Transform parent, GameObject root)
    {

        // ping is parented under parent when one is given. The CombinedMesh component is removed
        // right after Combine, and each source MeshRenderer and MeshFilter is destroyed so only
        // the merged mesh draws.
        GameObject ping = new GameObject(combineMeshName);
        if (parent != null)
        {
            ping.transform.parent = parent;
        }
        CombinedMesh info = ping.AddComponent<CombinedMesh>();
        info.KeepPosition = true;
        info.RootNode = root;

        MeshFilter[] list = root.GetComponentsInChildren<MeshFilter>();

        if (list.Length > 0)
        {

            info.MeshObjects = list;
            info.PivotMode = CombinedMesh.EPivotMode.Keep;
            
            info.Combine();
            Object.DestroyImmediate(info);

            foreach (MeshFilter filter in list)
            {
                MeshRenderer r = (filter as Component).gameObject.GetComponent<MeshRenderer>();
                if (filter != null)
                {
                    Object.DestroyImmediate(r);
                }
                Object.DestroyImmediate(filter);
            }
        }
        else
        {
            // With no meshes the new object is destroyed; Unity's equality then treats it as null,
            // which the caller tests for.
            Object.DestroyImmediate(ping);
        }


        return ping;
    }

    //把坦克变成只有低模可见
    public static GameObject MakeLowDetailTank(GameObject tank)
    {
        // Works on the given tank in place and returns the same object.
        GameObject combinTank = tank;
        // The first child is taken as the body root whose meshes get merged.
        Transform selfbody = tank.transform.GetChild(0);

        TankParts combineTankParts = combinTank.GetComponent<TankParts>();

        if (combineTankParts != null)
        {
            // Moving the track, turret and hull parts to the tank root takes them out of the
            // merged subtree, so each keeps its own mesh and transform. Track and hull return
            // under the body root afterward, while the turret stays under the tank root.
            combineTankParts.lvdai.transform.parent = tank.transform;
            combineTankParts.paota.transform.parent = tank.transform;
            combineTankParts.cheshen.transform.parent = tank.transform;
            
            GameObject body = CombineMesh_NoCollision("combine_body", combinTank.transform, selfbody.gameObject);
            if (body != null)
            {
                body.layer = tank.gameObject.layer;
                body.transform.parent = selfbody;
            }

            combineTankParts.lvdai.transform.parent = selfbody;
            combineTankParts.cheshen.transform.parent = selfbody;

            // combinedBody ends up null when there was nothing to merge.
            combineTankParts.combinedBody = body;
        }
        return combinTank;
    }


    //创建网络PVP的其他玩家坦克
    //playerTeam：是否玩家自己阵营
    public static TankBase CreatePVPOtherPlayer(uint tankID,uint userID,bool night = false,bool playerTeam = false)
    {
        GameObject tank = CreateTankObject(tankID,false,playerTeam);

        TankBase tb = null;
        if (tank != null)
        {
            Table.Tank data = Table.Tank.Get(tankID);
            // Remote players get a low-detail model, a position sync component and a
            // TankPlayerOnline controller.
            TankNetPosSync net = tank.AddComponent<TankNetPosSync>();
            tb = tank.AddComponent<TankPlayerOnline>();

            
            tb.SetData(data);
            tb.SetPlayerID(userID);

            Debug.LogWarning("Create PVP other player " + userID);

            CreateTankNormalEffect(tb, tankID);
        }
        if (tank != null)
            AddLOD(tank);

        return tb;
    }

    public static TankBase CreatePVPAI(uint tankDataID, uint aiID, Vector3 pos,bool night = false, bool isSelfTeam = true)
    {
        Debug.LogWarning("Create CreatePVPAI " + aiID);

        Table.Tank tableData = Table.Tank.datas[tankDataID];
        
        GameObject tank = CreateTankObject(tankDataID,false,isSelfTeam);

        TankBase tb = null;
        Util.Log(tableData.ModelID);


        if (tank != null)
        {
            tb = CreateTankAI(tank, tableData, tankDataID,aiID,pos, night);
            TankAIOnline aiOnline = tb as TankAIOnline;
            
            aiOnline.AddShadowPlayer();
        }
        // tb stays null when the tank object failed to build, so this line is skipped
        // unless CreateTankObject succeeded.
        if (tb != null)
            tb.gameObject.SetActive(true);

        if (tank != null)
            AddLOD(tank);

        return tb;
    }

    public static TankBase CreateTankAI(GameObject playerTank, Table.Tank data, uint tankDataID, uint aiID,Vector3 pos,bool night = false)
    {
        TankBase tb = null;
        // The guide controller replaces TankAIOnline while SysEnv.firstBattleGuide is set;
        // position is applied before the ID and data.
        if (SysEnv.firstBattleGuide)
        {
            tb = playerTank.AddComponent<TankAIGuide>();
        }
        else
        {
            tb = playerTank.AddComponent<TankAIOnline>();
        }
        tb.transform.position = pos;

        tb.SetPlayerID(aiID);
        
        tb.SetData(data);
        
        CreateTankNormalEffect(tb, tankDataID);

        return tb;
    }

    public static TankBase CreatePVPPlayer(uint tankDataID, uint userID, bool night = false)
    {
        Table.Tank data = Table.Tank.datas[tankDataID];

        // The local player's tank is built at full detail and gets no LOD group.
        GameObject tank = CreateTankObject(tankDataID,true);
        if (tank == null)
            return null;


        TankPlayer tankPlayer = tank.AddComponent<TankPlayer>();
        tankPlayer.SetData(data);
        tankPlayer.SetPlayerID(userID);
        
        CreateTankNormalEffect(tankPlayer,tankDataID);

        return tankPlayer;
    }

    //创建玩家使用的坦克
    public static TankBase CreateTankPlayer(string tankDataID, bool night = false)
    {
        return null;
    }

    //创建坦克的喷烟图片
    public static void CreateTankNormalEffect(TankBase tankBase, uint tankID)
    {
        // dummy_yanwu is set from the child at tank/root/d_000, or to null when that path does not
        // exist.
        Transform yanwuTrans = tankBase.transform.Find("tank/root/d_000");
        tankBase.dummy_yanwu = yanwuTrans;

        Table.Tank data = Table.Tank.Get(tankID);
    }

    /// <summary>
    /// add lod,简单处理
    /// </summary>
    public static void AddLOD(GameObject tank)
    {
        LODGroup group = tank.AddComponent<LODGroup>();

        GameObject lowTank = Common.GenerateResource("TankLOD");
        lowTank.transform.position = tank.transform.position;
        // LOD 0 collects the tank's renderers before the low model is attached, so the low meshes
        // are not part of it; it shows until the tank falls below 1.5% of screen height. LOD 1
        // uses the first two renderers of the TankLOD resource, moved under the hull and turret so
        // they follow those parts. Its threshold of 0 keeps it shown at any smaller size.
        LOD[] lods = new LOD[2];
        

        for (int i = 0; i < 2; i++)
        {
            Renderer[] renderers = null;
            float distance = 0.0f;
            switch (i)
            {
                case 0:
                    renderers = tank.GetComponentsInChildren<Renderer>();
                    distance = 0.015f;
                    break;
                case 1:
                    renderers = lowTank.GetComponentsInChildren<Renderer>();
                    var tankParts = tank.GetComponent<TankParts>();
                    renderers[0].transform.parent = tankParts.cheshen.transform;
                    renderers[1].transform.parent = tankParts.paota.transform;
                    // The TankLOD resource must hold at least two renderers. Destroying its root
                    // takes effect at the end of the frame, and the two moved renderers are no
                    // longer its children, so they survive.
                    GameObject.Destroy(lowTank);
                    break;
            }
            lods[i] = new LOD(distance, renderers);
        }

        group.SetLODs(lods);
        group.RecalculateBounds();
    }

    //创建子弹
    public static GameObject CreateBullet(IAttackObject owner, int bulletType,int bulletOrder, Vector3 endPos, float spd, bool isInit = false)
    {
        TankBase tankBase = owner as TankBase;

        string bulletRes = "bullet";

        // The muzzle position is advanced by one frame of the tank's travel: speed 10 and
        // deltaTime 0.02 put the bullet 0.2 units ahead along the hull's forward.
        Vector3 startPos = tankBase.dummy_paoguan.position + tankBase.transform.forward * Time.deltaTime * tankBase.GetCurrentSpeed();

        Vector3 bulletDir = (endPos - startPos).normalized;
        // The bullet faces endPos on spawn; if the pool returns null, the method returns null with
        // no effect.
        GameObject bullet = PoolObjectManager.Spawn(bulletRes, startPos,Quaternion.LookRotation(bulletDir));
        
        if (bullet != null)
        {
            TankBulletBase tankBullet = bullet.GetComponent<TankBulletBase>();
            ITurret turret = owner.GetWeapon(0) as ITurret;

            tankBullet.Init(tankBase.player.basic.GunID, bulletType,bulletOrder, spd, owner,endPos);

            // The muzzle effect needs the owner in sight and a d_paoguan dummy, is skipped for the
            // player in sniper mode, and lastFireEffTime limits it to once per second.
            if (owner.IsInSight() && owner.GetDummy("d_paoguan") != null)
            {
                tankBase = owner as TankBase;
                if (tankBase.isPlayer && UIAiming.Instance().sniperMode)
                {
                    return bullet;
                }

                if(Time.time - tankBase.lastFireEffTime > 1.0f)
                {
                    PoolTankEffectSpawner.SpawnEffect(tankBase, TankEffectType.attack, owner.GetDummy("d_paoguan").position, Quaternion.LookRotation(bulletDir));
                    tankBase.lastFireEffTime = Time.time;
                }                
            }
        }
        return bullet;
    }


    //创建联网的子弹,与Create方法等效
    public static GameObject CreateOnlineBullet(TankBase owner,TankBase target,int bulletType, int bulletOrder, Vector3 pos, float spd)
    {
        // Online bullets start 0.1 units ahead of the muzzle along its forward axis, with identity
        // rotation, and get their target before Init.
        GameObject bullet = PoolMaster.SpawnRandomReference("bulletOnline",owner.dummy_paoguan.position + owner.dummy_paoguan.transform.forward * 0.1f, Quaternion.identity);
        if (bullet != null)
        {
            TankBase tankBase = owner;
            TankBulletOnline bulletScript = bullet.GetComponent<TankBulletOnline>();
            bulletScript.target = target;
            bulletScript.Init(owner.player.basic.GunID, bulletType, bulletOrder, spd, owner, pos);

           
            //再获取炮口方向的特效
            if (owner.IsInSight() && owner.GetAttackTransform() != null && owner.GetDummy("d_paoguan") != null && Time.time - tankBase.lastFireEffTime > 1.0f)
            {
                PoolTankEffectSpawner.SpawnEffect(tankBase, TankEffectType.attackSmoke, owner.GetDummy("d_paoguan").position, Quaternion.identity);
                tankBase.lastFireEffTime = Time.time;
            }
        }
        return bullet;
    }


}
