/*
 * These are store and unlock tables that callers index by position. storePrice and storeGoods pair
 * by index, propsUnlock and unlockCoins are both 4×4, and propsPrice is 4×3. Each driver skill has
 * six display values matched to six upgrade costs. The remaining fields are fixed placement
 * vectors and scroll spacing for the props and main screens.
 */
using UnityEngine;

public static partial class Config {
    /// <summary>
    /// These fourteen prices are index-aligned with the fourteen storeGoods names. Entries 0–6 are
    /// coin packs and 7–13 are jewel packs, both on the same 3-to-198 price ladder, so
    /// storePrice[5] is 128 for "188888Coin" and storePrice[12] is 128 for "588Jewel".
    /// </summary>
    public static float[] storePrice = { 3f, 5f, 10f, 15f, 30f, 128f, 198f, 3f, 5f, 10f, 15f, 30f, 128f, 198f};

    public static string[] storeGoods = { "2000Coin", "4500Coin", "12000Coin", "20000Coin", "45000Coin", "188888Coin", "288888Coin", "5Jewel", "10Jewel", "25Jewel", "45Jewel", "120Jewel", "588Jewel", "988Jewel"};

    public static float[] emeraldPrice = {6, 30, 48, 60};

    //储存道具ID与解锁状态
    public static ResourceName moto = ResourceName.Moto1;
    //储存摩托车可否解锁

    public static bool[,] propsUnlock = {   {true,false,false,false },
                                            {false,false,true,true },
                                            {true,false,false,true },
                                            {false,false,true,true }};

    //储存解锁摩托车所需金币数
    public static int[,] unlockCoins = { {0,2000,20000,50000 },
                                         {500,2500,0,0 },
                                         {0,20000,50000,0},
                                         {2000,3000,0,0 }};
    //储存解锁摩托车所需钻石数
    public static int[,] propsPrice = { {1500,2750,5000},
                                        {300,550,1000},
                                        {1250,2250,4000},
                                        {1500,2750,5000}};

    #region 创建Prefabs坐标

    public static Vector3 motoPositionInProps = new Vector3(100.2f, 0, 0);

    public static Vector3 motoPositionInMain = new Vector3(0, 0, 6);

    public static Vector3 motoScaleInMain = new Vector3(0.8f, 0.8f, 0.8f);

    #endregion

    //储存可点击的摩托车
    public static int casque = 2;
    public static int exhaustPipe = 2;

    public static int driver = 0;

    #region 技能升级

    /// <summary>
    /// Each skill has six levels. The string at index n goes with the cost at the same index in the
    /// matching Upgrade array, so level 0 costs 0 and level 3 costs 25000.
    /// </summary>
    public static string[] driverSkillsZhang = {"5%", "10%", "15%", "20%", "25%", "30%"};

    public static int[] driverSkillsZhangUpgrade = { 0, 5000, 10000, 25000, 50000, 100000};

    public static string[] driverSkillsXue = {  "150%", "175%", "200%", "225%", "250%", "300%"};

    public static int[] driverSkillsXueUpgrade = { 0, 5000, 10000, 25000, 50000, 100000};

    public static string[] driverSkillsWei = { "110%", "115%", "120%", "125%", "130%", "135%" };

    public static int[] driverSkillsWeiUpgrade = {0, 5000, 10000, 25000, 50000, 100000};

    #endregion

    //储存是否为锁定摩托车
    public static bool[] isLockLevel = new bool[6];
    //滚动条金币 钥匙 钻石 区域间隔
    public static float intervalEmerald = 601f;

    public static float intervalProps = 70;

    public static bool isEnterGoldRoad = false;

    public static float startPosForGoldRoad = 200;

    public static float endPosForGoldRoad = 800;
}
