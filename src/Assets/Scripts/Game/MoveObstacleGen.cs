/*
 * Spawns and recycles the oncoming obstacle cars. Start loads six car prefabs. ProduceObstacles
 * takes a car of the requested type from the GlobalCacheSys pool, or instantiates one, then writes
 * speed, turn settings, lane, pose and cleared state flags into its CarAI. It also enables the
 * car's colliders and renderer. Helper methods pick lanes, colours, turning, car counts and z
 * spacing from the static IntoHole.gameLevel, keeping new cars at least carDistanceForMoto ahead
 * of this object. ResetMoveObstacleGen parks pooled cars behind the start and frees them.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveObstacleGen : MonoBehaviour {
    /// <summary>
    /// Lane centres along x; roadway r maps to carStandardPostionX[r - 1], so lane 2 sits at 0.
    /// </summary>
    private float[] carStandardPostionX = { -2.0f, 0.0f, 2.0f };
    /// <summary>
    /// Lengths indexed by CarAI.size - 1, and size is the car type's enum value, so positioning
    /// needs those values within 1–6.
    /// </summary>
    private float[] carLength = { 2.0f, 3.0f, 7.0f, 5.0f, 5.0f, 5.0f };
    private GameObject ClosedCar;
    private GameObject PickupCar;
    private GameObject FreightCar;
    private GameObject FireTruckCar;
    private GameObject PikaCar;
    private GameObject SchoolBus;
    private int initZCount; //做临时间隔使用
    private int produceCarCount; //当前地图产生车子的数量

    private float initCarY;
    Vector3 initPosition;
    Quaternion initRotation;
    /// <summary>
    /// Minimum z gap between this object and a newly placed car, and the base for the first car's
    /// random offset.
    /// </summary>
    public static float carDistanceForMoto = 40.0f;

    void Start() {
        initCarY = 0.1f;
        initPosition = new Vector3(0, initCarY, -50);
        initRotation = new Quaternion(0, 180, 0, 0);
        ClosedCar = Resource.GetGameObject(Config.ResourcePath.CloseCarPath,
            OrignalObjectName.CloseCarPre);
        PickupCar = Resource.GetGameObject(Config.ResourcePath.PickUpCarPath,
            OrignalObjectName.PickupCarPre);
        FreightCar = Resource.GetGameObject(Config.ResourcePath.FreightCarPath,
            OrignalObjectName.FreightCarPre);
        FireTruckCar = Resource.GetGameObject(Config.ResourcePath.FireTruckCarPath,
            OrignalObjectName.FireTruckCarPre);
        PikaCar = Resource.GetGameObject(Config.ResourcePath.PikaCarPath,
            OrignalObjectName.PikaCarPre);
        SchoolBus = Resource.GetGameObject(Config.ResourcePath.SchoolBusPath,
            OrignalObjectName.SchoolBusPre);
    }

    void Update() {

    }


    /// <summary>
    /// 产生障碍物
    /// </summary>
    /// <param name="carType">车源类型</param>
    /// <param name="obstaclesCarSpeed">车速</param>
    /// <param name="isTurn">是否开始转向</param>
    /// <param name="turnDirection">方向</param>
    /// <param name="roadway">道路</param>
    /// <param name="carPostion">车辆的位置</param>
    /// <param name="carRotation">车行驶方向</param>
    /// <param name="startToTurnDistance">开始和摩托距离</param>
    /// <returns>障碍物</returns>
    public GameObject ProduceObstacles(ResourceName carType,
        float obstaclesCarSpeed, bool isTurn, int turnDirection, int roadway,
        Vector3 carPostion, Quaternion carRotation, float startToTurnDistance) {
        Transform car = null;
        // Every field below is overwritten, so leftover state on a recycled car does not leak into
        // its new use.
        car = GetCar(carType);
        CarAI carAI = car.GetComponent("CarAI") as CarAI;
        carAI.speed = obstaclesCarSpeed;
        carAI.isTurn = isTurn;
        // Colour 0 means none assigned, so a recycled car keeps its earlier colour and a new one
        // gets a random 1–5.
        if (carAI.color == 0) {
            carAI.color = RandomCarColor();
        }
        // The enum value of the car type doubles as the size index into carLength.
        carAI.size = (int)carType;
        carAI.turnDirection = turnDirection;
        carAI.roadway = roadway;
        car.position = carPostion;
        car.rotation = carRotation;
        carAI.isUsed = true;
        carAI.turnCompleted = false;
        carAI.changeMaterialsFinished = false;
        carAI.startToRestore = false;
        carAI.startToTurnDistance = startToTurnDistance;
        // Colliders on the car and its active children are switched on with the root renderer, so
        // a pooled car becomes visible and hittable together.
        BoxCollider[] cols = car.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider col in cols) {
            col.enabled = true;
        }
        car.renderer.enabled = true;
        return car.gameObject;
    }

    /// <summary>
    /// 创建车
    /// </summary>
    /// <param name="carType">车类型</param>
    /// <returns>车</returns>
    private GameObject CreateCar(ResourceName carType) {
        // Instantiates the prefab for carType at the origin and registers it in the cache as an
        // ObstacleCar under that type. Any other type leaves car null.
        GameObject car = null;
        switch (carType) {
            case ResourceName.ClosedCar:
                car = Instantiate(ClosedCar, Vector3.zero, new Quaternion(0, 180, 0, 0)) as GameObject;
                GlobalCacheSys.AddCacheGameObject(car.gameObject,
                    ResourceName.ClosedCar, GlobalCacheType.ObstacleCar);
                break;
            case ResourceName.PickupCar:
                car = Instantiate(PickupCar, Vector3.zero, new Quaternion(0, 180, 0, 0)) as GameObject;
                GlobalCacheSys.AddCacheGameObject(car.gameObject,
                    ResourceName.PickupCar, GlobalCacheType.ObstacleCar);
                break;
            case ResourceName.FreightCar:
                car = Instantiate(FreightCar, Vector3.zero, new Quaternion(0, 180, 0, 0)) as GameObject;
                GlobalCacheSys.AddCacheGameObject(car.gameObject,
                    ResourceName.FreightCar, GlobalCacheType.ObstacleCar);
                break;
            case ResourceName.FireTruckCar:
                car = Instantiate(FireTruckCar, Vector3.zero, new Quaternion(-90, 0, 0, 0)) as GameObject;
                GlobalCacheSys.AddCacheGameObject(car.gameObject,
                    ResourceName.FireTruckCar, GlobalCacheType.ObstacleCar);
                break;
            case ResourceName.PikaCar:
                car = Instantiate(PikaCar, Vector3.zero, new Quaternion(-90, 0, 0, 0)) as GameObject;
                GlobalCacheSys.AddCacheGameObject(car.gameObject,
                    ResourceName.PikaCar, GlobalCacheType.ObstacleCar);
                break;
            case ResourceName.SchoolBus:
                car = Instantiate(SchoolBus, Vector3.zero, new Quaternion(-90, 0, 0, 0)) as GameObject;
                GlobalCacheSys.AddCacheGameObject(car.gameObject,
                    ResourceName.SchoolBus, GlobalCacheType.ObstacleCar);
                break;
        }

        return car;
    }

    /// <summary>
    /// 获取一个新的障碍物
    /// </summary>
    /// <param name="carType">类型</param>
    /// <returns>障碍物</returns>
    private Transform GetCar(ResourceName carType) {
        GameObject car = null;

        // On a cache miss a new car is created and flagged as used in the cache right away.
        car = GlobalCacheSys.GetGameObject(carType);
        if (car == null) {
            //new一个车对象 制作个临时值，防止两个障碍车位置出现重叠情况
            this.initZCount -= 10;
            Vector3 tempPosition = new Vector3(
                initPosition.x, initPosition.y, initPosition.z + this.initZCount);

            car = CreateCar(carType);
            GlobalCacheSys.SetGameObjectIsUsed(car.GetInstanceID(), true);
        }

        return car.transform;
    }

    /// <summary>
    /// 获取Z坐标最大的障碍
    /// </summary>
    /// <returns>障碍物</returns>
    private GameObject GetObstaclesOfMaxZ() {
        // Finds the cached obstacle with the largest z. Since z starts at 0 and the test is
        // strict, cars at z ≤ 0 are never picked. So when only parked cars exist
        // (ResetMoveObstacleGen puts them at negative z), the result is null.
        GameObject obstacles = null;
        float z = 0;
        foreach (GameObject o in GlobalCacheSys.GetGameObjects(GlobalCacheType.ObstacleCar)) {
            if (z < o.transform.position.z) {
                z = o.transform.position.z;
                obstacles = o;
            }
        }
        return obstacles;
    }

    /// <summary>
    /// 获得车的位置
    /// </summary>
    /// <param name="current">当前车栈</param>
    /// <param name="isFirstCar">是否第一次</param>
    /// <returns>车位置</returns>
    private Vector3 GetCarPostion(CarAI current, bool isFirstCar) {
        // With no car ahead, the new car goes carDistanceForMoto ahead of this object in its lane.
        // Otherwise it goes at the furthest car's z plus a random gap, raised to keep at least
        // carDistanceForMoto ahead of this object.
        Vector3 carPostion;
        GameObject lastCarObject = GetObstaclesOfMaxZ();
        if (lastCarObject == null) {
            carPostion = new Vector3(carStandardPostionX[current.roadway - 1], this.initCarY,
                this.transform.position.z + MoveObstacleGen.carDistanceForMoto);
        }
        else {
            CarAI lastCar = lastCarObject.GetComponent("CarAI") as CarAI;
            float distanceShift = 0;
            // Example: a size-3 last car (7) and a size-1 current car (2) give standardDistance 9.
            float standardDistance = carLength[lastCar.size - 1] + carLength[current.size - 1];
            if (lastCar.roadway == current.roadway) {
                distanceShift = lastCarObject.transform.position.z + GetCarDistanceShift(true, isFirstCar, standardDistance);
                // Example: with this object at z 100 and a proposed z of 120, the gap of 20 is
                // under 40, so the car moves to z 140.
                if (distanceShift - this.transform.position.z < MoveObstacleGen.carDistanceForMoto) {
                    distanceShift = this.transform.position.z + MoveObstacleGen.carDistanceForMoto;
                }
                carPostion = new Vector3(carStandardPostionX[current.roadway - 1], this.initCarY,
                    distanceShift);
            }
            else {
                distanceShift = lastCarObject.transform.position.z + GetCarDistanceShift(false, isFirstCar, standardDistance);
                if (distanceShift - this.transform.position.z < MoveObstacleGen.carDistanceForMoto) {
                    distanceShift = this.transform.position.z + MoveObstacleGen.carDistanceForMoto;
                }
                carPostion = new Vector3(carStandardPostionX[current.roadway - 1], this.initCarY,
                    distanceShift);
            }
        }
        return carPostion;
    }

    /// <summary>
    /// 时时间隔和障碍物前后障碍物差距 还有左右间距的差距
    /// </summary>
    /// <param name="isOnSameWay">是否为同一个方向</param>
    /// <param name="isFirstCar">是否为第一次</param>
    /// <param name="standardDistance">障碍物之间间距</param>
    /// <returns>相差的距离</returns>
    private float GetCarDistanceShift(bool isOnSameWay, bool isFirstCar, float standardDistance) {
        // With the default 40, the first car's gap is drawn between 20 and 32. Later gaps are
        // drawn between 0.8 and 2 times standardDistance. Either is raised to at least
        // standardDistance, so for later cars about one draw in six lands exactly on it.
        float distanceShift = 0;
        if (isFirstCar) {//起始点 到第一个障碍物的间距
            distanceShift = Random.Range(carDistanceForMoto * 0.5f, carDistanceForMoto * 0.8f);
        }
        else { //两个障碍物的间距
            distanceShift = Random.Range(standardDistance * 0.8f, standardDistance * 2);
        }
        if (distanceShift < standardDistance) {
            distanceShift = standardDistance;
        }
        return distanceShift;
    }

    /// <summary>
    /// 随机车身颜色
    /// </summary>
    /// <returns>颜色</returns>
    private int RandomCarColor() {
        // Integer Random.Range excludes its max, giving colours 1–5 and never the 0 that marks an
        // unassigned colour.
        return Random.Range(1, 6);
    }

    /// <summary>
    /// 随机道路
    /// </summary>
    /// <returns>车道</returns>
    private int RandomRoadway() {
        return Random.Range(1, 4);
    }

    /// <summary>
    /// 得到车的行为
    /// </summary>
    /// <returns>行为</returns>
    private bool GetCarBehavior() {
        // A draw at or above turnThreshold (5) makes the car turn. For levels 1–6 the draw is 1 to
        // 4 + level: at level 1 that is 1–5 (1 in 5 turns), and at level 6 it is 1–10 (6 in 10).
        // Beyond that, even levels, including 0, draw 1–7 (3 in 7). Odd levels, including negative
        // ones, draw 1–10 (6 in 10).
        bool isTurn = false;
        int carBehavior = 0;
        int level = IntoHole.gameLevel;
        int turnThreshold = 5;
        int total = turnThreshold + level;
        if (level == 1) {
            carBehavior = Random.Range(1, total);
        } else if (level == 2) {
            carBehavior = Random.Range(1, total);
        } else if (level == 3) {
            carBehavior = Random.Range(1, total);
        } else if (level == 4) {
            carBehavior = Random.Range(1, total);
        } else if (level == 5) {
            carBehavior = Random.Range(1, total);
        } else if (level == 6) {
            carBehavior = Random.Range(1, total);
        } else if (level % 2 == 0) {
            carBehavior = Random.Range(1, turnThreshold + 3);
        } else {
            carBehavior = Random.Range(1, 11);
        }

        if (carBehavior >= turnThreshold) {
            isTurn = true;
        }
        return isTurn;
    }

    /// <summary>
    /// 得到障碍车的数量
    /// </summary>
    /// <returns>生成车数量</returns>
    private int GetProduceCarCount() {
        // Level 1 always gives one car. Levels 2–6 give 1 to level, because Range excludes level +
        // 1, e.g. 1–3 at level 3. Other even levels give 1–7 and other odd levels give 1–5.
        int carCount = 0;
        int level = IntoHole.gameLevel;
        int carMaxSum = level + 1;
        if (level == 1) {//第一段只出现一辆车
            carCount = 1;
        } else if (level == 2) {
            carCount = Random.Range(1, carMaxSum);
        } else if (level == 3) {
            carCount = Random.Range(1, carMaxSum);
        } else if (level == 4) {
            carCount = Random.Range(1, carMaxSum);
        } else if (level == 5) {
            carCount = Random.Range(1, carMaxSum);
        } else if (level == 6) {
            carCount = Random.Range(1, carMaxSum);
        } else if (level % 2 == 0) {
            carCount = Random.Range(1, 8);
        } else {
            carCount = Random.Range(1, 6);
        }
        return carCount;
    }

    /// <summary>
    /// 重置这个障碍物生成器
    /// </summary>
    public void ResetMoveObstacleGen() {
        int position = -10;
        // Iterates over a copy so that entries can be removed mid-loop. Entries whose object is
        // null or destroyed are dropped.
        foreach (KeyValuePair<int, GameObjectConfig> kvp in new List<KeyValuePair<int, GameObjectConfig>>(GlobalCacheSys.gameObjectCache)) {

            if (kvp.Value.obj == null) {
                GlobalCacheSys.gameObjectCache.Remove(kvp.Key);
            } else {
                // Parking z starts at -20 and steps by -10 for every surviving entry, including
                // non-car ones that are otherwise left as they are, so parked cars never share a
                // spot.
                position -= 10;
                switch (kvp.Value.resName) {
                    case ResourceName.ClosedCar:
                        kvp.Value.obj.transform.position = new Vector3(0, 0, position);
                        GlobalCacheSys.SetGameObjectIsUsed(kvp.Value.obj.GetInstanceID(), false);
                        break;
                    case ResourceName.PickupCar:
                        kvp.Value.obj.transform.position = new Vector3(0, 0, position);
                        GlobalCacheSys.SetGameObjectIsUsed(kvp.Value.obj.GetInstanceID(), false);
                        break;
                    case ResourceName.FreightCar:
                        kvp.Value.obj.transform.position = new Vector3(0, 0, position);
                        GlobalCacheSys.SetGameObjectIsUsed(kvp.Value.obj.GetInstanceID(), false);
                        break;
                    case ResourceName.FireTruckCar:
                        kvp.Value.obj.transform.position = new Vector3(0, 0, position);
                        GlobalCacheSys.SetGameObjectIsUsed(kvp.Value.obj.GetInstanceID(), false);
                        break;
                    case ResourceName.PikaCar:
                        kvp.Value.obj.transform.position = new Vector3(0, 0, position);
                        GlobalCacheSys.SetGameObjectIsUsed(kvp.Value.obj.GetInstanceID(), false);
                        break;
                    case ResourceName.SchoolBus:
                        kvp.Value.obj.transform.position = new Vector3(0, 0, position);
                        GlobalCacheSys.SetGameObjectIsUsed(kvp.Value.obj.GetInstanceID(), false);
                        break;
                }
            }


        }
    }
}
