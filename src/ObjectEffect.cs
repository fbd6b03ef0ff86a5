/*
 * Plays combination announcements at most once each between calls to Init. Every Show method does
 * nothing unless its flag is clear and _bComplete is true; then it sets the flag, spawns an
 * animation prefab under this transform and schedules its destruction after the animation's
 * length. All but ShowMungdda also play a sound. ShowGwang4 and ShowGwang5 set the lower Gwang
 * flags too, so once they play, ShowGwang3 (and ShowGwang4 after ShowGwang5) stay silent until
 * Init.
 */
using UnityEngine;

public class ObjectEffect : MonoBehaviour
{
	private bool bChoDan;
	private bool bChungDan;
	private bool bHongDan;
	private bool bGodori;
	private bool bGwang3;
	private bool bGwang4;
	private bool bGwang5;
	private bool bMungdda;

	/// <summary>
	/// Clears every flag so each effect can play once more.
	/// </summary>
	public void Init()
	{
		bChoDan = false;
		bChungDan = false;
		bHongDan = false;
		bGodori = false;
		bGwang3 = false;
		bGwang4 = false;
		bGwang5 = false;
		bMungdda = false;
	}

	public void ShowChoDan(bool _bComplete)
	{
		if (!bChoDan && _bComplete)
		{
			bChoDan = true;
			SoundManager.Instance.PlaySE(SoundManager.SE.chodan);
			SpriteAnimation spriteAnimation = Instantiate(Resources.Load<GameObject>("Prefabs/Animation/chodan"), transform).GetComponent<SpriteAnimation>();
			// Destroy is scheduled after GetTimeLength seconds, so the spawned effect removes
			// itself.
			Destroy(spriteAnimation.gameObject, spriteAnimation.GetTimeLength());
		}
	}

	public void ShowChungDan(bool _bComplete)
	{
		if (!bChungDan && _bComplete)
		{
			bChungDan = true;
			SoundManager.Instance.PlaySE(SoundManager.SE.chungdan);
			SpriteAnimation spriteAnimation = Instantiate(Resources.Load<GameObject>("Prefabs/Animation/chungdan"), transform).GetComponent<SpriteAnimation>();
			Destroy(spriteAnimation.gameObject, spriteAnimation.GetTimeLength());
		}
	}

	public void ShowHongDan(bool _bComplete)
	{
		if (!bHongDan && _bComplete)
		{
			bHongDan = true;
			SoundManager.Instance.PlaySE(SoundManager.SE.hongdan);
			SpriteAnimation spriteAnimation = Instantiate(Resources.Load<GameObject>("Prefabs/Animation/hongdan"), transform).GetComponent<SpriteAnimation>();
			Destroy(spriteAnimation.gameObject, spriteAnimation.GetTimeLength());
		}
	}

	public void ShowGodori(bool _bComplete)
	{
		if (!bGodori && _bComplete)
		{
			bGodori = true;
			SoundManager.Instance.PlaySE(SoundManager.SE.godori);
			SpriteAnimation spriteAnimation = Instantiate(Resources.Load<GameObject>("Prefabs/Animation/godori"), transform).GetComponent<SpriteAnimation>();
			Destroy(spriteAnimation.gameObject, spriteAnimation.GetTimeLength());
		}
	}

	public void ShowGwang3(bool _bComplete)
	{
		if (!bGwang3 && _bComplete)
		{
			bGwang3 = true;
			SoundManager.Instance.PlaySE(SoundManager.SE.kwang_3);
			SpriteAnimation spriteAnimation = Instantiate(Resources.Load<GameObject>("Prefabs/Animation/gwang_3"), transform).GetComponent<SpriteAnimation>();
			Destroy(spriteAnimation.gameObject, spriteAnimation.GetTimeLength());
		}
	}

	public void ShowGwang4(bool _bComplete)
	{
		if (!bGwang4 && _bComplete)
		{
			// Marking three as shown too keeps a later ShowGwang3 call from replaying a lesser
			// announcement.
			bGwang3 = true;
			bGwang4 = true;
			SoundManager.Instance.PlaySE(SoundManager.SE.kwang_4);
			SpriteAnimation spriteAnimation = Instantiate(Resources.Load<GameObject>("Prefabs/Animation/gwang_4"), transform).GetComponent<SpriteAnimation>();
			Destroy(spriteAnimation.gameObject, spriteAnimation.GetTimeLength());
		}
	}

	public void ShowGwang5(bool _bComplete)
	{
		if (!bGwang5 && _bComplete)
		{
			// Both lower flags are set so neither lesser announcement plays afterwards.
			bGwang3 = true;
			bGwang4 = true;
			bGwang5 = true;
			SoundManager.Instance.PlaySE(SoundManager.SE.kwang_5);
			SpriteAnimation spriteAnimation = Instantiate(Resources.Load<GameObject>("Prefabs/Animation/gwang_5"), transform).GetComponent<SpriteAnimation>();
			Destroy(spriteAnimation.gameObject, spriteAnimation.GetTimeLength());
		}
	}

	public void ShowMungdda(bool _bComplete, bool _bMy)
	{
		if (!bMungdda && _bComplete)
		{
			bMungdda = true;
			// _bMy picks the bottom prefab, otherwise the top one; this effect has no sound.
			SpriteAnimation spriteAnimation = ((!_bMy) ? Instantiate(Resources.Load<GameObject>("Prefabs/Animation/mungdda_top"), transform).GetComponent<SpriteAnimation>() : Instantiate(Resources.Load<GameObject>("Prefabs/Animation/mungdda_bottom"), transform).GetComponent<SpriteAnimation>());
			Destroy(spriteAnimation.gameObject, spriteAnimation.GetTimeLength());
		}
	}
}
