/*
 * Whenever enabled, this copies the counts stored under tg, li, nu and ni into the four labels,
 * using 0 when unset.
 */
using UnityEngine;

public class PanelCash : SingletonBehaviour<PanelCash> {

	public UILabel coins, lives, nukes, nitros;

	void OnEnable(){

		UpdateStats();

	}

	public void UpdateStats(){

		coins.text = PlayerPrefs.GetInt("tg", 0).ToString();
		lives.text = PlayerPrefs.GetInt("li", 0).ToString();
		nukes.text = PlayerPrefs.GetInt("nu", 0).ToString();
		nitros.text = PlayerPrefs.GetInt("ni", 0).ToString();

	}

}
