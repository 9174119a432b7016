// Stand-in for the native app store plug-in (AppstoreHandler, SingletonNativeAppStore<T>), which
// opens an app's page in the device's store. It is a stand-in: the page is opened through
// Application.OpenURL.
using UnityEngine;

public class SingletonNativeAppStore<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    // The scene's T, or a new object with one.
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}

public class AppstoreHandler : SingletonNativeAppStore<AppstoreHandler>
{
    public void openAppInStore(string appID)
    {
        Application.OpenURL("market://details?id=" + appID);
    }
}
