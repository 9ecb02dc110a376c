/*
 * On click, restores the main panel and hides the help panel.
 */
using UnityEngine;

public class Helpback : MonoBehaviour
{
    public GameObject helpPanel;

    public GameObject mainPanel;

    private void OnClick()
    {
        mainPanel.SetActive(true);

        helpPanel.SetActive(false);
    }
}
