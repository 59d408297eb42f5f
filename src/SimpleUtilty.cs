using UnityEngine;

/// <summary>
/// Simple utilty.
/// 游戏中的常用方法
/// </summary>
public class SimpleUtilty : MonoBehaviour {
	static int WIDTH = 1024;
	static int HEIGHT = 768;
	
	/// <summary>
	/// Static initializers read Camera.main and Screen once, so the scale does not follow later
	/// resolution or camera size changes.
	/// </summary>
	static float r = Camera.main.orthographicSize * 2 / Screen.height;
	
	public static float logicW =Screen.width * r;	// 逻辑上的宽度
	
	
	//相当于获得最边上的实际内容的大小
	static float logicL = -(logicW - WIDTH) / 2f; 	// 逻辑下最左边的边界
	static float logicR = WIDTH + (logicW - WIDTH) / 2f;	// 逻辑下最右边的边界
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Adjusts the pos.
	/// 
	/// </summary>
	/// <returns>
	/// The pos.
	/// </returns>
	/// <param name='pos'>
	/// Position.
	/// </param>
	public static Vector3 adjustMouse(Vector3 pos){
		Vector3 retVal = pos;

		//y直接相似调整
		retVal.y = pos.y * r;

		//这里按比例进行插值，就相当于重新计算该点所在行的绝对位置了
		retVal.x = Mathf.Lerp(logicL, logicR, pos.x / Screen.width);

		return retVal;
	}



	public static string setCoinText(string coinString)
	{
		// Groups digits in threes from the right; the leading partial group is the remainder, e.g.
		// "1234567" gives "1", then "234" and "567", as "1,234,567".
		int groupCount = coinString.Length/3;
		int firstGroupLength = coinString.Length%3;
		
		string retStr = coinString.Substring(0,firstGroupLength);
		
		for(int i = 1;i <= groupCount;i++)
		{
			// The comma is skipped only before the first group, so a length divisible by three
			// gets no leading comma.
			if(""!=retStr && null != retStr)
			{
				retStr = retStr+","+ coinString.Substring((i-1)*3+firstGroupLength,3);
			}
			else
			{
				retStr = retStr + coinString.Substring((i-1)*3+firstGroupLength,3);
			}
		}
		return retStr;
	}
	
}
