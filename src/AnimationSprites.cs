/*
 * Plays a list of sprite animations in sequence on one SpriteRenderer, each entry with its own
 * frame rate, repeat count, facing and optional horizontal move. PlayAnim resets to the first
 * entry and lets Update run. Update moves the sprite toward the target x when needed, steps frames
 * on a timer and advances entries until the list runs out. StopAnim then hides the sprite and
 * tells UIFC the animation ended. With isSimkae set, the sequence replays from entry 1 after each
 * of its first three completed moves, and entry 6 gets a different target and facing per cycle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class AnimationSprites : MonoBehaviour {
	/// <summary>
	/// One entry of the sequence; a FromV3 of Vector3.zero means the entry keeps the sprite where
	/// it is instead of jumping to a start point.
	/// </summary>
	[Serializable]
	public class ManualAnimation
	{
		public List<Sprite> SpriteList;
		public float FrameRate = 14;
		public int RepeatCount = 1;
		public bool NeedMove;
		public Vector3 FromV3;
		public Vector3 ToV3;
		public float Speed;
		public bool isInvertedSprite;
	}

	public List<ManualAnimation> ManAnimations;

	public SpriteRenderer UnitySprite;
	public bool sortNow;
	public bool isWork;
	float _timer = 0;
	int _spriteNum = 0;
	int _curAnimation = 0;
	int _repCount = 0;
	bool _isMoving = false;
	public bool isSimkae = false;
	int _simekaCycles = 0;


	/// <summary>
	/// Last frame's distance to the target x; Infinity means no move frame has run yet for the
	/// current entry.
	/// </summary>
	float _prefDist = Mathf.Infinity;

	public UIPanelFixiCharacters UIFC;

	void Awake()
	{
		// With ExecuteInEditMode, Awake also runs in the editor, but state is reset only in play
		// mode.
		if (Application.isPlaying) 
		{
			if (UnitySprite != null)
			{
				NGUITools.SetActive(UnitySprite.gameObject, false);
			}
			_curAnimation = 0;
			_spriteNum = 0;
			_repCount = 0;
			isWork = false;
		}
	}

	public void PlayAnim()
	{
		Debug.Log ("PlayAnim");
		if (UnitySprite != null)
		{
			NGUITools.SetActive(UnitySprite.gameObject, true);
		}
		_curAnimation = 0;
		_spriteNum = 0;
		_repCount = 0;
		isWork = true;
		// Scale is 150 on every axis, with x negated to mirror the sprite for inverted entries.
		UnitySprite.transform.localScale = ManAnimations [_curAnimation].isInvertedSprite ? new Vector3 (-150, 150, 150) : new Vector3 (150, 150, 150);
		if (ManAnimations [_curAnimation].FromV3 != Vector3.zero) {
			UnitySprite.transform.localPosition = ManAnimations [_curAnimation].FromV3;
		}
	}

	public void StopAnim()
	{
		if (UnitySprite != null)
		{
			NGUITools.SetActive(UnitySprite.gameObject, false);
		}
		_curAnimation = 0;
		_spriteNum = 0;
		_repCount = 0;
		_simekaCycles = 0;
		isWork = false;
		UIFC.AnimationEnding ();

	}

	void Update () 
	{
		if (isWork == false) 
		{
			return;
		}
		if (ManAnimations[_curAnimation].NeedMove) 
		{
			float dist = Mathf.Abs(ManAnimations[_curAnimation].ToV3.x - UnitySprite.transform.localPosition.x);
			// Arrival is detected when the distance grows again after the sprite passes the
			// target. Example: ToV3.x 0 and steps of 10 from 20 give positions 20, 10, 0, then
			// -10, whose distance 10 exceeds the stored 0, so x snaps to 0 and the next entry
			// begins.
			if (_prefDist < dist) 
			{
				Debug.Log("UnitySprite.transform.localPosition.x " + UnitySprite.transform.localPosition.x + " ManAnimations[_curAnimation].ToV3.x "+ManAnimations[_curAnimation].ToV3.x   );
				UnitySprite.transform.localPosition = new Vector3 (ManAnimations [_curAnimation].ToV3.x, UnitySprite.transform.localPosition.y, UnitySprite.transform.localPosition.z);
				_isMoving = false;
				_prefDist = Mathf.Infinity;
				_curAnimation++;
				_repCount = 0;
				_spriteNum = 0;
				// With isSimkae, the first three arrivals jump back to entry 1 instead of moving
				// on.
				if (isSimkae && _simekaCycles < 3) 
				{
					_simekaCycles++;
					_curAnimation = 1;
				}
				// The next entry starts from its own position and facing, as after its frames run out.
				if (_curAnimation < ManAnimations.Count)
				{
					if (ManAnimations [_curAnimation].FromV3 != Vector3.zero) {
						UnitySprite.transform.localPosition = ManAnimations [_curAnimation].FromV3;
					}
					UnitySprite.transform.localScale = ManAnimations [_curAnimation].isInvertedSprite ? new Vector3 (-150, 150, 150) : new Vector3 (150, 150, 150);
				}

			}
			else
			{
				_prefDist = dist; 
				_isMoving = true;
				// The step's sign depends on whether FromV3.x lies right of ToV3.x, so subtracting
				// it moves the sprite toward the target at Speed units per second of scaled time.
				float step = ManAnimations[_curAnimation].FromV3.x - ManAnimations[_curAnimation].ToV3.x > 0 ? ManAnimations[_curAnimation].Speed * Time.deltaTime : ManAnimations[_curAnimation].Speed * Time.deltaTime * -1;
				UnitySprite.transform.localPosition -= new Vector3(step, 0,0);
			}
		}
		_timer += Time.deltaTime;
		if (_curAnimation >= ManAnimations.Count) 
		{
			StopAnim();
			Debug.Log ("IS END ANIMATION");
			return;
		}
		// The frame interval is 1/FrameRate seconds, about 0.071 at the default 14; the timer
		// resets to 0, so leftover time is dropped.
		if(_timer > (1/ManAnimations[_curAnimation].FrameRate))
		{
			_timer = 0;
			_spriteNum++;
			if (_spriteNum >= ManAnimations[_curAnimation].SpriteList.Count) 
			{
				_repCount ++ ;
				_spriteNum = 0;
				if (_repCount >= ManAnimations[_curAnimation].RepeatCount) 
				{
					// A moving entry keeps looping its frames past RepeatCount, because every move
					// frame sets _isMoving; only the arrival branch above ends it.
					if((ManAnimations[_curAnimation].NeedMove == false) || ((_isMoving == false) && ManAnimations[_curAnimation].NeedMove == true))
					{
						_curAnimation ++;
						_repCount = 0;
						_spriteNum = 0;
						#region modification
						// These writes change the shared entry objects in the list, so they
						// persist into later plays; a cycle count outside 1 to 3 leaves entry 6 as
						// configured.
						if (isSimkae && _curAnimation == 6) {
							switch (_simekaCycles) {
							case 1:
								ManAnimations [_curAnimation].ToV3 = new Vector3 (100, 0, 0);
								break;
							case 2:
								ManAnimations [_curAnimation].ToV3 = new Vector3 (-100, 0, 0);
								ManAnimations [_curAnimation].isInvertedSprite = true;
								break;
							case 3:
								ManAnimations [_curAnimation].ToV3 = new Vector3 (1000, 0, 0);
								ManAnimations [_curAnimation].isInvertedSprite = false;
								break;
							}
						}
						#endregion
						if (_curAnimation >= ManAnimations.Count) 
						{
							StopAnim();
							Debug.Log ("IS END ANIMATION");
							return;
						}
						if (ManAnimations [_curAnimation].FromV3 != Vector3.zero) {
							UnitySprite.transform.localPosition = ManAnimations [_curAnimation].FromV3;
						}
						UnitySprite.transform.localScale = ManAnimations [_curAnimation].isInvertedSprite ? new Vector3 (-150, 150, 150) : new Vector3 (150, 150, 150);
					}
					
				}
			}
			if (UnitySprite != null)
			{
				UnitySprite.sprite = ManAnimations[_curAnimation].SpriteList[_spriteNum];
			}
		}
	}

	/// <summary>
	/// Culture-sensitive name comparison shaped as a Comparison&lt;Sprite&gt;, for ordering sprites
	/// by name.
	/// </summary>
	public static int SortByName(Sprite a, Sprite b)
	{
		return string.Compare(a.name, b.name);
	}
}
