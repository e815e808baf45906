/*
 * Shows a time given in seconds as a zero-padded number through NumImage.
 */
using UnityEngine;

public class NumImageTimer : NumImage {
	public float Time {
		set {
			// E.g. 75.5 gives 7550, hour 1 and rest 1550, so m_num is 11550 over five digits; the
			// ZeroVisible setter then redraws.
			int time = (int)(value * 100);
			int hour = time / 6000;
			int rest = time - (hour * 6000);
			m_num = hour * 10000 + rest;
			if(m_num < 100000) {
				m_digit = 5;
			}else{
				m_digit = m_spriteImage.Length;
			}
			this.ZeroVisible = true;
		}
	}
}
