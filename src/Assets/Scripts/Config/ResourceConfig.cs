/*
 * Holds fixed relative paths that are passed to Resource.LoadResource, grouped as constants under
 * Config.ResourcePath. Folder entries end in a slash so callers can append a file name, as
 * GUITipMessage does with letterOnPath. The car, moto, prop and road entries each name a single
 * asset and are used whole.
 */
using UnityEngine;

public static partial class Config {

    /// <summary>
    /// 图片资源路径
    /// </summary>
    public class ResourcePath {
        /// <summary>
        /// 车机贴图
        /// </summary>
        public const string CarTexturePath = "CarTexture/";
        /// <summary>
        /// GUITipMessage builds names such as "letter_on/" + 'r' + "_on", giving "letter_on/r_on".
        /// Without the trailing slash, the folder and file name would run together.
        /// </summary>
        public const string letterPath = "letter/";
        public const string letterOnPath = "letter_on/";
        public const string letterTexture = "letter_texture/";
        public const string soundPath = "Sound/";

        #region Object

        public const string CloseCarPath = "CarObject/ClosedCar";
        public const string PickUpCarPath = "CarObject/PickUpCar";
        public const string FreightCarPath = "CarObject/FreightCar";
        public const string FireTruckCarPath = "CarObject/FireTruck";
        public const string PikaCarPath = "CarObject/PikaCar";
        public const string SchoolBusPath = "CarObject/SchoolBus";
        public const string AmbulanceCarPath = "CarObject/jiuhuche";

        #endregion Object

        #region Moto

        public const string moto2Path = "MotoObject/moto002";

        #endregion Moto

        #region 道具模型

        //Prefabs
        public const string moto1 = "Props/moto01";
        public const string moto2 = "Props/moto02";
        public const string moto3 = "Props/moto03";
        public const string moto4 = "Props/moto04";
        //Main
        public const string nitrogen = "Props/danqi";
        public const string magnet = "Props/xitieshi";
        public const string invincible = "Props/dunpai";
        public const string time = "Props/lock";
        public const string emerald = "Props/baoshi";
        //Props
        public const string nitrogenGift = "Props/PropsGIft/danqi";
        /// <summary>
        /// Each gift path repeats the main prop's file name under Props/PropsGIft, so a renamed
        /// prop asset needs both of its entries changed.
        /// </summary>
        public const string magnetGift = "Props/PropsGIft/xitieshi";
        public const string invincibleGift = "Props/PropsGIft/dunpai";
        public const string timeGift = "Props/PropsGIft/lock";
        public const string emeraldGift = "Props/PropsGIft/baoshi";

        #endregion 道具模型


        #region 道路类型

        public const string road1 = "Roads/Road";

        public const string road2 = "Roads/RoadHighwayOne";

        public const string road3 = "Roads/RoadPark";

        public const string road4 = "Roads/RoadTown";

        public const string goldRoad = "Roads/GoldRoads";

        #endregion

        #region 头文件路径

        /// <summary>
        /// Unlike the letter folders, these have no trailing slash, so a caller appending a file
        /// name must add the separator itself.
        /// </summary>
        public const string flagPath = "Flag";

        public const string headPath = "HeadImage";

        #endregion
    }
}
