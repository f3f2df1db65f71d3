/// <summary>
/// 当前一局的信息
/// </summary>
public static class GameInfo
{
	public static float start_time;//开始(或复活)时间
	/// <summary>
	/// This is a separate field from Config.isFirst.
	/// </summary>
	public static bool isFirst;
}
