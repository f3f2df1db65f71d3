/// <summary>
/// 排行榜记录: 玩家名和成绩
/// </summary>
public class UserData
{
	public string name;
	public int score;
}
