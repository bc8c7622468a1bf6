using UnityEngine;

/// <summary>
/// An energy icon of the title bar.
/// </summary>
public class EnergyItem : BaseObject
{
}
