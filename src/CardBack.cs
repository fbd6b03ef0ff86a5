/*
 * Keeps one ObjectCardList spawned from a prefab under this transform; Init destroys any previous
 * list and spawns a new one.
 */
using UnityEngine;

public class CardBack : MonoBehaviour
{
	[SerializeField]
	private ObjectCardList prefabCardList;
	private ObjectCardList objCardList;

	public void Init()
	{
		if (objCardList != null)
		{
			Destroy(objCardList.gameObject);
			objCardList = null;
		}
		objCardList = Instantiate(prefabCardList, transform);
	}

	public ObjectCardList GetObjectCardList()
	{
		return objCardList;
	}
}
