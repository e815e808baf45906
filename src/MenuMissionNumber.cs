/*
 * Shows a number on one of three digit images chosen by the number's size, hiding the objects of
 * the other two.
 */
using UnityEngine;

/**
 * @brief 数字の画像セット
 */
public class MenuMissionNumber : MonoBehaviour {

	/**************************************/
	// メンバ変数
	/**************************************/

	// 数字の画像を3つ
	[SerializeField] private NumImage[] m_numImage;

	/**************************************/
	/// <summary>
	/// 有効化
	/// </summary>
	public void OnEnable(){
		// This enables the image components only; which objects are active is still decided by
		// Setting.
		for (int i = 0; i < m_numImage.Length; ++i)
		{
			// 表示
			m_numImage[i].enabled = true;
		}
	}

	/**************************************/
	public void Setting(int number){

		// Index 0 serves numbers below 10 (including negatives), index 1 serves 10 to 99, and
		// index 2 serves 100 and up; for example, 42 activates only m_numImage[1] and sets its Num
		// to 42.
		NumImage num_image = null;
		// 100の位、10の位か1の位を取得
		if(number >= 100){
			m_numImage[0].gameObject.SetActive(false);
			m_numImage[1].gameObject.SetActive(false);
			m_numImage[2].gameObject.SetActive(true);
			num_image = m_numImage[2];
		}else if(number >= 10){
			m_numImage[0].gameObject.SetActive(false);
			m_numImage[1].gameObject.SetActive(true);
			m_numImage[2].gameObject.SetActive(false);
			num_image = m_numImage[1];
		}else{
			m_numImage[0].gameObject.SetActive(true);
			m_numImage[1].gameObject.SetActive(false);
			m_numImage[2].gameObject.SetActive(false);
			num_image = m_numImage[0];
		}

		// 数値の更新
		num_image.Num = number;
	}
}
