/*
 * After the digits are drawn, lights only the cross sprite whose index is the count of enabled
 * digit sprites minus one, e.g. cross 2 for 305, and only while the display is on.
 */
using UnityEngine;

public class NumImageWithCross : NumImage {
	[SerializeField]
	UISprite[] m_spriteCross = null;

	override protected void UpdateDisplay() {

		// Runs first, because the count reads the enabled flags the base draw sets.
		base.UpdateDisplay();

		if(m_spriteImage != null) {
			int crossIndex = 0;
			for(int i=0; i<m_spriteImage.Length; i++) {
				UISprite image = m_spriteImage[i];
				if(null != image && image.enabled) {
					crossIndex++;
				}
			}
			if(0 < crossIndex) {
				crossIndex--;
			}
			if(m_spriteCross != null) {
				for(int i=0; i<m_spriteCross.Length; i++) {
					UISprite image = m_spriteCross[i];
					if(null != image) {
						image.enabled = this.enabled && (crossIndex == i);
					}
				}
			}
		}
	}
}
