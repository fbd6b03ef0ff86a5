using UnityEngine;

/// <summary>
/// MonoBehaviour singleton. Instance finds an existing T in the scene or creates a new GameObject
/// to hold one. Awake destroys duplicates and keeps the survivor across scene loads. Subclasses
/// hook into OnInit after setup and OnFree on teardown.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T mInst;

    public static T Instance
    {
        get
        {
            if (mInst == null)
            {
                mInst = FindObjectOfType<T>();
                if (mInst == null)
                {
                    mInst = new GameObject(typeof(T).ToString()).AddComponent<T>();
                }
            }
            return mInst;
        }
    }

    void Awake()
    {
        var t = Instance;
        // Whichever component Instance resolves to is kept. Any other copy destroys its own
        // GameObject before OnInit runs.
        if (t != this.GetComponent<T>())
        {
            Destroy(this.gameObject);
            return;
        }
        mInst = t;
        this.name = typeof(T).ToString();
        if (Application.isPlaying)
            DontDestroyOnLoad(this.gameObject);
        OnInit();
    }

    protected virtual void OnInit()
    {

    }

    private static bool mIsQuit = false;
    void OnApplicationQuit()
    {
        mIsQuit = true;
    }

    void OnDestroy()
    {
        StopAllCoroutines();
        CancelInvoke();
        // Once the application is quitting, the static reference is not cleared and OnFree is not
        // called.
        if (mIsQuit == true) return;
        mInst = null;
        OnFree();
    }

    protected virtual void OnFree()
    {

    }
}
