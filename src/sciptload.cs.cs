/*
 * Five seconds after start, loads the second build scene from the first, or quits from any other
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class sciptload : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Invoke("call", 5f);
    }
    void call()
    {
        if(SceneManager.GetActiveScene().buildIndex == 0)
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            Application.Quit();
        }
    }
}
