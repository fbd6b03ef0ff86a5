/*
 * Holds three marker image lists indexed by hand slot: arrow, cover and full cover. Show and Hide
 * toggle an entry's active state, and each All method loops over its own list's length.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ObjectMyArrowList : MonoBehaviour {

	[SerializeField] private Sprite                     sprBlue;
	[SerializeField] private Sprite                     sprGray;

	[SerializeField] private List<Image>                listArrow;
	[SerializeField] private List<Image>                listCover;
	[SerializeField] private List<Image>                listFullCover;

	public void ShowArrow(int _nIdx, int _nType) {
		// Type 0 gives the blue sprite, and any other value gives gray.
		listArrow[_nIdx].sprite = ((_nType == 0) ? sprBlue : sprGray);
		listArrow[_nIdx].gameObject.SetActive(true);
	}

	public void HideArrow(int _nIdx) {
		listArrow[_nIdx].gameObject.SetActive(false);
	}

	public void HideArrowAll() {
		for( int i = 0; i < listArrow.Count; i++ ) {
			HideArrow(i);
		}
	}

	public void ShowCover(int _nIdx) {
		listCover[_nIdx].gameObject.SetActive(true);
	}

	public void HideCover(int _nIdx) {
		listCover[_nIdx].gameObject.SetActive(false);
	}

	public void HideCoverAll() {
		for( int i = 0; i < listCover.Count; i++ ) {
			HideCover(i);
		}
	}

	public void ShowFullCover(int _nIdx) {
		listFullCover[_nIdx].gameObject.SetActive(true);
	}

	public void HideFullCover(int _nIdx) {
		listFullCover[_nIdx].gameObject.SetActive(false);
	}

	public void HideFullCoverAll() {
		for( int i = 0; i < listFullCover.Count; i++ ) {
			HideFullCover(i);
		}
	}
}
