/*
 * Recycles a set of road segments along z. InitRoads picks one of four road sets by type, removes
 * the other sets' clones through GlobalCacheSys, takes the chosen set from the cache or
 * instantiates it, lists its child segments in order and lays them out with ResetRoads.
 * RoadRenderHandler then takes a segment index: each new index advances the running length by
 * offset and moves that segment there, and an index equal to the segment count wraps to segment 0.
 * In Standard1 and Standard2 tasks each wrap counts a lap, and some laps also place a gold road
 * and publish its gates through Config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoadHandler : MonoBehaviour
{
	/// <summary>
	/// Z length of one segment, set by InitRoads: 576 for type 0 and 640 for types 1 to 3.
	/// </summary>
	private int offset = 0; //道路长度，要用到道路源码
	/// <summary>
	/// Z of the last segment placed. ResetRoads leaves it at 0 even though the segments run up to
	/// (count-1)*offset, so the first RoadRenderHandler step puts segment 1 where it already is.
	/// </summary>
	private int length = 0; //从原点计算的高速公路当前长度
	
    private IList<Transform> roads = new List<Transform>(); //高速公路集合
	private GameObject roadObject; //高速公路实例
	
	private int lapCount = 0; //职业模式圈数
	
	/// <summary>
	/// Index handled by the previous RoadRenderHandler call. A repeat call with the same index is
	/// ignored, and ResetRoads sets this to 0.
	/// </summary>
	private int lastRoadIndex;
	
	private GameObject roadPre;
	private GameObject roadDark;
	private GameObject roadPark;
	private GameObject goldRoad;
	
    // Use this for initialization
    void Awake()
    {
    	
    }
	
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {	

    }

    /// <summary>
    /// Example with three segments of 576 after a reset: index 1 puts segment 1 at 576, index 2
    /// puts segment 2 at 1152, and index 3 (the count) puts segment 0 at 1728, ahead of them.
    /// </summary>
    public void RoadRenderHandler(int index)
    {
    	if(index == lastRoadIndex){
    		return;
    	}
		if(Config.currentTaskType == TaskType.Standard1 || Config.currentTaskType == TaskType.Standard2){
			if(index == roads.Count)
			{
				lapCount++;
			    // Lap 1, laps 3 and 6, and every lap from 9 on get a gold road; laps 2, 4, 5, 7
			    // and 8 do not.
			    if(lapCount == 1 || lapCount % 3 == 0 || lapCount >= 9){
			    	
		 			if(lapCount > 0){
		    			// The gold road takes 640 of z before the wrapped segment, and the offset
		    			// step below then places the segment after it. At length 1152 the gold
		    			// road goes to 1792 and segment 0 to 2368.
		    			length = length + 640;
		    			// The gold road object is looked up by clone name, or instantiated, only
		    			// once, and is then moved on later laps.
		    			if(goldRoad == null){
		    				goldRoad = GameObject.Find("GoldRoads(Clone)");
		    				if(goldRoad == null){
					    		GameObject originalRoad = Resource.GetGameObject(Config.ResourcePath.goldRoad,OrignalObjectName.GoldRoad);
								goldRoad = UnityEngine.Object.Instantiate(originalRoad) as GameObject;
		    				}
		    			}
						goldRoad.transform.position = new Vector3(0f,0f,length);
						
						// The z of the two gate objects, found by name, is published through
						// Config, and isEnterGoldRoad is raised.
						Vector3 goldRoadStart=GameObject.Find("huangjinroad_men_Start").transform.position;
						Vector3 goldRoadEnd=GameObject.Find("huangjinroad_men_End").transform.position;
			            Config.startPosForGoldRoad = goldRoadStart.z;
			            Config.endPosForGoldRoad= goldRoadEnd.z;
			            
						Config.isEnterGoldRoad = true;
					
		    		}
			    }
			}
		}
        length += offset;
        int roadIndex = 0;
        if (index == roads.Count) {	//重新开始循环
			roadIndex = 0;
		} else
		{
			roadIndex = index;
		}
        roads[roadIndex].position = new Vector3(0f, 0f, length);	//移动对应的道路
        lastRoadIndex = index;
    }
    
    /// <summary>
    /// Values other than 0 to 3 leave roads empty after the Clear.
    /// </summary>
    public void InitRoads(int roadType){
    	
    	switch(roadType)
    	{
    		// Each case removes the scene clones of the other three sets before taking its own;
    		// when the cache lookup yields null, the next block builds the set.
    		case 0:
    						
				GameObject obj1 = GameObject.Find("RoadHighwayOne(Clone)");
				if(obj1 != null)
				{
					GlobalCacheSys.DestroyGameObject(obj1.GetInstanceID());
				}
				
				obj1 = GameObject.Find("RoadPark(Clone)");
				if(obj1 != null)
				{
					GlobalCacheSys.DestroyGameObject(obj1.GetInstanceID());
				}
				obj1 = GameObject.Find("RoadTown(Clone)");
				if(obj1 != null)
				{
					GlobalCacheSys.DestroyGameObject(obj1.GetInstanceID());
				}
				
    			offset = 576;
			    roadObject = GlobalCacheSys.GetGameObject(ResourceName.Road1);
    			break;
    		case 1:
    			
    			GameObject obj2 = GameObject.Find("Road(Clone)");
				if(obj2 != null)
				{
					
					GlobalCacheSys.DestroyGameObject(obj2.GetInstanceID());
					
				}
				
				obj2 = GameObject.Find("RoadPark(Clone)");
				if(obj2 != null)
				{
					GlobalCacheSys.DestroyGameObject(obj2.GetInstanceID());
				}
				
				obj2 = GameObject.Find("RoadTown(Clone)");
				if(obj2 != null)
				{
					GlobalCacheSys.DestroyGameObject(obj2.GetInstanceID());
				}
				
    			offset = 640;			    			
			    roadObject = GlobalCacheSys.GetGameObject(ResourceName.Road2);
    			break;
    		case 2:
    			
    			GameObject obj3 = GameObject.Find("Road(Clone)");
				if(obj3 != null)
				{
					
					GlobalCacheSys.DestroyGameObject(obj3.GetInstanceID());
					
				}
				
				obj3 = GameObject.Find("RoadHighwayOne(Clone)");
				if(obj3 != null)
				{
					
					GlobalCacheSys.DestroyGameObject(obj3.GetInstanceID());
					
				}
				
				obj3 = GameObject.Find("RoadTown(Clone)");
				if(obj3 != null)
				{
					
					GlobalCacheSys.DestroyGameObject(obj3.GetInstanceID());
					
				}
				
    			offset = 640;
			    roadObject = GlobalCacheSys.GetGameObject(ResourceName.Road3);
    			break;
    		case 3:
    			
    			GameObject obj4 = GameObject.Find("Road(Clone)");
				if(obj4 != null)
				{
					
					GlobalCacheSys.DestroyGameObject(obj4.GetInstanceID());
					
				}
				
				obj4 = GameObject.Find("RoadHighwayOne(Clone)");
				if(obj4 != null)
				{
					
					GlobalCacheSys.DestroyGameObject(obj4.GetInstanceID());
					
				}
				
				obj4 = GameObject.Find("RoadPark(Clone)");
				if(obj4 != null)
				{
					GlobalCacheSys.DestroyGameObject(obj4.GetInstanceID());
				}
				
    			offset = 640;
			    roadObject = GlobalCacheSys.GetGameObject(ResourceName.Road4);
    			break;
    	}
    	
	    // A new instance is registered in the cache, and both paths set its used flag to false.
	    if( null == roadObject)
		{
			switch(roadType)
    		{
    			case 0:
    				GameObject originalRoad1 = Resource.GetGameObject(Config.ResourcePath.road1,OrignalObjectName.Road1);
					roadObject = UnityEngine.Object.Instantiate(originalRoad1) as GameObject;
					GlobalCacheSys.AddCacheGameObject(roadObject,ResourceName.Road1,GlobalCacheType.Other);
					GlobalCacheSys.SetGameObjectIsUsed(roadObject.GetInstanceID(),false);
    				break;
    			case 1:
					GameObject originalRoad2 = Resource.GetGameObject(Config.ResourcePath.road2,OrignalObjectName.Road2);
					roadObject = UnityEngine.Object.Instantiate(originalRoad2) as GameObject;
					GlobalCacheSys.AddCacheGameObject(roadObject,ResourceName.Road2,GlobalCacheType.Other);
					GlobalCacheSys.SetGameObjectIsUsed(roadObject.GetInstanceID(),false);
    				break;
    			case 2:
					GameObject originalRoad3 = Resource.GetGameObject(Config.ResourcePath.road3,OrignalObjectName.Road3);
					roadObject = UnityEngine.Object.Instantiate(originalRoad3) as GameObject;
					GlobalCacheSys.AddCacheGameObject(roadObject,ResourceName.Road3,GlobalCacheType.Other);
					GlobalCacheSys.SetGameObjectIsUsed(roadObject.GetInstanceID(),false);
    				break;
    			case 3:
					GameObject originalRoad4 = Resource.GetGameObject(Config.ResourcePath.road4,OrignalObjectName.Road4);
					roadObject = UnityEngine.Object.Instantiate(originalRoad4) as GameObject;
					GlobalCacheSys.AddCacheGameObject(roadObject,ResourceName.Road4,GlobalCacheType.Other);
					GlobalCacheSys.SetGameObjectIsUsed(roadObject.GetInstanceID(),false);
					break;
    		}
						
		}else{
			
			
			GlobalCacheSys.SetGameObjectIsUsed(roadObject.GetInstanceID(),false);
			
		}
    	// The order of segments here is the order ResetRoads lays them out and RoadRenderHandler
    	// indexes them: three segments for type 0, six for type 1, and five for types 2 and 3.
    	roads.Clear ();
        
        switch(roadType)
        {
        	case 0:
        		
        		roads.Add(roadObject.transform.FindChild("SeaRoad")); //公路1
        		roads.Add(roadObject.transform.FindChild("BridgeRoad")); //公路2
				roads.Add(roadObject.transform.FindChild("DesertRoad")); //公路3
        		
        		break;
        	case 1:
        		
        		roads.Add(roadObject.transform.FindChild("NewBridgeRoad")); //公路1
        		roads.Add(roadObject.transform.FindChild("NewSeaRoad")); //公路2
				roads.Add(roadObject.transform.FindChild("NewHillRoad")); //公路3
				roads.Add(roadObject.transform.FindChild("NewTunnelRoad")); //公路4
				roads.Add(roadObject.transform.FindChild("NewFlowerRoad")); //公路5
				roads.Add(roadObject.transform.FindChild("NewGrassRoad")); //公路6
        		
        		break;
        	case 2:
        		roads.Add(roadObject.transform.FindChild("Parklake")); //公路1
        		roads.Add(roadObject.transform.FindChild("Parkprecipice")); //公路2
				roads.Add(roadObject.transform.FindChild("ParkTunnel")); //公路3
				roads.Add(roadObject.transform.FindChild("Parkice")); //公路4
				roads.Add(roadObject.transform.FindChild("ParkGrass")); //公路5
        		
        		break;
        	case 3:
        		
        		roads.Add(roadObject.transform.FindChild("ShopRoad")); //公路1
        		roads.Add(roadObject.transform.FindChild("BridgeRoad")); //公路2
				roads.Add(roadObject.transform.FindChild("SuidaoRoad")); //公路3
				roads.Add(roadObject.transform.FindChild("WaterRoad")); //公路4
				roads.Add(roadObject.transform.FindChild("HouseRoad")); //公路5
        		
        		break;
        }
		
		ResetRoads();
    	
    }

    /*
     * 重置高速路
     */
    public void ResetRoads()
    {
        // Lays segment i at i*offset (for example type 1 at 0, 640, ... 3200), then restarts
        // length and lap counting from 0.
        lapCount = 0;
        length = 0;
        lastRoadIndex=0;
        //移动高速公路的起始位置
        for (int i = 0; i < roads.Count; i++)
        {
            length = i * offset; //道路长度
            roads[i].position = new Vector3(0f, 0f, length);
        }

        length = 0;
    }
    
    
    
    
    
    
}
