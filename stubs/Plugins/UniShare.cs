// Stand-in for the social share SDK (Sina Weibo, Tencent Weibo, Renren): sign-in is plain, Authorize binds and
// Logout unbinds, neither raises Success; ShareWithImage prints what it posts (platform, text, picture) and raises
// Success when the image file it is given exists, a failure otherwise.
using System;
using System.IO;

public static class UniShare
{
	public enum ReturnType { Success, Failed }

	public class ResponseResult
	{
		public ReturnType returnType;
	}
}

public abstract class OpenPlatformBase
{
	public bool IsBinded;
	public bool IsSelected;
	public event Action<UniShare.ResponseResult> OnCallBack;

	public void Authorize () { IsBinded = true; }

	public void Logout () { IsBinded = false; }

	protected void Share (string text, string imagePath)
	{
		UnityEngine.Engine.Print ("[share] " + GetType ().Name + ": " + text + " | " + imagePath);
		UniShare.ResponseResult result = new UniShare.ResponseResult ();
		result.returnType = IsBinded && File.Exists (imagePath) ? UniShare.ReturnType.Success : UniShare.ReturnType.Failed;
		if (OnCallBack != null) OnCallBack (result);
	}
}

public class SinaWeibo : OpenPlatformBase
{
	public static readonly SinaWeibo instance = new SinaWeibo ();

	public void ShareWithImage (string text, string imagePath) { Share (text, imagePath); }
}

public class TencentWeibo : OpenPlatformBase
{
	public static readonly TencentWeibo instance = new TencentWeibo ();

	public void ShareWithImage (string text, string imagePath) { Share (text, imagePath); }
}

public class Renren : OpenPlatformBase
{
	public static readonly Renren instance = new Renren ();

	public void ShareWithImage (string name, string description, string url, string message, string imagePath) { Share (message, imagePath); }
}
