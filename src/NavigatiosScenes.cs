/*
 * Moves the player between areas by the name of the trigger it enters: four names load a scene,
 * while the cave names teleport this object to CaveStart or CaveExit, stopping rain and forcing
 * night on entry, then restarting rain and lifting the night look on exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NavigatiosScenes : MonoBehaviour
{
    public GameObject CaveStart;
    public GameObject CaveExit;

    public CycleDayNight CycleDayNight;
    public Wheater Wheater;

    private void OnTriggerEnter(Collider other)
    {
        
        // Matches the collider's object name, not its tag; unlisted names do nothing.
        switch (other.name)
        {
            case "GoToBeach":
                SceneManager.LoadScene("Playa");
                break;
            case "GoToForest":
                SceneManager.LoadScene("Bosque");
                break;
            case "GoToHills":
                SceneManager.LoadScene("Valle");
                break;
            case "GoToCave":
                SceneManager.LoadScene("Cave");
                break;
            case "CaveAEntrace":
                transform.position = CaveStart.transform.position;
                Wheater.StopEveryRain();
                CycleDayNight.LikeNight();
                break;
            case "CaveExit":
                transform.position = CaveExit.transform.position;
                Wheater.StartRainAgain();
                CycleDayNight.NotLikeNight();
                break;
        }
    }
}
