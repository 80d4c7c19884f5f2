/*
 * Reusable smoke puff: Start creates its sprite with a random tilt and then hides itself, and show
 * places and reactivates it. Update fades it in and hides it again once it is more than 5 units
 * left of Player.PLAYER_X.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Smoke : MonoBehaviour
{
    private Sprite _sprite;
    private float _fader;
    
    public Smoke() {
    }
    
    public virtual void Start() {
        GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
        SpriteManager manager = spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager;
        _sprite = manager.AddSprite(gameObject, UnityEngine.Random.Range(1, 2), 578, 252, 100, 108, false);
        transform.Rotate(new Vector3(0, 0, UnityEngine.Random.Range(-45, 45)));
        destroy();
    }
    
    public virtual void show(Vector3 pos) {
        gameObject.active = true;
        _sprite.hidden = false;
        // The vertical offset lies between -0.25 and 0.75 above the given position.
        float offsetY = ((UnityEngine.Random.Range(-0.5f, 0.5f) + 0.25f));
        transform.position = (pos + new Vector3(-0.5f, offsetY, 0));
        _fader = 0;
        // Calling Update here applies the reset alpha in the same frame; alpha then grows by 5 per
        // second and is full after about 0.2 s.
        Update();
    }
    
    public virtual void Update() {
        if ((_fader < 1)) {
            _fader += (Time.deltaTime * 5);
            _sprite.SetColor(new Vector4(1, 1, 1, _fader));
        }
        if ((transform.position.x < (Player.PLAYER_X - 5))) {
            destroy();
        }
    }
    
    public virtual void destroy() {
        _sprite.hidden = true;
        gameObject.active = false;
    }
    
    public virtual void Main() {
    }
}
