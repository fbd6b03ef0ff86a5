/*
 * Fills the lobby's profile texts and avatar from UserManager once it is ready. Awake polls every
 * frame until UserManager exists and reports bIsReady. OnEnable refreshes whenever the panel is
 * shown again, and SettingInfo returns early while the data is not ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InfoUpdaterLobby : MonoBehaviour
{
    [SerializeField]
    private Text textID;
    [SerializeField]
    private Text textMoney;
    [SerializeField]
    private Text textGameCount;
    [SerializeField]
    private Text textWinCount;
    [SerializeField]
    private Text textLoseCount;
    [SerializeField]
    private Text textReward;
    [SerializeField]
    private ObjectAvatar objAvatar;

    private void Awake()
    {
        StartCoroutine(WaitForSettingUserCoroutine());
    }

    private IEnumerator WaitForSettingUserCoroutine()
    {
        while (!UserManager.IsInstance() || !UserManager.Instance.bIsReady)
        {
            yield return null;
        }
        SettingInfo();
    }

    void OnEnable()
    {
        SettingInfo();
    }

    public void SettingInfo()
    {
        if (!UserManager.IsInstance() || !UserManager.Instance.bIsReady)
            return;

        objAvatar.Hide();
        textID.text = UserManager.Instance.str_nickname;
        long n_money = UserManager.Instance.n_money;
        long n_reward = UserManager.Instance.n_reward;
        // Negative balances display as 0, and N0 adds group separators, so 1234567 shows as
        // 1,234,567 followed by the suffix.
        textMoney.text = string.Format("{0:N0}백만알", n_money > 0 ? n_money : 0);
        textReward.text = string.Format("{0:N0}", n_reward > 0 ? n_reward : 0);
        // The game count is derived as wins plus losses, so 3 wins and 2 losses show 5.
        textGameCount.text = string.Format("{0}전", UserManager.Instance.n_win + UserManager.Instance.n_lose);
        textWinCount.text = string.Format("{0}승", UserManager.Instance.n_win);
        textLoseCount.text = string.Format("{0}패", UserManager.Instance.n_lose);
        objAvatar.SetAvatar(UserManager.Instance.n_avata);
        objAvatar.Show();
    }
}
