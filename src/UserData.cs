using System.Collections.Generic;


/// <summary>
/// Per-player state held by the client, including hand cards, point object and the count of go
/// declarations.
/// </summary>
public class UserData
{
    public string   str_user_id;
    public int      n_id;
    public string   str_nickname;
    public int      n_avata;
    public int      n_level;
    public int      n_star_level;
    public float    f_star_gauge;
    public long     n_money;
    public int      n_state;
    public bool     b_is_first;
    public string   str_select_card_id;
    public ObjectHandCardList objHandCardList; // 게임팔리를 위한 CardList
    public ObjectPoint objPoint; // 게입머니를 위한 ObjectPoint
    public int n_go_count;                  // 고 선언 횟수 카운터

    public List<string> array_holding_cards = new List<string>();    // 카드 uuid를 가지고 있는 리스트

    //카드 리스트 설정
    public void SetCardID(string[] _strArray)
    {
        // Each call appends to the existing list without clearing it, so calling twice keeps the
        // earlier card ids as well; a null array throws.
        for (int i = 0; i < _strArray.Length; i++)
        {
            array_holding_cards.Add(_strArray[i]);
        }
    }
    
}
