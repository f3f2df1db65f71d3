using UnityEngine;

/// <summary>
/// 销毁管理器
/// </summary>
public class Destory : MonoBehaviour {

	public float destoryTime=0.65f;//销毁时间

		// Use this for initialization
		void Start ()
		{
				// Removes this object destoryTime seconds after Start, 0.65 by default.
				Destroy (gameObject, destoryTime);
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
