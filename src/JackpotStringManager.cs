/*
 * Drives a jackpot amount and pushes nCurrMoney to two ObjectStringJackpotmoney displays every
 * frame. The ChangeJackpot coroutine picks a new target, walks the current amount toward it in
 * random per-frame steps, and then waits before the next change. bJackpotChange keeps only one
 * such coroutine running, because it is set before the coroutine's first yield.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JackpotStringManager : MonoBehaviour 
{
    static JackpotStringManager s_Instance = null;
    public static JackpotStringManager Instance { get { return s_Instance; } }

	public static bool IsInstance()
	{
		return s_Instance != null;
	}

	private void OnDestroy()
	{
		s_Instance = null;
	}

    [SerializeField] ObjectStringJackpotmoney lobby;
    [SerializeField] ObjectStringJackpotmoney game;

    int nMinJackpot = 9210000;
    int nMaxJackpot = 9400000;
    long nMultiple = 10000L;  //만
    static int nMinTime = 4;
    static int nMaxTime = 14;

    static float fMultipleTime = 5.0f;

    static int nMinChangeMoney = 10000;
    static int nMaxChangeMoney = 500000;

    long nCurrMoney = 0;
    long nNextMoney = 0;

    bool bJackpotChange = false;

    private void Awake()
    {
        s_Instance = this;

        // Random.Range with ints excludes the max, so the start is 9,210,000 to 9,399,999 times
        // 10,000; 9,300,000 gives 93,000,000,000.
        nCurrMoney = UnityEngine.Random.Range(nMinJackpot, nMaxJackpot) * nMultiple; 
        nNextMoney = nCurrMoney;
    }

    private void Update()
    {
        lobby.Set(nCurrMoney);
        game.Set(nCurrMoney);

        if(!bJackpotChange)
        {
            StartCoroutine(ChangeJackpot());
        }
    }

    IEnumerator ChangeJackpot()
    {
        bJackpotChange = true;

        // The target moves up or down with equal odds, by 10,000 to 499,999.
        bool isPlus = UnityEngine.Random.Range(0, 2) == 0 ? true : false;
        if (isPlus)
            nNextMoney += UnityEngine.Random.Range(nMinChangeMoney, nMaxChangeMoney);
        else
            nNextMoney -= UnityEngine.Random.Range(nMinChangeMoney, nMaxChangeMoney);

        Debug.Log(string.Format("상단 잭팟금액 변경 : {0} => {1}", nCurrMoney, nNextMoney));

        while (true)
        {
            // Once the amount is within GlobalStaticData.nChangeJackpotCount of the target, it
            // snaps to the target and the loop ends; until then it moves one random step per
            // frame.
            if (Mathf.Abs(nNextMoney - nCurrMoney) < GlobalStaticData.nChangeJackpotCount)
            {
                nCurrMoney = nNextMoney;
                break;
            }

            if (isPlus)
                nCurrMoney += UnityEngine.Random.Range(0, GlobalStaticData.nChangeJackpotCount);
            else
                nCurrMoney -= UnityEngine.Random.Range(0, GlobalStaticData.nChangeJackpotCount);

            yield return null;
        }

        // Integer Range gives 4 to 13, so the pause lasts 20 to 65 seconds.
        float fWaitTime = UnityEngine.Random.Range(nMinTime, nMaxTime) * fMultipleTime;

        yield return new WaitForSeconds(fWaitTime);

        
        bJackpotChange = false;
    }

    
}
