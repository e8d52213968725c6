using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the red hit overlay, pauses and resumes the game, and shows short notifications.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject Damage;
    public GameObject PausePanel;
    public GameObject NotificationPanel;
    public Text NotificationText;
    public float NotificationTime = 4f;

    public bool IsGamePaused;

    private int notifications;

    public void PauseGame()
    {
        IsGamePaused = !IsGamePaused;
        Time.timeScale = IsGamePaused ? 0f : 1f;
        PausePanel.SetActive(IsGamePaused);
    }

    public void ActivateNotification(string text)
    {
        NotificationText.text = text;
        NotificationPanel.SetActive(true);
        StartCoroutine(DeactivateNotification(++notifications));
    }

    private IEnumerator DeactivateNotification(int number)
    {
        yield return new WaitForSeconds(NotificationTime);
        // A newer notification keeps the panel up for its own full time.
        if (number == notifications)
        {
            NotificationPanel.SetActive(false);
        }
    }
}
