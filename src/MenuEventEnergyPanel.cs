/*
 * Event-mode energy panel: reads and refreshes the event energy in EnergyStorage and shows the
 * time until the next refill.
 */
using UnityEngine;
using System;

public class MenuEventEnergyPanel : MenuEnergyPanelBase<MenuEventEnergyPanel> {

	protected override int GetEnergyCount(){
		return EnergyStorage.CountEvent;
	}

	protected override DateTime GetRenewsAt(){
		return EnergyStorage.RenewsAtEvent;
	}

	protected override void UpdateEnergy(int maxEnergy){
		EnergyStorage.UpdateEventEnergy(maxEnergy);
	}
	
	protected override void UpdateRestTime(TimeSpan timeSpan){
		// A negative span (refill time already passed) hides the label; e.g. 1h 5m 3s shows
		// "1:05:03".
		if (timeSpan.Ticks >= 0) {
			m_timeCountLabel.enabled = true;
			m_string.Length = 0;
			m_string.AppendFormat ("{0}:{1}:{2}", timeSpan.Hours, timeSpan.Minutes.ToString ("D2"), timeSpan.Seconds.ToString ("D2"));
			m_timeCountLabel.text = m_string.ToString ();
		} else {
			m_timeCountLabel.enabled = false;
		}
	}
}
