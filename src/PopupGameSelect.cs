/*
 * Game picker that hands off to an external launcher. Awake shows or hides the buttons based on
 * GlobalStaticData.arguments. Each game button calls StartProcess with a game name and a room
 * type, 1 for the hard buttons and 0 for the easy ones. StartProcess quits this app and starts the
 * launcher, found two folders above the data path, with the id and password taken from the
 * arguments.
 */
using UnityEngine;

public class PopupGameSelect : MonoBehaviour
{
    [SerializeField] GameObject buttonBadukiHard;
    [SerializeField] GameObject buttonBadukiEasy;
    [SerializeField] GameObject buttonPoker;

    private void Awake()
    {
        string[] array_args = GlobalStaticData.arguments;
        // With four or more arguments, a fourth value of "0" hides both Baduki buttons; with fewer
        // arguments, the buttons keep their prefab states.
        if (array_args.Length > 3)
        {
            if (array_args[3] != "0")
            {
                buttonBadukiHard.SetActive(true);
                buttonBadukiEasy.SetActive(true);
                buttonPoker.SetActive(true);
            }
            else
            {
                buttonBadukiHard.SetActive(false);
                buttonBadukiEasy.SetActive(false);
                buttonPoker.SetActive(true);
            }
        }
    }

    void StartProcess(string launcher_name, string game_name, int roomtype)
    {
        string launcherpath = GetLauncherDir() + launcher_name;

        string[] array_args = GlobalStaticData.arguments;

        // Expects arguments[1] to hold the id and arguments[2] the password.
        string str_id = array_args[1];
        string str_pw = array_args[2];

        // The logged line shows "****" in place of the password.
        GameManager.Instance.ObjGame.textDebug.AddMessage(string.Format("{0}, {1}:{2}:{3}:{4}", launcherpath, game_name, str_id, "****", roomtype));

        Application.Quit();
        // The launcher receives one argument in the form "game:id:password:roomtype".
        System.Diagnostics.Process.Start(launcherpath, string.Format("{0}:{1}:{2}:{3}", game_name, str_id, str_pw, roomtype));
    }

    string GetLauncherDir()
    {
        // Backslashes and quotes become '/', then the last two segments are dropped, so
        // "C:/Games/App/App_Data" gives "C:/Games/".
        string[] array = Application.dataPath.Replace("\\", "/").Replace("\"", "/").Split('/');

        int len = array.Length - 2;
        string path = string.Empty;

        for (int i = 0; i < len; i++)
        {
            path += array[i] + "/";
        }

        return path;
    }

    readonly string szLauncher = "RunningGameRun.exe";
    readonly string szBadukiGameName = "Baduki";
    readonly string szMatgoGameName = "Matgo";

    /// <summary>
    /// 바둑 고수
    /// </summary>
    public void ButtonBadukiHard()
    {
        Debug.Log("ButtonBadukiHard");
        StartProcess(szLauncher, szBadukiGameName, 1);
    }
    /// <summary>
    /// 바둑 하수
    /// </summary>

    public void ButtonBadukiEasy()
    {
        Debug.Log("ButtonBadukiEasy");
        StartProcess(szLauncher, szBadukiGameName, 0);
    }

    public void ButtonMatgoEasy()
    {
        Debug.Log("ButtonMatgoEasy");
        StartProcess(szLauncher, szMatgoGameName, 0);
    }

    public void ButtonMatgoHard()
    {
        Debug.Log("ButtonMatgoHard");
        StartProcess(szLauncher, szMatgoGameName, 1);
    }

    /// <summary>
    /// 포커로 돌아가기
    /// </summary>
    public void ButtonPoker()
    {
        // Opens the PopupReady prefab as a child of this popup.
        Instantiate(Resources.Load("Prefabs/PopupUI/PopupReady") as GameObject, transform);
    }


    public void ButtonClose()
    {
        Destroy(gameObject);
    }

}
