/*
 * Static UI helpers: they turn word ids into text through DataWord, split second counts into days
 * and clock parts, open WordTips panels through the WindowManager singleton, map quality levels to
 * colors, names and rich-text tags, and grey out images. Most string time formats pass straight to
 * FormatHelper. The only shared state is the static loader used by the grey-shading overloads,
 * which must run before OnDestroy releases it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using SDATA;
using UnityEngine.UI;
using QFramework;
using QFramework.Example;

public class CodeHelper
{
	/// <summary>
	/// Shared by every SetShader call. OnDestroy recycles it and sets it to null, so grey shading
	/// must not run after that.
	/// </summary>
	private static ResLoader mResLoader = ResLoader.Allocate();


	public static void EnableBtn(Button btn,bool enable)
    {
        btn.enabled = enable;

    }

	public static string GetWord(int id)
    {
		// Ids 0 and -1 count as no word and give an empty string without a table lookup; an id
		// with no row also gives an empty string, so callers never get null.
		if (id == 0 || id == -1)
        {
			return "";
        }
		DataWord data = DataWord.getData(id);
		if (data == null)
        {
			return "";
		}
		return data.getCn();
    }

	//两点之间的角度
	public static float PointToAngle(Vector2 p1, Vector2 p2) {  
        	// Atan2 returns radians from -π to π, so the result runs from -180 to 180 degrees;
        	// from (0,0) to (0,-1) it is -90.
        	return Mathf.Atan2(p2.y - p1.y, p2.x - p1.x) * 180 / Mathf.PI;  
    	}//转为360度
	public static float Angle180To360(float angle) {  
        if (angle >= 0 && angle <= 180) {  
            return angle;  
        }  
        // Only negative angles change: -90 becomes 270, while 0 through 180 pass through as they
        // are.
        return 360 + angle;  
    }

	public static int OneHourSeconds()
    {
		return 3600;
    }

	public static int GetTimesWeeknight()
    {
		return FormatHelper.GetTimesWeeknight();
	}
	public static int Zero(int t)
	{
		// Rounds a timestamp down to the start of its day, where days begin 28800 seconds before
		// each multiple of 86400: for t = 100000, 128800 / 86400 = 1, so 86400 - 28800 = 57600.
		// Integer division truncates toward zero, so this rounding holds only while t + 28800 is
		// not negative.
		return (t + 28800) / 86400 * 86400 - 28800;
	}
	public static int Nextzero(int t)
	{
		// Same boundary one day later: for t = 100000, 215200 / 86400 = 2, giving 172800 - 28800 =
		// 144000, which is Zero(t) + 86400.
		return (t + 28800 + 86400) / 86400 * 86400 - 28800;
	}	
		

	public static string GetPetEquipWord(int v)
    {
		// Pet equipment words sit at a fixed offset in the word table: v = 2 reads word 320.
		return GetWord(v + 318);
	}


	public static string TimeToHours(int timeStamp)
	{
		return FormatHelper.TimeToHours(timeStamp);
	}
	public static string TimeToHours2(int timeStamp)
	{
		return FormatHelper.TimeToHours2(timeStamp);
	}
	public static DateTime GetTimeForDateTime(int timeStamp)
	{
		return FormatHelper.GetTimeForDateTime(timeStamp);
	}

	public static string GetTime1(int timeStamp)
	{
		return FormatHelper.GetTime(1, timeStamp);
	}
	public static string GetTime2(int timeStamp)
	{
		return FormatHelper.GetTime(2, timeStamp);
	}
	public static string GetTime3(int timeStamp)
	{
		return FormatHelper.GetTime(3, timeStamp);
	}	
	public static string GetTime4(int timeStamp)
	{
		return FormatHelper.GetTime(4, timeStamp);
	}
	public static string GetTime5(int timeStamp)
	{
		return FormatHelper.GetTime(5, timeStamp);
	}
	public static string GetTime6(int timeStamp)
	{
		return FormatHelper.GetTime(6, timeStamp);
	}
	public static string ConvertTimeToHours(int secondTime)
	{
		return FormatHelper.ConvertTimeToHours(secondTime);
	}
	public static string ConvertTimeToOffline(int secondTime)
	{
		return FormatHelper.ConvertTimeToOffline(secondTime);
	}
	public static string ConvertTimeToDays(int secondTime)
	{
		return FormatHelper.ConvertTimeToDays(secondTime);
	}
	public static int ConvertToDay(int secondTime)
	{
		// The four ConvertTo methods split one duration: 90061 seconds gives 1 day, then (90061 /
		// 3600) % 24 = 1 hour, 1501 % 60 = 1 minute and 1 second. Days are not wrapped; hours wrap
		// at 24.
		return secondTime / (24 * 60 * 60);
	}
	public static int ConvertToHours(int secondTime)
	{
		return (secondTime / 3600) % 24;
	}
	public static int ConvertToMinute(int secondTime)
	{
		return (secondTime / 60) % 60;
	}
	public static int ConvertToSecond(int secondTime)
	{
		return (secondTime) % 60;
	}
	public static int FormatTime()
	{
		// int.Parse throws if FormatHelper's value does not print as a number within int range.
		return int.Parse(FormatHelper.FormatTime().ToString());
	}

	public static string SetTextNumberPub(int v)
    {
		return FormatHelper.SetTextNumberPub(v);
	}
	public static string SetTextNumberPub(long v)
	{
		return FormatHelper.SetTextNumberPub(v);
	}
	public static int GetNowTimeSeconds()
    {
		// Whole Unix seconds cast to int, matching the int timestamps the other time helpers take.
		return (int)DateTimeOffset.Now.ToUnixTimeSeconds();
	}

	public static void SimpleTips(int wordID)
    {
		Singleton<WindowManager>.Instance.OpenPanel<WordTips>(
			new WordTipsData(wordID), 
			PanelOpenType.New, UILevel.Common, null, null);
	}

	public static void SimpleTips(string txt)
    {
		Singleton<WindowManager>.Instance.OpenPanel<WordTips>(
			new WordTipsData(txt),
			PanelOpenType.New, UILevel.Common, null, null);
	}

	//带图标
	public static void SimpleTips(string txt, string icon)
    {
		Singleton<WindowManager>.Instance.OpenPanel<WordTips>(
			new WordTipsData(txt, icon),
			PanelOpenType.New, UILevel.Common, null, null);
	}

	public static void SimpleListTips(List<string> txt)
    {
		// Opens one WordTips panel per string, each with PanelOpenType.New; an empty list opens
		// nothing.
		foreach (var item in txt)
		{
			Singleton<WindowManager>.Instance.OpenPanel<WordTips>(
			new WordTipsData(item),
			PanelOpenType.New, UILevel.Common, null, null);
		}
	}

	public static bool IsShieldError(string str)
    {
		return false;
	}

	public static int Utf8Length(string s)
	{
		int length = 0;
		// Characters from 0 to 255 count as one and every other UTF-16 unit as two, so "ab中"
		// measures 4. Null input throws at ToCharArray.
		foreach (int c in s.ToCharArray())
		{
			if (c >= 0 && c <= 255)
				length++;
			else
				length += 2;
		}
		return length;
	}

	//修改物体layer
	public static void ChangeLayer(Transform trans, string targetLayer)
	{
		// An unknown layer name leaves the whole hierarchy untouched; otherwise the layer is set
		// on this object and then, depth first, on every descendant.
		if (LayerMask.NameToLayer(targetLayer) == -1)   //判断是否存在该层
			return;
		trans.gameObject.layer = LayerMask.NameToLayer(targetLayer);
		foreach (Transform transObj in trans)
		{
			ChangeLayer(transObj, targetLayer);
		}
	}

	public static void CommonTip(string title,string info,string leftTxt, string rightTxt, int type, Action LeftComplete = null, Action RightComplete = null)
    {
    }
	//道具说明通用提示
	public static void ShowTips(Transform transform, string name, string desc)
	{

	}
	public static void ShowTips(Transform transform, string name, List<DataDrop> gift)
	{
	}
	public static void GiftTips(List<int> giftList, int title = 136)
    {

	}

	#region 前缀

	/// <summary>
	/// 现实罗马数值
	/// </summary>
	public static string GetRomanNumerals(int number)
	{
		string s = "";
		// Only 1 to 9 have a numeral; any other number gives an empty string.
		switch (number)
		{
			case 1:
				s = "Ⅰ";
				break;
			case 2:
				s = "Ⅱ";
				break;
			case 3:
				s = "Ⅲ";
				break;
			case 4:
				s = "Ⅳ";
				break;
			case 5:
				s = "Ⅴ";
				break;
			case 6:
				s = "Ⅵ";
				break;
			case 7:
				s = "Ⅶ";
				break;
			case 8:
				s = "Ⅷ";
				break;
			case 9:
				s = "Ⅸ";
				break;
		}
		return s;
	}

	//品质
	public static Color GetQualityColor(int quality)
	{
		Color color = Color.white;
		// Quality 1 to 6 each have a fixed color; anything else stays white.
		switch (quality)
		{
			case 1:
				color = new Color(0.6235294f, 1, 0.3215686f);
				break;
			case 2:
				color = new Color(0.2705882f, 0.7568628f, 0.9176471f);
				break;
			case 3:
				color = new Color(0.8f, 0.4901961f, 1);
				break;
			case 4:
				color = new Color(0.9568627f, 0.5058824f, 0);
				break;
			case 5:
				color = new Color(1, 0, 0);
				break;
			case 6:
				color = new Color(0.9568627f, 0.8f, 0);
				break;
		}
		return color;
	}

	public static string GetQualityColor(int quality, string word)
	{
		string s = "";
		// Wraps the word in a rich-text color tag for quality 1 to 6; for any other quality the
		// result is empty and the word is dropped.
		switch (quality)
		{
			case 1:
				s = string.Format("<color=#9fff52>{0}</color>", word);
				break;
			case 2:
				s = string.Format("<color=#45C1EA>{0}</color>", word);
				break;
			case 3:
				s = string.Format("<color=#CC7DFF>{0}</color>", word);
				break;
			case 4:
				s = string.Format("<color=#F48100>{0}</color>", word);
				break;
			case 5:
				s = string.Format("<color=#ff5656>{0}</color>", word);
				break;
			case 6:
				s = string.Format("<color=#f4b500>{0}</color>", word);
				break;
		}
		return s;
	}

	public static string GetQualityName(int quality)
	{
		string s = "";
		// Quality 1 to 6 maps to word ids 186 to 191 in order; others give an empty string.
		switch (quality)
		{
			case 1:
				s = CodeHelper.GetWord(186);
				break;
			case 2:
				s = CodeHelper.GetWord(187);
				break;
			case 3:
				s = CodeHelper.GetWord(188);
				break;
			case 4:
				s = CodeHelper.GetWord(189);
				break;
			case 5:
				s = CodeHelper.GetWord(190);
				break;
			case 6:
				s = CodeHelper.GetWord(191);
				break;
		}
		return s;
	}

    

	/// <summary>
	///  图片Shader设置
	/// </summary>
	/// <param name="m_image"></param>
    public static void SetShader(Image m_image, eBtnEffectTpye type)
    {
        // Images whose material reads as null are returned unchanged.
        if (m_image.material == null)
        {
            return;
        }

        // None clears the custom material and restores a white tint; Gray loads the GreyColor
        // material through the shared loader and tints black. Other enum values change nothing.
        if (type == eBtnEffectTpye.None)
        {
            m_image.material = null;
            m_image.color = Color.white;
        }
        else if (type == eBtnEffectTpye.Gray)
        {
            Material mat = mResLoader.LoadSync<Material>("resources://shaders/GreyColor");
            m_image.material = mat;
            m_image.color = Color.black;
        }
    }

	public static void SetShader(GameObject gameObject, bool isGrey)
    {
		// true maps to Gray, false to None.
		SetShader(gameObject, isGrey ? eBtnEffectTpye.Gray : eBtnEffectTpye.None);
	}
	public static void SetShader(GameObject gameObject, eBtnEffectTpye type)
	{
		// The object needs both an Image and a Button: the button is enabled with the None look
		// and disabled with the Gray look, so a greyed object takes no clicks.
		var image = gameObject.GetComponent<Image>();
		var button = gameObject.GetComponent<Button>();
		if (image.material == null)
		{
			return;
		}

		if (type == eBtnEffectTpye.None)
		{
			image.material = null;
			image.color = Color.white;
			button.enabled = true;
		}
		else if (type == eBtnEffectTpye.Gray)
		{
			Material mat = mResLoader.LoadSync<Material>("resources://shaders/GreyColor");
			image.material = mat;
			image.color = Color.black;
			button.enabled = false;
		}
	}

	public static void OnDestroy()
	{
		mResLoader.Recycle2Cache();
		mResLoader = null;
	}
	#endregion
}
