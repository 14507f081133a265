/*
 * Activates only the panel at the given index or name and hides the rest. An unknown name gives
 * -1, which hides all of them.
 */
using UnityEngine;

public class PanelSwitcher : SingletonBehaviour<PanelSwitcher> {

	public GameObject[] panels;

	public void ShowPanel(int n){

		for(int i=0;i<panels.Length;i++){

			panels[i].SetActive(i==n);

		}

	}

	public void ShowPanel(string panelName){

		ShowPanel(System.Array.FindIndex(panels, p => p.name == panelName));

	}

}
