/*
 * Swaps sprites by name from the Inspector. While the ChangeLinkNow box is ticked, every animation
 * frame in AllChars whose sprite name matches a sprite in ListNewSprites is replaced by that new
 * sprite.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ChangeAtlasesLinks : MonoBehaviour
{
    public List<Sprite> ListNewSprites;
    public List<AnimationSprites> AllChars;
    public bool ChangeLinkNow;
	void Update()
    {
        if (ChangeLinkNow)
        {
            // The flag is cleared before Change runs, so each tick of the box triggers exactly one
            // swap pass rather than one per Update.
            ChangeLinkNow = false;
            Change();
        }
	}

    void Change()
    {
        foreach (var item in AllChars)
        {
            foreach (var manAnim in item.ManAnimations)
            {
                for (int i = 0; i < manAnim.SpriteList.Count; ++i)
                {
                    var sprite = manAnim.SpriteList[i];
                    foreach (var newSprite in ListNewSprites)
                    {
                        if (sprite.name != newSprite.name) continue;
                        manAnim.SpriteList[i] = newSprite;
                        break;
                    }
                }
            }
        }
    }
}
