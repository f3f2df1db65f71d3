/*
 * Spawns coins and word letters on each frame in main play mode, and applies item effects.
 * SetPosition arms a coin run at a position and lane; Update then spawns one coin per frame in a
 * lane-dependent pattern until goldCount runs out, after which the count is rerolled and the run
 * disarmed. While Config.isEnterGoldRoad is set, SetPositionForGoldRoad arms two parallel columns
 * from start to end instead, and TaskSystem.isCreate is raised when they finish. GenerateItems
 * turns on the magnet, nitrogen and invincible effects, and the item and gold counters are read,
 * changed and flushed through PlayerGameStatusSys.
 */
using UnityEngine;

public class StaticObstacleGen : MonoBehaviour {

	public GameObject goldPre; //金币预制物
	public GameObject letterPre; //字母
	
	private Vector3 currentPosition; //当前位置
	private Vector3 letterpostion; //字母当前位置
	
	private int goldCount; //金币个数
	/// <summary>
	/// Arms a coin run. SetPosition and SetPositionForGoldRoad set it, and it is cleared when the
	/// run's count is spent.
	/// </summary>
	private bool isGenerate;
	/// <summary>
	/// Arms one letter spawn; LoadLetter clears it after spawning.
	/// </summary>
	private bool isLetter;
	
	private bool isLodestone;
	/// <summary>
	/// Time.time when the magnet was last activated, compared with Config.lodestoneDuration as
	/// coins spawn.
	/// </summary>
	private float lodestoneTime;
	
	
	/// <summary>
	/// Latest coins of the two gold-road columns. Zero means the next gold-road coin starts at
	/// start + 1, and Update zeroes both whenever the gold road is not active.
	/// </summary>
	private Vector3 position1 = Vector3.zero;
	private Vector3 position2 = Vector3.zero;
	
	//设置金币生成位置
	public void SetPosition(Vector3 position,int roadway)
	{
		currentPosition = position;
		isGenerate = true;
		this.roadway = roadway;
		// Random.Range on ints excludes the maximum, so patternGold is 6 to 9. goldCount is not
		// set here; it comes from the reroll LoadGold makes on each idle frame.
		patternGold = Random.Range(6,10);
		pattern = RandomPattern();
	}
	
	public void SetPositionForGoldRoad(float x1,float x2,float start,float end){
		
		xForGoldRoad1 = x1;
		xForGoldRoad2 = x2;
		this.start = start;
		this.end = end;
		
		isGenerate = true;
		// Unlike SetPosition, the gold road rolls its own count here, and the int Random.Range
		// never returns maxGold.
		goldCount = Random.Range(Config.minGold,Config.maxGold);
	}
	
	public void SetLetterPostion(Vector3 postion)
	{
		letterpostion = postion;
		isLetter = true;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
		if(Config.CurrentMode == GameMode.MainPlayMode)
		{
			if(Config.isEnterGoldRoad){
				LoadGoldByGoldRoad();
			}else{
				position1 = Vector3.zero;
				position2 = Vector3.zero;
				LoadGold();
			}
			LoadLetter();
		}
	}
	
	
	
	
	/*
	 * 生成物品
	 * 
	 */
	public void GenerateItems(ItemType itemEvent,bool flag,bool pickUp)
	{
		switch(itemEvent)
		{
			case ItemType.Time:
				// Only a non-pickup use raises isUseItem, and only if it is not already set; the
				// same rule holds in each case.
				if(!Config.isUseItem && !pickUp)
				{
					Config.isUseItem = true;
				}
				break;
				
			case ItemType.Lodestone:
				// Magnetises every coin already tagged gold; coins spawned later are magnetised in
				// LoadGold or LoadGoldByGoldRoad while the duration lasts.
				GameObject[] golds = GameObject.FindGameObjectsWithTag("gold");
				for(int i = 0;i<golds.Length;i++){
					if(golds[i] != null && golds[i].GetComponent<Lodestone>() != null){
						golds[i].GetComponent<Lodestone>().enabled = true;
					}
				}
				
				Config.useItemTypeList.Add(ItemType.Lodestone);
				lodestoneTime = Time.time;
				
				if(!Config.isUseItem && !pickUp)
				{
					Config.isUseItem = true;
				}
				
				break;
			
			case ItemType.Nitrogen:
				
				if(!Config.isUseItem && !pickUp)
				{
					Config.isUseItem = true;
				}
							
				SetNitrogenParticle();
				ComponentFactory.motorGen.GetMotorAI().SetNitrogenSpeed(Config.nitrogenMaxSpeed);
				// GenerateGuangTrue fires nitrogenGuangDuration seconds short of nitrogenDuration
				// after activation.
				Invoke("GenerateGuangTrue",Config.nitrogenDuration-Config.nitrogenGuangDuration);
				break;
				
			case ItemType.Invincible:
				if(!Config.isUseItem && !pickUp)
				{
					Config.isUseItem = true;
				}
				
				// The shield renders either way, but only flag true records Invincible in the use
				// list and schedules GenerateGuangTrue.
				StartInvincible(flag);
				if(flag)
				{
					Invoke("GenerateGuangTrue",Config.invincibleDuration-Config.invincibleGuangDuration);
				}
				break;
			
		}
	}
	
	
	private void GenerateGuangTrue()
	{
		
		GameObject.FindGameObjectWithTag(GameObjectTagName.Guang.ToString()).renderer.enabled = true;
		// Also drops any other pending GenerateGuangTrue call.
		CancelInvoke("GenerateGuangTrue");
	}
	
	
	public void GenerateGuangFalse()
	{
		GameObject.FindGameObjectWithTag(GameObjectTagName.Guang.ToString()).renderer.enabled = false;
		CancelInvoke("GenerateGuangFalse");
	}
	
	public void CancelGenerateGuang()
	{
		CancelInvoke("GenerateGuangTrue");
		CancelInvoke("GenerateGuangFalse");
	}
	
	
	private void SetNitrogenParticle()
	{
		Config.useItemTypeList.Add(ItemType.Nitrogen);
		
		// Props4 is read with 2 as the default. Value 2 swaps the Fire1 emitter for Fire2; any
		// other value stops the factory particle systems and turns on every Fire5 emitter.
		int id = PlayerGameStatusSys.GetInt(GameDataKey.Props4.ToString(),2);
		if(id == 2){
			
			GameObject.FindGameObjectWithTag(GameObjectTagName.Fire1.ToString()).GetComponentInChildren<ParticleEmitter>().emit = false;
		
			GameObject.FindGameObjectWithTag(GameObjectTagName.Fire2.ToString()).GetComponentInChildren<ParticleEmitter>().emit = true;
				
		}else{
			
			PaticleSystem[] paticles = ComponentFactory.GetPaticleSystem();
			for(int i = 0;i<paticles.Length;i++){
				paticles[i].StopParticle();
			}
			
			ParticleEmitter[] emits = GameObject.FindGameObjectWithTag(GameObjectTagName.Fire5.ToString()).GetComponentsInChildren<ParticleEmitter>();
			for(int i = 0;i<emits.Length;i++){
				emits[i].emit = true;
			}
		}
		
		
	}
	
	public void SetDefaultParticle()
	{
		
		// Reverses SetNitrogenParticle and restores the default motor speed, but only when
		// Nitrogen is in the use list.
		if(Config.useItemTypeList.Contains(ItemType.Nitrogen))
		{
			ComponentFactory.motorGen.GetMotorAI().SetDefaultSpeed();
	
			int id = PlayerGameStatusSys.GetInt(GameDataKey.Props4.ToString(),2);
			if(id == 2){
				
				GameObject.FindGameObjectWithTag(GameObjectTagName.Fire2.ToString()).GetComponentInChildren<ParticleEmitter>().emit = false;
			
				GameObject.FindGameObjectWithTag(GameObjectTagName.Fire1.ToString()).GetComponentInChildren<ParticleEmitter>().emit = true;
					
			}else{
				
				ParticleEmitter[] emits = GameObject.FindGameObjectWithTag(GameObjectTagName.Fire5.ToString()).GetComponentsInChildren<ParticleEmitter>();
				for(int i = 0;i<emits.Length;i++){
					emits[i].emit = false;
				}
				
				PaticleSystem[] paticles = ComponentFactory.GetPaticleSystem();
				for(int i = 0;i<paticles.Length;i++){
					paticles[i].StartParticle();
				}
			}
		}
	}
	
	
	private void StartInvincible(bool flag)
	{
		if(flag){
			Config.useItemTypeList.Add(ItemType.Invincible);
		}
		GameObject.FindGameObjectWithTag(ItemType.Invincible.ToString()).GetComponent<MeshRenderer>().enabled = true;
	}
	
	public void StopInvincible()
	{
		GameObject.FindGameObjectWithTag(ItemType.Invincible.ToString()).GetComponent<MeshRenderer>().enabled = false;
	}
	
	public bool isHaveHat()
	{
		// True only when Props2 holds a value other than 2, read with 2 as the default.
		int id = PlayerGameStatusSys.GetInt(GameDataKey.Props2.ToString(),2);
		if(id !=2)
		{
			return true;
		}
		return false;
	}
	
	
	
	
	//加载生成的字母物品
	private void LoadLetter()
	{
		char[] letters = Config.word.ToCharArray();
		// Spawns at most one letter per SetLetterPostion call, and only while Config.letterCount
		// is below the word length. The texture is loaded from the path plus the current
		// character, and letterCount is not advanced here.
		if(Config.letterCount < letters.Length && isLetter)
		{
			
			letterpostion = new Vector3(letterpostion.x,letterPre.transform.position.y,letterpostion.z );
			Texture texture = Resource.LoadResource(Config.ResourcePath.letterTexture+letters[Config.letterCount]) as Texture;
			GameObject letter = UnityEngine.Object.Instantiate ( letterPre, letterpostion, letterPre.transform.rotation ) as GameObject;
			letter.renderer.material.mainTexture = texture;
			isLetter = false;
			
		}
	}
	
	
	/*
	 * 保存金币数
	 */
	public void SaveGold(int gold)
	{
		
		int tempGold = PlayerGameStatusSys.GetInt(GameDataKey.Gold.ToString());		 
    		tempGold += gold;
    		PlayerGameStatusSys.SetInt(GameDataKey.Gold.ToString(),tempGold);
        	
		PlayerGameStatusSys.Flush();
	}
	
	/**
	 * 增加item
	 */
	public void AddItem(ItemType itemType)
	{
			
		int num= PlayerGameStatusSys.GetInt(itemType.ToString());
		num++;
		PlayerGameStatusSys.SetInt(itemType.ToString(),num);
        		
		PlayerGameStatusSys.Flush();
	}
	
	public void AddItemCounts(ItemType itemType,int count)
	{
			
		int num= PlayerGameStatusSys.GetInt(itemType.ToString());
		num+=count;
		PlayerGameStatusSys.SetInt(itemType.ToString(),num);
        		
		PlayerGameStatusSys.Flush();
	}
	
	/**
	 * 减少item
	 */
	public void RemoveItem(ItemType itemType)
	{
		
		int num= PlayerGameStatusSys.GetInt(itemType.ToString());
		// Stops at zero rather than going below it.
		if(num>0){
			num--;
		}
		PlayerGameStatusSys.SetInt(itemType.ToString(),num);
        		
		PlayerGameStatusSys.Flush();
	}
	/**************************forGoldRoad****************************/
	private int roadway;
	/// <summary>
	/// In lanes 1 and 3, the goldCount at which a straight run (pattern 1) turns diagonal.
	/// </summary>
	private int patternGold;
	/// <summary>
	/// 1 or 2 from RandomPattern; its meaning depends on roadway.
	/// </summary>
	private int pattern ;
	
	private float xForGoldRoad1,xForGoldRoad2,start,end;
	
	//随机形状，1：直线 2：电闪
	private void LoadGold()
	{
		// While idle, each call rerolls goldCount and clears isGenerate, so a new run starts with
		// the last roll.
		if(goldCount>0 && isGenerate)
		{
			// For lanes 1 to 3, each coin is 1 + Config.goldIntervalDistance further on in z, at
			// the prefab's height.
			currentPosition = new Vector3(currentPosition.x,goldPre.transform.position.y,currentPosition.z+1f);
			switch(roadway)
			{
				// Lane 1 runs straight in pattern 1 until goldCount reaches patternGold, then
				// steps right 0.4 per coin; at x 1.6 or more it becomes lane 3 with a new pattern.
				// Lane 3 mirrors this leftward down to -1.6 and returns to lane 1, and lane 2
				// zigzags between -2 and 2.
				case 1:
						switch(pattern)
						{	
							case 1:
								currentPosition = new Vector3(currentPosition.x,goldPre.transform.position.y,currentPosition.z+Config.goldIntervalDistance);
								if(goldCount == patternGold )
								{
									pattern = 2;
								}
								break;
							case 2:
								currentPosition = new Vector3(currentPosition.x+0.4f,goldPre.transform.position.y,currentPosition.z+Config.goldIntervalDistance); 
								break;
						}
						
						if(currentPosition.x >= 1.6f) {
							roadway = 3;
							pattern = RandomPattern();
						}
						
						break;
				case 2:
						switch(pattern)
						{	
							case 1:
								currentPosition = new Vector3(currentPosition.x-0.4f,goldPre.transform.position.y,currentPosition.z+Config.goldIntervalDistance);
								if(currentPosition.x == -2f)
								{
									pattern = 2;
								}
								break;
							case 2:
								currentPosition = new Vector3(currentPosition.x+0.4f,goldPre.transform.position.y,currentPosition.z+Config.goldIntervalDistance);
								if(currentPosition.x == 2f)
								{
									pattern = 1;
								}
								break;
						}
						break;
				case 3:
						switch(pattern)
						{	
							case 1:
								currentPosition = new Vector3(currentPosition.x,goldPre.transform.position.y,currentPosition.z+Config.goldIntervalDistance);
								if(goldCount == patternGold )
								{
									pattern = 2;
								}
								break;
							case 2:
								currentPosition = new Vector3(currentPosition.x-0.4f,goldPre.transform.position.y,currentPosition.z+Config.goldIntervalDistance);
								break;
						}
						if(currentPosition.x <= -1.6f) {
							roadway = 1;
							pattern = RandomPattern();
						}
						break;
			}
			
			GameObject gold = UnityEngine.Object.Instantiate ( goldPre, currentPosition, goldPre.transform.rotation ) as GameObject;
			
			// The magnet is checked for each spawned coin. Within lodestoneDuration of
			// lodestoneTime the new coin is magnetised; past it, every coin's magnet is turned off
			// and Lodestone leaves the use list.
			if(Config.useItemTypeList.Contains(ItemType.Lodestone)){
				if(UnityEngine.Time.time - lodestoneTime < Config.lodestoneDuration)
				{
					gold.GetComponent<Lodestone>().enabled = true;
				}else{
					
					if(Config.useItemTypeList.Contains(ItemType.Lodestone))
					{	
						GameObject[] golds = UnityEngine.GameObject.FindGameObjectsWithTag("gold");
						for(int i = 0;i<golds.Length;i++){
							if(golds[i] !=null && golds[i].GetComponent<Lodestone>() !=null){
								golds[i].GetComponent<Lodestone>().enabled = false;
							}
						}
					}
					
					Config.useItemTypeList.Remove(ItemType.Lodestone);
				}
			}
			
			goldCount--;
		}else
		{
			goldCount = Random.Range(Config.minGold,Config.maxGold);
			isGenerate = false;
		}
		
	}

	//生成形状
	private int RandomPattern()
	{
		return Random.Range(1,3);
	}
	
	//gold runway 金币
	private void LoadGoldByGoldRoad()
	{
		if(goldCount>0 && isGenerate)
		{
			// Once either column passes end + 1, the run stays armed and raises
			// TaskSystem.isCreate on each frame without spawning.
			if(position1.z>end + 1f || position2.z>end + 1f){
				TaskSystem.isCreate=true;
				return;
			}
			
			// Two coins per frame at the fixed x values, each column Config.goldIntervalDistance
			// further on in z.
			if(position1 == Vector3.zero)
			{
            	position1 = new Vector3(xForGoldRoad1, goldPre.transform.position.y, start + 1f);
            	position2 = new Vector3(xForGoldRoad2, goldPre.transform.position.y, start + 1f);
            }else
            {
            	position1 = new Vector3(xForGoldRoad1, goldPre.transform.position.y, position1.z+Config.goldIntervalDistance);
            	position2 = new Vector3(xForGoldRoad2, goldPre.transform.position.y, position2.z+Config.goldIntervalDistance);
            }
            
            GameObject gold1 = UnityEngine.Object.Instantiate(goldPre, position1, goldPre.transform.rotation) as GameObject;
            GameObject gold2 = UnityEngine.Object.Instantiate(goldPre, position2, goldPre.transform.rotation) as GameObject;
            
            if(Config.useItemTypeList.Contains(ItemType.Lodestone) ){
				if(UnityEngine.Time.time - lodestoneTime < Config.lodestoneDuration)
				{
					gold1.GetComponent<Lodestone>().enabled = true;
					gold2.GetComponent<Lodestone>().enabled = true;
				}else{
					
					if(Config.useItemTypeList.Contains(ItemType.Lodestone))
					{	
						GameObject[] golds = UnityEngine.GameObject.FindGameObjectsWithTag("gold");
						for(int i = 0;i<golds.Length;i++){
							if(golds[i] !=null && golds[i].GetComponent<Lodestone>() !=null){
								golds[i].GetComponent<Lodestone>().enabled = false;
							}
						}
					}
					
					Config.useItemTypeList.Remove(ItemType.Lodestone);
				}
			}
			goldCount--;
		}else
		{
			// A spent gold-road run also raises TaskSystem.isCreate.
			goldCount = Random.Range(Config.minGold,Config.maxGold);
			isGenerate = false;
			
			TaskSystem.isCreate=true;
		}
		
	}

	/// <summary>
	/// Left column's latest coin, or zero before a gold-road run starts or after Update resets it.
	/// </summary>
	public Vector3 GetLastPosForGoldRoad(){
		return position1;
	}
	
}
