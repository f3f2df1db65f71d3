using System;
using System.Collections.Generic;

/// <summary>
/// 游戏数据列别(主要用于排行榜)
/// </summary>
public class DataList {

		/// <summary>
		/// 游戏时长
		/// </summary>
		public int runTime = 0;
		/// <summary>
		/// 显示的 km/h和mp/h
		/// </summary>
		public int isRate = 0;
		public int isMph = 0;
		/// <summary>
		/// 停车后是否自动锁住
		/// </summary>
		public int isAutoLock = 0;
		/// <summary>
		/// 是否使用音乐
		/// </summary>
		public int isMusic = 1;
		/// <summary>
		/// 是否使用震动
		/// </summary>
		public int isVibrat = 1;
	/// <summary>
	/// 当前摩托车
	/// </summary>
	public int currentMotor = 0;
	/// <summary>
	/// 当前道路
	/// </summary>
	public int currentRoad = 0;

		public List<UserData> userDataList = new List<UserData> ();
	/// <summary>
	/// 游戏截屏时的视角
	/// </summary>
	public int gameVisualAngle = 0;

		public string currentUser = string.Empty;
		public string lastRunTime = string.Empty;
	/// <summary>
	/// 最高得分的时间  /分 (比如说价格5.49分)
	/// </summary>
		public float playTime;

		public DataList ()
		{
		}

		/// <summary>
		/// 添加记录
		/// </summary>
		/// <param name="userData">User data.</param>
	public void addUserData(UserData userData){
		foreach(UserData ud in this.userDataList){
			// A record matching an existing one on both name and score is ignored, so saving the
			// same result twice adds only one entry.
			if(ud.name.Equals(userData.name)&&ud.score==userData.score){
				return ;
			}
		}
		this.userDataList.Add(userData);
	}

	/// <summary>
	/// 升序记录
	/// </summary>
	public void asc(){
		AscComparer ac=new AscComparer();
		this.userDataList.Sort(ac);
		// After sorting, only the top 10 scores are kept and the rest are dropped.
		if(this.userDataList.Count>10){
			this.userDataList.RemoveRange(10,this.userDataList.Count-10);
		}
	}

	public class AscComparer : IComparer<UserData>
	{
		public AscComparer ()
		{
		}

		public int Compare (UserData x, UserData y)
		{
			// Arguments are reversed, so despite the name the list is sorted highest score first.
			return y.score.CompareTo(x.score);
		}
	}
}
