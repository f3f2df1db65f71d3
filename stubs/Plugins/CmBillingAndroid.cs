// Stand-in for the China Mobile SMS billing SDK: it answers unpaid. DoBilling sends the callback
// "<billingIndex>|2" (failed) to the named GameObject; only a test may set AnswerPaid to get "|1".
// Nothing credits coins here: in the game that is the activity's later call.
using UnityEngine;

public class CmBillingAndroid
{
	static readonly CmBillingAndroid instance = new CmBillingAndroid ();

	public static CmBillingAndroid Instance { get { return instance; } }

	public bool AnswerPaid;

	public void DoBilling (bool useSms, bool isRepeated, string billingIndex, string objectName, string callbackMethod)
	{
		Debug.Log ("[billing] " + billingIndex + (AnswerPaid ? " paid" : " not paid"));
		GameObject target = GameObject.Find (objectName);
		if (target != null) target.SendMessage (callbackMethod, billingIndex + (AnswerPaid ? "|1" : "|2"));
	}
}
