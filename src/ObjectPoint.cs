/*
 * Holds the cards a player has captured, sorted into four child containers (objGwang, objGgut,
 * objDan, objPee), lays them out on screen and answers scoring questions about them. A caller
 * picks a container with GetParent, by point type or card string. SetMovePoint then reparents the
 * card and tweens it to a slot computed from that container's child count, and SetReposition
 * recomputes every slot. Update recounts the objPee cards each frame, weighting some card strings
 * as 2 or 3, and shows the total. FindCard and FindCardMonth scan all four containers from the
 * last child back, and the set checks build on FindCard. The int overloads of IsChoDan,
 * IsChungDan, IsHongDan and IsGwang3 each return true at most once until Init resets their flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectPoint : MonoBehaviour
{
    /// <summary>
    /// 패의 그룹 사이에 간격(가로)
    /// </summary>
    private float fCardOffsetX = 21;
    /// <summary>
    /// 패의 그룹 사이에 간격(세로)
    /// </summary>
    private float fCardOffsetY = 45;

    /// <summary>
    /// These flags make IsChoDan(int), IsChungDan(int), IsHongDan(int) and IsGwang3(int) report
    /// only their first passing result; Init sets all four back to true.
    /// </summary>
    private bool IsFirstChoDan   = true;
    private bool IsFirstchungDan = true;
    private bool IsFirstHongDan  = true;
    private bool IsFirstGwang3   = true;


    /// <summary>
    /// Containers whose children are the captured cards; every lookup and layout call reads
    /// GetChild(i).GetComponent&lt;ObjectCard&gt;() on them, so each child must carry an
    /// ObjectCard.
    /// </summary>
    [SerializeField] private GameObject objGwang;              //  광
    [SerializeField] private GameObject objGgut;               //  끗    
    [SerializeField] private GameObject objDan;                //  단
    [SerializeField] private GameObject objPee;                //  피
    /// <summary>
    /// Pee total label and its background, hidden at start and by Init, and shown by Update only
    /// while the total is non-zero.
    /// </summary>
    [SerializeField] private Text      textPeeCount;
    [SerializeField] private GameObject imgPeeCount;

    private void Awake()
    {
        textPeeCount.gameObject.SetActive(false);
        imgPeeCount.gameObject.SetActive(false);
    }

    /// <summary>
    /// Copies the two offsets and all container and label references, so both instances point at
    /// the same scene objects; the four IsFirst flags are not copied and start at true.
    /// </summary>
    public ObjectPoint Clone()
    {
        var o = new ObjectPoint();

        o.fCardOffsetX = this.fCardOffsetX;
        o.fCardOffsetY = this.fCardOffsetY;

        o.objGwang     = this.objGwang;
        o.objPee       = this.objPee;
        o.objGgut      = this.objGgut;
        o.objDan       = this.objDan;
        o.textPeeCount = this.textPeeCount;
        o.imgPeeCount  = this.imgPeeCount;

        return o;
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        // Unity's Destroy takes effect at the end of the frame, so the removed cards still count
        // in childCount for the rest of the current frame.
        foreach (Transform childTransform in objGwang.transform)
            GameObject.Destroy(childTransform.gameObject);

        foreach (Transform childTransform in objGgut.transform)
            GameObject.Destroy(childTransform.gameObject);

        foreach (Transform childTransform in objDan.transform)
            GameObject.Destroy(childTransform.gameObject);

        foreach (Transform childTransform in objPee.transform)
            GameObject.Destroy(childTransform.gameObject);

        textPeeCount.gameObject.SetActive(false);
        imgPeeCount.gameObject.SetActive(false);

        // 특수 조건 초기화
        IsFirstChoDan   = true;
        IsFirstchungDan = true;
        IsFirstHongDan  = true;
        IsFirstGwang3   = true;
    }

    private void Update()
    {
        // The total is rebuilt from the objPee children every frame rather than tracked, so adds,
        // removals and Init are picked up without extra calls.
        int nPeeCount = 0;
        for (int i = 0; i < objPee.transform.childCount; i++)
        {
            string cardState = objPee.transform.GetChild(i).GetComponent<ObjectCard>().GetCardState();
            // Matches on GetCardState; the listed strings add 2 or 3 and any other card adds 1.
            // For example, children "1_1", "9_2" and "13_3" give 1 + 2 + 3 = 6.
            switch (cardState)
            {
                case "9_2":   // 9월 쌍피
                case "9_10":  // 9월 똥피
                case "11_2":  // 11월 쌍피
                case "12_2":  // 12월 쌍피
                case "13_2":  // 13월 쌍피
                    nPeeCount += 2;
                    break;
                case "13_3":  // 13월 보너스(3피)
                    nPeeCount += 3;
                    break;
                default:
                    nPeeCount += 1;
                    break;
            }
        }

        // The text is still written when the total is 0, but the label and image stay hidden.
        textPeeCount.gameObject.SetActive(nPeeCount!=0);
        imgPeeCount.gameObject.SetActive(nPeeCount!=0);
        textPeeCount.text = string.Format("{0}", nPeeCount);
    }

    /// <summary>
    /// 카드 이동 가능 위치 설정
    /// </summary>
    /// <param name="_card, 이동할 카드"></param>
    /// <param name="_parent, 이동 할 카드의 부모"></param>
    public void SetMovePoint(ObjectCard _card, Transform _parent)
    {
        if(_card == null)
            Debug.Log("_card : null");

        if(_parent == null)
            Debug.Log(" _parent : null");

        // The card is reparented first, so every childCount below already includes it and
        // childCount - 1 is the new card's own slot index.
        _card.SetParent(_parent);
        // The branch is chosen by reference equality of _parent with a container's transform; any
        // other transform falls through to the objPee layout at the end.
        if (_parent == objGwang.transform)
        {
            // At exactly five cards, all five are re-laid at 4 * 21 / 5 = 16.8 apart (last at x
            // 67.2) instead of the new card alone going to x 84.
            if (objGwang.transform.childCount == 5)
            {
                float cardOffsetX = fCardOffsetX * 4 / objGwang.transform.childCount;
                for (int i = 0; i < objGwang.transform.childCount; i++)
                {
                    objGwang.transform.GetChild(i).GetComponent<ObjectCard>().MovePosition(new Vector3(i * cardOffsetX, 0, -i), GlobalStaticData.fGetMoveSpeed);
                }
            }
            else
            {
                // Only the new card moves, to x = (count - 1) * 21 and z = -count, so later cards
                // sit in front; the third card goes to x 42, z -3.
                _card.MovePosition(new Vector3((objGwang.transform.childCount - 1) * fCardOffsetX, 0, -objGwang.transform.childCount), GlobalStaticData.fGetMoveSpeed);
            }
        }
        else if (_parent == objGgut.transform)
        {
            // Past six cards every child is re-laid at 6 * 21 / count; seven cards end up 18
            // apart, the last at x 108.
            if (objGgut.transform.childCount > 6)
            {
                float cardOffsetX = fCardOffsetX * 6 / objGgut.transform.childCount;
                for (int i = 0; i < objGgut.transform.childCount; i++)
                {
                    objGgut.transform.GetChild(i).GetComponent<ObjectCard>().MovePosition(new Vector3(i * cardOffsetX, 0, -i), GlobalStaticData.fGetMoveSpeed);
                }
            }
            else
            {
                _card.MovePosition(new Vector3((objGgut.transform.childCount - 1) * fCardOffsetX, 0, -objGgut.transform.childCount), GlobalStaticData.fGetMoveSpeed);
            }
        }
        else if (_parent == objDan.transform)
        {
            // Same six-card compression rule as objGgut, applied to objDan.
            if (objDan.transform.childCount > 6)
            {
                float cardOffsetX = fCardOffsetX * 6 / objDan.transform.childCount;
                for (int i = 0; i < objDan.transform.childCount; i++)
                {
                    objDan.transform.GetChild(i).GetComponent<ObjectCard>().MovePosition(new Vector3(i * cardOffsetX, 0, -i), GlobalStaticData.fGetMoveSpeed);
                }
            }
            else
            {
                _card.MovePosition(new Vector3((objDan.transform.childCount - 1) * fCardOffsetX, 0, -objDan.transform.childCount), GlobalStaticData.fGetMoveSpeed);
            }
        }
        else
        {
            // objPee wraps in rows of nine: counts 1–9 sit on y 0, counts 10–18 on y 45 and counts
            // 19 and up on y 90, each row restarting at x 0. The twelfth card goes to x (12 - 1 -
            // 9) * 21 = 42, y 45; the third row has no length limit.
            if (objPee.transform.childCount >= 19)
            {
                _card.MovePosition(new Vector3((objPee.transform.childCount - 1 - 18) * fCardOffsetX, fCardOffsetY * 2, -objPee.transform.childCount), GlobalStaticData.fGetMoveSpeed);
            }
            else if (objPee.transform.childCount >= 10)
            {
                _card.MovePosition(new Vector3((objPee.transform.childCount - 1 - 9) * fCardOffsetX, fCardOffsetY, -objPee.transform.childCount), GlobalStaticData.fGetMoveSpeed);
            }
            else
            {
                _card.MovePosition(new Vector3((objPee.transform.childCount - 1) * fCardOffsetX, 0, -objPee.transform.childCount), GlobalStaticData.fGetMoveSpeed);
            }
        }
    }

    /// <summary>
    /// 카드 위치 재설정
    /// </summary>
    public void SetReposition()
    {
        // Recomputes every card's target from its child index with z = -i, so the layout can be
        // restored after cards are removed or reordered.
        ObjectCard card;

        for (int i = 0; i < objGwang.transform.childCount; i++)
        {
            card = objGwang.transform.GetChild(i).GetComponent<ObjectCard>();
            // Here objGwang compresses above four cards, which for five gives the same 16.8
            // spacing as SetMovePoint.
            if (objGwang.transform.childCount > 4)
            {
                float cardOffsetX = fCardOffsetX * 4 / objGwang.transform.childCount;
                card.MovePosition(new Vector3(i * cardOffsetX, 0, -i), GlobalStaticData.fGetMoveSpeed);
            }
            else
            {
                card.MovePosition(new Vector3(i * fCardOffsetX, 0, -i), GlobalStaticData.fGetMoveSpeed);
            }
        }
        for (int i = 0; i < objGgut.transform.childCount; i++)
        {
            card = objGgut.transform.GetChild(i).GetComponent<ObjectCard>();
            if (objGgut.transform.childCount > 6)
            {
                float cardOffsetX = fCardOffsetX * 6 / objGgut.transform.childCount;
                card.MovePosition(new Vector3(i * cardOffsetX,0,-i), GlobalStaticData.fGetMoveSpeed);
            }
            else
            {
                card.MovePosition(new Vector3(i * fCardOffsetX, 0, -i), GlobalStaticData.fGetMoveSpeed);
            }
        }
        for (int i = 0; i < objDan.transform.childCount; i++)
        {
            card = objDan.transform.GetChild(i).GetComponent<ObjectCard>();
            if (objDan.transform.childCount > 6)
            {
                float cardOffsetX = fCardOffsetX * 6 / objDan.transform.childCount;
                card.MovePosition(new Vector3(i * cardOffsetX, 0, -i), GlobalStaticData.fGetMoveSpeed);
            }
            else
            {
                card.MovePosition(new Vector3(i * fCardOffsetX, 0, -i), GlobalStaticData.fGetMoveSpeed);
            }
        }
        for (int i = 0; i < objPee.transform.childCount; i++)
        {
            card = objPee.transform.GetChild(i).GetComponent<ObjectCard>();
            // Rows of nine by index: 0–8 on y 0, 9–17 on y 45 and 18 upward on y 90; index 20
            // lands at x 42, y 90.
            if (i>= 18)
            {
                card.MovePosition(new Vector3((i-18)*fCardOffsetX,fCardOffsetY * 2, -i), GlobalStaticData.fGetMoveSpeed);
            }else if (i >= 9)
            {
                card.MovePosition(new Vector3((i - 9) * fCardOffsetX, fCardOffsetY , -i), GlobalStaticData.fGetMoveSpeed);
            }
            else
            {
                card.MovePosition(new Vector3(i * fCardOffsetX, 0, -i), GlobalStaticData.fGetMoveSpeed);
            }
        }
    }

    /// <summary>
    /// _nType에 맞는 부모를 가져옴
    /// </summary>
    /// <param name="_nType"></param>
    /// <returns></returns>
    public Transform GetParent(int _nType)
    {
        // 100 maps to objGwang, 10 to objGgut and 5 to objDan; any other value, including 0 or
        // negatives, falls back to objPee.
        if (_nType == 100)
            return objGwang.transform;
        if (_nType == 10)
            return objGgut.transform;
        if (_nType == 5)
            return objDan.transform;
        return objPee.transform;
    }
    /// <summary>
    /// _cardState 맞는 부모를 가져옴
    /// </summary>
    /// <param name="_cardState"></param>
    /// <returns></returns>
    public Transform GetParent(string _cardState)
    {
        // The string is converted by GlobalStaticData.GetCardStringToPoint and routed through the
        // int overload, so any unrecognised result lands in objPee.
        return GetParent(GlobalStaticData.GetCardStringToPoint(_cardState));
    }

    /// <summary>
    /// 수신한 카드를 가장 뒤에 있는 카드부터 검색하여 리턴
    /// _cardState : 표기된 값("2_4")
    /// _bFullName : 뒤집어진 패 체크 여부
    /// </summary>
    /// <param name="_cardState"></param>
    /// <returns></returns>
    public ObjectCard FindCard(string _cardState, bool _bFullName = false)
    {
        // Search order is objPee, objGgut, objDan, then objGwang, each from the last child to the
        // first, and the first match is returned. A later-added card therefore wins over an
        // earlier one with the same string, and null comes back when nothing matches.
        for (int i = objPee.transform.childCount - 1; i >= 0; i--)
        {
            ObjectCard card = objPee.transform.GetChild(i).GetComponent<ObjectCard>();

            // With _bFullName the comparison uses GetCardStateFull instead of GetCardState; the
            // same string can match under one mode and not the other.
            if (_bFullName)
            {
                if (card.GetCardStateFull() == _cardState)
                    return card;
            }
            else
            {
                if (card.GetCardState() == _cardState)
                    return card;
            }
        }
        for (int i = objGgut.transform.childCount - 1; i >= 0; i--)
        {
            ObjectCard card = objGgut.transform.GetChild(i).GetComponent<ObjectCard>();

            if (_bFullName)
            {
                if (card.GetCardStateFull() == _cardState)
                    return card;
            }
            else
            {
                if (card.GetCardState() == _cardState)
                    return card;
            }
        }
        for (int i = objDan.transform.childCount - 1; i >= 0; i--)
        {
            ObjectCard card = objDan.transform.GetChild(i).GetComponent<ObjectCard>();

            if (_bFullName)
            {
                if (card.GetCardStateFull() == _cardState)
                    return card;
            }
            else
            {
                if (card.GetCardState() == _cardState)
                    return card;
            }
        }
        for (int i = objGwang.transform.childCount - 1; i >= 0; i--)
        {
            ObjectCard card = objGwang.transform.GetChild(i).GetComponent<ObjectCard>();

            if (_bFullName)
            {
                if (card.GetCardStateFull() == _cardState)
                    return card;
            }
            else
            {
                if (card.GetCardState() == _cardState)
                    return card;
            }
        }

        return  null;
    }
    /// <summary>
    /// 수신한 월의 카드를 가장 뒤에 있는 카드부터 검색하여 보유 여부 리턴
    /// </summary>
    /// <param name="cardMonth"></param>
    /// <returns></returns>
    public bool FindCardMonth(int cardMonth)
    {
        // Same container order as FindCard, but it compares GetCardMonth and only reports whether
        // any card of that month is held.
        for (int i = objPee.transform.childCount - 1; i >= 0; i--)
        {
            ObjectCard card = objPee.transform.GetChild(i).GetComponent<ObjectCard>();

            if (card.GetCardMonth() == cardMonth)
                return true;
        }
        for (int i = objGgut.transform.childCount - 1; i >= 0; i--)
        {
            ObjectCard card = objGgut.transform.GetChild(i).GetComponent<ObjectCard>();

            if (card.GetCardMonth() == cardMonth)
                return true;
        }
        for (int i = objDan.transform.childCount - 1; i >= 0; i--)
        {
            ObjectCard card = objDan.transform.GetChild(i).GetComponent<ObjectCard>();

            if (card.GetCardMonth() == cardMonth)
                return true;
        }
        for (int i = objGwang.transform.childCount - 1; i >= 0; i--)
        {
            ObjectCard card = objGwang.transform.GetChild(i).GetComponent<ObjectCard>();

            if (card.GetCardMonth() == cardMonth)
                return true;
        }

        return false;
    }

    /// <summary>
    /// 초단 검색하여 리턴 
    /// </summary>
    /// <returns></returns>
    public bool CheckChoDanSet()
    {
        // True only when "4_5", "5_5" and "7_5" are all held in any container; no first-time flag
        // is used, so it stays true while they remain.
        if (FindCard("4_5", false) != null && FindCard("5_5", false) != null && FindCard("7_5", false) != null)
            return true;

        return false;
    }

    /// <summary>
    /// 초단 여부 판단
    /// </summary>
    /// <param name="objectCard">카드 문자열(2_5)</param>
    /// <returns></returns>
    public bool IsChoDan(string objectCard)
    {
        // Pure string test, independent of the cards held.
        return objectCard == "4_5" || objectCard == "5_5" || objectCard == "7_5";
    }
    /// <summary>
    /// 대상자가 가진 초단식 카드 갯수
    /// </summary>
    /// <returns></returns>
    public int GetChoDanCntFromMyPoint()
    {
        // Counts how many of the three distinct strings are held, from 0 to 3; a second card with
        // the same string adds nothing because FindCard only reports presence.
        int nChodanCount=0;
        if (FindCard("4_5", false) != null)
        {
            nChodanCount++;
        }
        if (FindCard("5_5", false) != null)
        {
            nChodanCount++;
        }
        if (FindCard("7_5", false) != null)
        {
            nChodanCount++;
        }
        return nChodanCount;
    }

    /// <summary>
    /// 초단식
    /// </summary>
    /// <param name="Count"> 현재 카드 갯수</param>
    /// <returns></returns>
    public bool IsChoDan(int Count)
    {
        // Unlike the ChungDan and HongDan overloads, this adds no held cards and needs Count to be
        // exactly 3. The first call that passes clears IsFirstChoDan, so later calls return false
        // until Init.
        if (Count == 3 && IsFirstChoDan)
        {
            IsFirstChoDan = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 청단식
    /// </summary>
    /// <returns></returns>
    public bool IsChungDan()
    {
        // True only when "6_5", "9_5" and "10_5" are all held; no flag is consumed.
        if (FindCard("6_5", false) != null && FindCard("9_5", false) != null && FindCard("10_5", false) != null)
            return true;

        return false;
    }
    

    public bool IsChungDan(string objectCard)
    {
        return objectCard == "6_5" || objectCard == "9_5" || objectCard == "10_5";
    }

    public bool IsChungDan(int Count)
    {
        // Count is a base value from the caller, raised by one for each of "6_5", "9_5" and "10_5"
        // that is held. Count 1 with two held gives 3, which returns true the first time only.
        if (FindCard("6_5", false) != null)
        {
            Count += 1;
        }
        if (FindCard("9_5", false) != null)
        {
            Count += 1;
        }
        if (FindCard("10_5", false) != null)
        {
            Count += 1;
        }
        
        if (Count >= 3 && IsFirstchungDan)
        {
            IsFirstchungDan = false;
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 홍단식
    /// </summary>
    /// <returns></returns>
    public bool IsHongDan()
    {
        // True only when "1_5", "2_5" and "3_5" are all held; no flag is consumed.
        if (FindCard("1_5", false) != null && FindCard("2_5", false) != null && FindCard("3_5", false) != null)
            return true;

        return false;
    }

    public bool IsHongDan(string objectCard)
    {
        return objectCard == "1_5" || objectCard == "2_5" || objectCard == "3_5";
    }

    public bool IsHongDan(int Count)
    {
        // Same rule as IsChungDan(int) over "1_5", "2_5" and "3_5", gated by IsFirstHongDan.
        if (FindCard("1_5", false) != null)
        {
            Count += 1;
        }
        if (FindCard("2_5", false) != null)
        {
            Count += 1;
        }
        if (FindCard("3_5", false) != null)
        {
            Count += 1;
        }
        
        if (Count >= 3 && IsFirstHongDan)
        {
            IsFirstHongDan = false;
            return true;
        }
        
        return  false;
    }

    /// <summary>
    /// 고도리
    /// </summary>
    /// <returns></returns>
    public bool IsGodori()
    {
        // Needs all three strings held; there is no flag, so it keeps returning true while they
        // remain.
        if (FindCard("2_10", false) != null && FindCard("4_10", false) != null && FindCard("8_10", false) != null)
            return true;

        return false;
    }

    /// <summary>
    /// 광
    /// </summary>
    /// <returns></returns>
    public bool IsGwang3()
    {
        // Counts objGwang children only, not which cards they are, so any three children qualify.
        if (objGwang.transform.childCount >= 3)
            return true;

        return false;
    }

    /// <summary>
    /// 광
    /// </summary>
    /// <param name="objectCard"></param>
    /// <returns></returns>
    public bool IsGwang3(string objectCard)
    {
        return objectCard == "1_100" || objectCard == "3_100" || objectCard == "8_100" || objectCard == "11_100" || objectCard == "12_100";
    }
    public bool IsGwang3(int Count)
    {
        // Adds Count to the current objGwang child count; two held plus Count 1 gives 3 and
        // returns true once, clearing IsFirstGwang3.
        if (objGwang.transform.childCount + Count >= 3 && IsFirstGwang3)
        {
            IsFirstGwang3 = false;
            return true;
        }
        
        return false;
    }
    /// <summary>
    /// 사광
    /// </summary>
    /// <returns></returns>
    public bool IsGwang4()
    {
        // Same child-count test as IsGwang3 with a threshold of 4.
        if (objGwang.transform.childCount >= 4)
            return true;

        return false;
    }
    /// <summary>
    /// 오광
    /// </summary>
    /// <returns></returns>
    public bool IsGwang5()
    {
        // Same child-count test with a threshold of 5.
        if (objGwang.transform.childCount >= 5)
            return true;

        return false;
    }
    /// <summary>
    /// 멍따
    /// </summary>
    /// <returns></returns>
    public bool IsMungdda()
    {
        // True once objGgut holds seven or more children, the point at which SetMovePoint starts
        // compressing that row.
        if (objGgut.transform.childCount >= 7)
            return true;

        return false;
    }
}
