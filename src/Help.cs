/*
 * On click, shows the help panel and hides the main panel.
 */
using UnityEngine;

public class Help : MonoBehaviour
{
    public GameObject helpPanel;

    public GameObject mainPanel;

    private void OnClick()
    {
        helpPanel.SetActive(true);

        mainPanel.SetActive(false);
    }
}
