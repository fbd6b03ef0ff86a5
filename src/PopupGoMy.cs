/*
 * Go-or-stop popup that shows the score, the go count, the money and win-type badges, then runs
 * one of two callbacks. Set fills the display. The left and right arrow keys or the buttons pick
 * go or stop, and each choice runs its callback, if any, and then destroys the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupGoMy : MonoBehaviour
{
    System.Action actionGo;
    System.Action actionStop;

    [SerializeField] GameObject objPanel;

    [SerializeField] ObjectStringScore objScore;
    [SerializeField] Sprite[] sprGoCount;
    [SerializeField] Image imgGoCount;
    [SerializeField] Text textPrevGoCount;
    [SerializeField] Text textMoney;
    [SerializeField] List<Image> listImageWinType;

    public void Set(int _nScore, int _nGoCount, long _nMoney, int[] _wintype)
    {
        // The count sprite changes only for counts 0 to 9, and sprGoCount needs that many sprites.
        if (_nGoCount >= 0 && _nGoCount < 10)
            imgGoCount.sprite = sprGoCount[_nGoCount];

        // The previous-count text is shown only when the count is above zero.
        if (_nGoCount > 0)
        {
            textPrevGoCount.gameObject.SetActive(true);
            textPrevGoCount.text = _nGoCount.ToString();
        }
        else
        {
            textPrevGoCount.gameObject.SetActive(false);
        }

        // "#,###" groups digits, so 1234567 gives "+1,234,567", while 0 gives just "+".
        textMoney.text = "+" + _nMoney.ToString("#,###");

        objScore.Set(_nScore);

        // Every badge is hidden first, skipping null entries, so only the types passed in this
        // call show.
        for (int i = 0; i < listImageWinType.Count; ++i)
        {
            if (listImageWinType[i] != null)
            {
                listImageWinType[i].gameObject.SetActive(false);
            }
        }

        // A null or empty array leaves all badges hidden.
        if (_wintype == null)
            return;

        if (_wintype.Length == 0)
            return;

        for(int i = 0; i < _wintype.Length; ++i)
        {
            // Each WinType maps to a fixed badge slot from 0 to 9. Values with no case are
            // ignored, and a repeated value just shows the same badge again.
            switch ((WinType)_wintype[i])
            {
                case WinType.gwang:
                    listImageWinType[0].gameObject.SetActive(true);
                    break;
                case WinType.pee:
                    listImageWinType[1].gameObject.SetActive(true);
                    break;
                case WinType.mungdda:
                    listImageWinType[2].gameObject.SetActive(true);
                    break;
                case WinType.chongtong:
                    listImageWinType[3].gameObject.SetActive(true);
                    break;
                case WinType.gobak:
                    listImageWinType[4].gameObject.SetActive(true);
                    break;
                case WinType.mission:
                    listImageWinType[5].gameObject.SetActive(true);
                    break;
                case WinType.go:
                    listImageWinType[6].gameObject.SetActive(true);
                    break;
                case WinType.shake:
                    listImageWinType[7].gameObject.SetActive(true);
                    break;
                case WinType.nagariwin:
                    listImageWinType[8].gameObject.SetActive(true);
                    break;
                case WinType.threebbuk:
                    listImageWinType[9].gameObject.SetActive(true);
                    break;

            }
        }
    }

    private void Update()
    {
        // Left arrow chooses go and right arrow chooses stop.
        if(Input.GetKeyDown(KeyCode.LeftArrow))
        {
            ButtonGo();
        }
        else if(Input.GetKeyDown(KeyCode.RightArrow))
        {
            ButtonStop();
        }

    }

    public void SetAction(System.Action _actionGo, System.Action _actionStop)
    {
        actionGo = _actionGo;
        actionStop = _actionStop;
    }

    public void ButtonGo()
    {
        if(actionGo != null)
        {
            actionGo();
        }

        Destroy(gameObject);
    }
    public void ButtonStop()
    {
        if (actionStop != null)
        {
            actionStop();
        }


        Destroy(gameObject);
    }

}
