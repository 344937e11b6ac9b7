/*
 * A Button3D that shows its pressed state by swapping the sprite on one SpriteRenderer:
 * pressedSprite while pressed, defaultSprite after release.
 */
using UnityEngine;

public class Button3DSwapSprite : Button3D
{
    [Header("Sprites")]
    public Sprite defaultSprite;
    public Sprite pressedSprite;
    public SpriteRenderer spriteRenderer;

    public override void PressingAction(){
        spriteRenderer.sprite = pressedSprite;
    }
    
    public override void ReleasingAction(){
        spriteRenderer.sprite = defaultSprite;
    }
}
