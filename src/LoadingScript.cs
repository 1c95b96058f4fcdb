/*
 * Keeps one persistent instance that shows either a loading panel or a no-internet screen, and
 * never both at once.
 */
using UnityEngine;
using UnityEngine.UI;
using BE;

public class LoadingScript : MonoBehaviour
{
    public static LoadingScript instance;
	public GameObject LoadingPanel;
	public GameObject NoInternetScreen;

    private void Start()
    {
        if (instance ==null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A later copy destroys its whole GameObject, so the first instance alone survives
            // scene loads.
            Destroy(gameObject);
        }
    }
	
	public void OpenLoadingScreen()	
    {
		LoadingPanel.SetActive(true);
		NoInternetScreen.SetActive(false);
	}

	public void OpenNoInternetScreen()
    {
		NoInternetScreen.SetActive(true);
		LoadingPanel.SetActive(false);
	}
}
