/*
 * Shows one level task's progress as a "done/total" label. Both texts turn green and the selection
 * image shows once the saved progress reaches the total.
 */
using UnityEngine;

public class TaskInfoItem : BaseObject
{
	private UILabel labcontent;

	private UILabel labpro;

	private UISprite imgselect;

	private void Awake()
	{
		this.labcontent = base.transform.Find("labcontent").GetComponent<UILabel>();
		this.imgselect = base.transform.Find("imgselect").GetComponent<UISprite>();
		this.labpro = base.transform.Find("labpro").GetComponent<UILabel>();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void setTaskInfo(LevelTaskType type, int leveid)
	{
		// The enum's hash code, which is its underlying value, is the task key for both the saved
		// progress and the total.
		int hashCode = type.GetHashCode();
		int pro = LocalDataPrefs.gameData.getTaskPro(leveid, hashCode);
		int taskSum = Data.getTaskSum(leveid, hashCode);
		// Progress at or above the total is capped at the total and turns the texts green.
		if (pro >= taskSum)
		{
			pro = taskSum;
			this.labpro.color = Color.green;
			this.labcontent.color = Color.green;
		}
		this.labpro.text = pro + "/" + taskSum;
		// For example, progress 7 of 5 is capped to 5 and shows "5/5" in green with the image; 3
		// of 5 shows "3/5" with the image hidden.
		if (pro >= taskSum)
		{
			this.imgselect.gameObject.SetActive(true);
		}
		else
		{
			this.imgselect.gameObject.SetActive(false);
		}
	}
}
