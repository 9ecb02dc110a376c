/*
 * Hides its own object on click and loads the MainMenu scene.
 */
using UnityEngine;

public class BackToMenu : MonoBehaviour
{

    public ScoreManagement scoreManagement;

    private void OnClick()
    {
        gameObject.SetActive(false);
        Application.LoadLevel("MainMenu");		
    }
}
