/// <summary>
/// Tells the views that gold, hero gold, energy or the name changed.
/// </summary>
public class EventUtil
{
	public static EventUtil Instance = new EventUtil();

	public event PageCallBack ChangeGoldEvent;
	public event PageCallBack ChangeHeroGoldEvent;
	public event PageCallBack ChangeEnergyEvent;
	public event PageCallBack ChangeNameEvent;

	public void RefreNameEvent()
	{
		if (ChangeNameEvent != null)
		{
			ChangeNameEvent();
		}
	}

	public void RefreGoldEvent()
	{
		if (ChangeGoldEvent != null)
		{
			ChangeGoldEvent();
		}
	}

	public void RefreHeroGoldEvent()
	{
		if (ChangeHeroGoldEvent != null)
		{
			ChangeHeroGoldEvent();
		}
	}

	public void RefreEneryEvent()
	{
		if (ChangeEnergyEvent != null)
		{
			ChangeEnergyEvent();
		}
	}
}
