using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one help panel at a time: panel 0 at start, then the panel whose index arrives in a
/// "helpPanelButtonClicked" message while this object is enabled.
/// </summary>
public class HelpPanelsHandler : MonoBehaviour {
	public List<GameObject> panels;
	// Use this for initialization
	void Start () {
		ShowPanel(0);
	}
	
	void OnEnable() {
		Messenger<int>.AddListener("helpPanelButtonClicked", ShowPanel);
	}
	
	void OnDisable() {
		Messenger<int>.RemoveListener("helpPanelButtonClicked", ShowPanel);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ShowPanel(int index) {
		// An empty list is left alone; otherwise every panel is hidden before the chosen one is
		// shown.
		if(panels.Count > 0) {
			HideAllPanels();
			panels[index].SetActive(true);
		}
	}
	
	void HideAllPanels()
	{
		foreach(GameObject panel in panels)
		{
			panel.SetActive(false);
		}
	}
}
