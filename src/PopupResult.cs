/*
 * Shows the end-of-game result board. Set copies the score, ID, money and win types into two
 * parallel panels, and SetThreeBbuk decides which of the two panels is visible. SetAction stores
 * the callback that runs on close. Start launches a coroutine that closes the board by itself
 * after five seconds, using the same ButtonOK path as a button press, so the callback and the
 * Destroy happen on either route. HidePanel only hides both panels and leaves the object and its
 * timer alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//-----------------------------------------------------------------------------
/// <summary>
/// 게임 결과판
/// </summary>
public class PopupResult : MonoBehaviour
{
    // 1BBUK 결과판
    [SerializeField] GameObject objPanel1;
    /// <summary>
    /// Panel 1 and panel 2 fields come in pairs. Set writes every pair, so whichever panel
    /// SetThreeBbuk activates already shows the same data.
    /// </summary>
    [SerializeField] ObjectStringScore objScore1;
    [SerializeField] Text textID1;
    [SerializeField] Text textMoney1;

    // 3BBUK 결과판
    [SerializeField] GameObject objPanel2;
    [SerializeField] ObjectStringScore objScore2;
    [SerializeField] Text textID2;
    [SerializeField] Text textMoney2;
    /// <summary>
    /// Set touches this text only when a go entry is present in the win types, so otherwise it
    /// keeps whatever active state and text it already had.
    /// </summary>
    [SerializeField] Text textPrevGoCount;

    // 승리 타입 이미지
    //  [0]광 [1]피 [2]멍따 [3]총통 [4]고박 [5]미션 [6]GO [7]흔들기 [8]나가리 [9]삼삼
    [SerializeField] List<Image> listImageWinType1;
    /// <summary>
    /// Indexed with the same slot numbers as listImageWinType1. Some win types light a slot in both
    /// lists, others only in the first.
    /// </summary>
    [SerializeField] List<Image> listImageWinType2;

    /// <summary>
    /// Null until SetAction is called; ButtonOK skips the call while it is still null.
    /// </summary>
    Action actionOK;

    //-------------------------------------------------------------------------
    void Start()
    {
        // 5초뒤 창 내림
        StartCoroutine(routine());
    }

    //-------------------------------------------------------------------------
    /// <summary>
    /// 삼삼(true) | 1백(false)
    /// </summary>
    public void SetThreeBbuk(bool _b)
    {
        // Exactly one of the two panels ends up active; true picks panel 2.
        if (_b)
        {
            objPanel1.SetActive(false);
            objPanel2.SetActive(true);
        }
        else
        {
            objPanel1.SetActive(true);
            objPanel2.SetActive(false);
        }
    }

    //-------------------------------------------------------------------------
    /// <summary>
    /// 패널 숨기기
    /// </summary>
    public void HidePanel()
    {
        fileLog.Get.Log("GameEndPopupResult not Show!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        // Both references must be set for either panel to be hidden; if one is missing, neither
        // panel changes.
        if (objPanel1 != null && objPanel2!=null)
        {
            objPanel1.SetActive(false);
            objPanel2.SetActive(false);
        }
    }

    //-------------------------------------------------------------------------
    /// <summary>
    /// 세팅하기
    /// </summary>
    public void Set(int _nScore, int _nGoCount, string _szID, string _szMoney, int[] _wintype)
    {
        // 점수 출력
        objScore1.Set(_nScore);
        objScore2.Set(_nScore);

        textID1.text = _szID;
        textID2.text = _szID;

        // The sign is prepended here, so a money string such as "12,000" is shown as "+12,000" on
        // both panels.
        textMoney1.text = "+" + _szMoney;
        textMoney2.text = "+" + _szMoney;

        // 승리 유형 이미지 세팅
        // 초기화 먼저 한다
        for (int i = 0; i < listImageWinType1.Count; ++i)
        {
            if (listImageWinType1[i] != null)
            {
                listImageWinType1[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < listImageWinType2.Count; ++i)
        {
            if (listImageWinType2[i] != null)
            {
                listImageWinType2[i].gameObject.SetActive(false);
            }
        }

        // A null array and an empty array both end here, with every win-type image hidden.
        if (_wintype == null)
        {
            return;
        }

        if (_wintype.Length == 0)
        {
            return;
        }

        // 승리 타입은 가변이다
        for (int i = 0; i < _wintype.Length; ++i)
        {
            // Each int is cast to WinType and lights fixed slot indices. Values that match no case
            // are ignored, and duplicates just re-activate the same slot. For example, {gobak, go}
            // with _nGoCount 2 activates slot 4 in both lists and slot 6 in the first list, and
            // shows "2" in textPrevGoCount.
            switch ((WinType)_wintype[i])
            {
                case WinType.gwang:

                    listImageWinType1[0].gameObject.SetActive(true);
                    break;

                case WinType.pee:

                    listImageWinType1[1].gameObject.SetActive(true);
                    break;

                case WinType.mungdda:

                    listImageWinType1[2].gameObject.SetActive(true);
                    break;

                case WinType.chongtong:

                    listImageWinType1[3].gameObject.SetActive(true);
                    listImageWinType2[3].gameObject.SetActive(true);
                    break;
                    
                case WinType.gobak:
                    listImageWinType1[4].gameObject.SetActive(true);
                    listImageWinType2[4].gameObject.SetActive(true);
                    break;
                    
                case WinType.mission:
                    listImageWinType1[5].gameObject.SetActive(true);
                    listImageWinType2[5].gameObject.SetActive(true);
                    break;
                    
                case WinType.go:
                    listImageWinType1[6].gameObject.SetActive(true);
                    // A go count of zero or less hides the counter text instead of showing 0.
                    if (_nGoCount > 0)
                    {
                        textPrevGoCount.gameObject.SetActive(true);
                        textPrevGoCount.text = _nGoCount.ToString();
                    }
                    else
                        textPrevGoCount.gameObject.SetActive(false);
                    break;

                case WinType.shake:

                    listImageWinType1[7].gameObject.SetActive(true);
                    listImageWinType2[7].gameObject.SetActive(true);
                    break;

                case WinType.nagariwin:

                    listImageWinType1[8].gameObject.SetActive(true);
                    listImageWinType2[8].gameObject.SetActive(true);
                    break;

                case WinType.threebbuk:

                    listImageWinType1[9].gameObject.SetActive(true);
                    break;
            }
        }
    }

    //-------------------------------------------------------------------------
    /// <summary>
    /// 팝업 닫기 콜백 설정
    /// </summary>
    public void SetAction(Action _actionOK)
    {
        actionOK = _actionOK;
    }

    //-------------------------------------------------------------------------
    /// <summary>
    /// 팝업 닫기
    /// </summary>
    public void ButtonOK()
    {
        // The callback runs before Destroy, while this object and its fields are still usable.
        if (actionOK != null)
        {
            actionOK();
        }

        if (this.gameObject != null)
        {
            // Destroying the object also ends the timer coroutine, so once the object is gone the
            // timeout no longer reaches ButtonOK.
            Destroy(this.gameObject);
        }
    }

    //-------------------------------------------------------------------------
    IEnumerator routine()
    {
        // WaitForSeconds uses scaled time, so a changed Time.timeScale stretches or shortens the
        // auto-close delay.
        yield return new WaitForSeconds(5.0f);
        ButtonOK();
    }
}
