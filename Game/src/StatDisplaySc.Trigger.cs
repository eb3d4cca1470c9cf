using UnityEngine;

public partial class StatDisplaySc
{
	/// <summary>
	/// A cell entering the centre ticks (the pitch climbs with quick ticks) and clears
	/// characterPrevieIn, so the next OnTriggerStay builds that cell's preview.
	/// </summary>
	public virtual void OnTriggerEnter ( Collider target ) {
		Sound.PlayClick();
		characterPrevieIn = false;
	}
}
