/// <summary>
/// One row of the captain table.
/// </summary>
public class CaptainDefBean
{
	public int id;
	public string name;
	public int type;
	public string img;
	public string skinname;
	public string imgname;
	public string spinestand;
	public string spineopt;
	public string content;
	public string content1;
	/// <summary>
	/// unlockgold and lvupgold are held as AntiCrackNum, unlike the other numeric columns, which
	/// are plain int or float.
	/// </summary>
	public AntiCrackNum unlockgold;
	public int skilltype;
	public int skillcd;
	public int skillvalue;
	public float skillup;
	public int skillvalue1;
	public float skillup1;
	public int value1;
	public int value2;
	public float value1up;
	public float value2up;
	public int subskillcd;
	public AntiCrackNum lvupgold;
	public int lvmax;
	/// <summary>
	/// contenten, content1en and nameen pair with content, content1 and name, following the
	/// en-suffix naming that EventInfoBean and GoodsDefBean use for their English text.
	/// </summary>
	public string contenten;
	public string content1en;
	public string nameen;
	public int unlock;
	public int levelid;
	public float price;
	public string payid;
}
