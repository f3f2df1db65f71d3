// Stand-in for the cross-promotion feed SDK (an ad service): ObtainRecommand leaves the list empty, so the home
// page shows its own default recommendation.
using System.Collections.Generic;

public class FieldModel
{
	public string name;
	public string icon2;
	public string url;
}

public static class RecommandModel
{
	public static List<FieldModel> fieldList = new List<FieldModel> ();
}

public static class RecommandHandler
{
	public static void ObtainRecommand ()
	{
	}
}
