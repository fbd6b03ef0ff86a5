/*
 * Refreshes the match HUD every frame from the RoomManager, UserManager and GameManager
 * singletons: stakes, reward, names, money and avatars. It also forwards score, go, bbuk and shake
 * counts for each side to the digit widgets. The player side shows UserManager data only while
 * ObjGame.myData is non-null. The enemy side reads ObjGame.enemyData, and n_level 10 shows a fixed
 * name with no money. ShowDisplay and HideDisplay switch all eight counter widgets together.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdaterDisplay : MonoBehaviour
{
    public ObjectWinTypeDisplay objMyWinType;
    public ObjectWinTypeDisplay objEnemyWinType;

    [SerializeField] private Text textEnty;
    
    [SerializeField] private ObjectStringScore  objMyScore;
    [SerializeField] private ObjectStringScore2 objMyGo;
    [SerializeField] private ObjectStringScore2 objMyBbuk;
    [SerializeField] private ObjectStringScore2 objMyShake;
    
    [SerializeField] private ObjectStringScore  objEnemyScore;
    [SerializeField] private ObjectStringScore2 objEnemyGo;
    [SerializeField] private ObjectStringScore2 objEnemyBbuk;
    [SerializeField] private ObjectStringScore2 objEnemyShake;

    [SerializeField] private Text textMyID;
    [SerializeField] private Text textEnemyID;
    [SerializeField] private Text textMyMoney;
    [SerializeField] private Text textEnemyMoney;
    [SerializeField] private Text textRewardMoney;

    [SerializeField] private ObjectAvatar objMyAvatar;
    [SerializeField] private ObjectAvatar objEnemyAvatar;

    private void Update()
    {
        // Stakes are printed without grouping, while reward and money use N0 thousands separators.
        textEnty.text = string.Format("{0}", RoomManager.Instance.n_stakes);
        // A negative or zero reward is shown as 0.
        textRewardMoney.text = string.Format("{0:N0}", UserManager.Instance.n_reward > 0? UserManager.Instance.n_reward : 0);

        if (GameManager.Instance.ObjGame.myData == null)
        {
            textMyID.text = "";
            textMyMoney.text = "";
            objMyAvatar.Hide();
        }
        else
        {
            textMyID.text = UserManager.Instance.str_nickname;
            // The amount is grouped with N0 and followed by a fixed unit suffix.
            textMyMoney.text = string.Format("{0:N0}백만알", UserManager.Instance.n_money == 0 ? 0 : UserManager.Instance.n_money);
            objMyAvatar.Show();
            // Show and SetAvatar run every frame while myData exists, so the avatar follows
            // changes in n_avata without extra calls.
            objMyAvatar.SetAvatar(UserManager.Instance.n_avata);
        }
        
        if (GameManager.Instance.ObjGame.enemyData == null)
        {
            textEnemyID.text = "";
            textEnemyMoney.text = "";
            objEnemyAvatar.Hide();
            // Returning here skips the label repositioning below, which reads enemyData and needs
            // it to be non-null.
            return;
        }
        else
        {
            // An enemy with n_level 10 gets a fixed name label and an empty money field instead of
            // its own data.
            if (GameManager.Instance.ObjGame.enemyData.n_level == 10)
            {
                textEnemyID.text = "컴퓨터";
                textEnemyMoney.text = "";
            }
            else
            {
                textEnemyID.text = GameManager.Instance.ObjGame.enemyData.str_nickname;
                textEnemyMoney.text = string.Format("{0:N0}백만알", GameManager.Instance.ObjGame.enemyData.n_money == 0 ? 0 : GameManager.Instance.ObjGame.enemyData.n_money);
            }

            objEnemyAvatar.Show();
            objEnemyAvatar.SetAvatar(GameManager.Instance.ObjGame.enemyData.n_avata);
        }
        
        // The enemy name label moves down to y -198 in the level 10 case and sits at -179.5
        // otherwise, keeping its x.
        textEnemyID.rectTransform.anchoredPosition = new Vector2(textEnemyID.rectTransform.anchoredPosition.x, GameManager.Instance.ObjGame.enemyData.n_level == 10 ? -198f : -179.5f);
    }

    /// <summary>
    /// 디스플레이 보이기
    /// </summary>
    public void ShowDisplay()
    {
        // Switches on the score widgets and the go, bbuk and shake widgets for both sides.
        objMyScore.gameObject.SetActive(true);
        objMyGo.gameObject.SetActive(true);
        objMyBbuk.gameObject.SetActive(true);
        objMyShake.gameObject.SetActive(true);
        objEnemyScore.gameObject.SetActive(true);
        objEnemyGo.gameObject.SetActive(true);
        objEnemyBbuk.gameObject.SetActive(true);
        objEnemyShake.gameObject.SetActive(true);
    }
    /// <summary>
    /// 디스플레이 숨기기
    /// </summary>
    public void HideDisplay()
    {
        objMyScore.gameObject.SetActive(false);
        objMyGo.gameObject.SetActive(false);
        objMyBbuk.gameObject.SetActive(false);
        objMyShake.gameObject.SetActive(false);
        objEnemyScore.gameObject.SetActive(false);
        objEnemyGo.gameObject.SetActive(false);
        objEnemyBbuk.gameObject.SetActive(false);
        objEnemyShake.gameObject.SetActive(false);
    }

    /// <summary>
    /// 내 뻑 카운트 설정
    /// </summary>
    /// <param name="_nBbukCount"></param>
    public void SetMyBbukCount(int _nBbukCount)
    {
        // ObjectStringScore2 hides the widget at 0 and shows at most 9.
        objMyBbuk.Set(_nBbukCount);
    }
    /// <summary>
    /// 상대 뻑 카운트 설정
    /// </summary>
    /// <param name="_nBbukCount"></param>
    public void SetEnemyBbukCount(int _nBbukCount)
    {
        objEnemyBbuk.Set(_nBbukCount);
    }
    /// <summary>
    /// 내 점수 설정
    /// </summary>
    /// <param name="_nScore"></param>
    public void SetMyScore(int _nScore)
    {
        // ObjectStringScore caps the shown score at 99999999.
        objMyScore.Set(_nScore);
    }
    /// <summary>
    /// 상대 점수 설정
    /// </summary>
    /// <param name="_nScore"></param>
    public void SetEnemyScore(int _nScore)
    {
        objEnemyScore.Set(_nScore);
    }
    /// <summary>
    /// 내 디스플레이 설정
    /// </summary>
    /// <param name="_nScore"></param>
    /// <param name="_nGo"></param>
    /// <param name="_nBbuk"></param>
    /// <param name="_nShake"></param>
    public void SetMyDisplay(int _nScore, int _nGo, int _nBbuk, int _nShake)
    {
        // Updates all four player widgets at once; go, bbuk and shake each hide at 0 and cap at 9.
        objMyScore.Set(_nScore);
        objMyGo.Set(_nGo);
        objMyBbuk.Set(_nBbuk);
        objMyShake.Set(_nShake);
    }

    /// <summary>
    /// 상대 디스플레이 설정
    /// </summary>
    /// <param name="_nScore"></param>
    /// <param name="_nGo"></param>
    /// <param name="_nBbuk"></param>
    /// <param name="_nShake"></param>
    public void SetEnemyDisplay(int _nScore, int _nGo, int _nBbuk, int _nShake)
    {
        // Same as SetMyDisplay for the enemy widgets.
        objEnemyScore.Set(_nScore);
        objEnemyGo.Set(_nGo);
        objEnemyBbuk.Set(_nBbuk);
        objEnemyShake.Set(_nShake);
    }
}
