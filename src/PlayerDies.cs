/*
 * Plays a one-off falling animation: Start picks a sprite and motion constants from the _board
 * flag or from Player.PLAYER_CHARACTER, then Update spins the object, drifts it right and drops it
 * along a gravity arc. Once it falls below y -6, it removes its sprite and destroys itself. The
 * constructor values are defaults that Start may override.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class PlayerDies : MonoBehaviour
{
    private float _ySpeed;
    private float _xSpeedScale;
    private float _rotSpeed;
    private Sprite _sprite;
    public bool _board;
    
    public PlayerDies() {
        _ySpeed = 12.5f;
        _xSpeedScale = 2;
        _rotSpeed = -600;
    }
    
    public virtual void Start() {
        GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
        SpriteManager manager = spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager;
        // _board is tested first, so it takes priority over any character choice and also sets
        // faster launch, drift and spin values.
        if (_board) {
            _sprite = manager.AddSprite(gameObject, 1.5f, 318, 135, 106, 36, false);
            _ySpeed = 15;
            _xSpeedScale = 5;
            _rotSpeed = -800;
        } else  if (Player.PLAYER_CHARACTER == Player.CHARACTER_STANDARD) {
            _sprite = manager.AddSprite(gameObject, 1.5f, 311, 99, 99, 98, false);
        } else  if (Player.PLAYER_CHARACTER == Player.CHARACTER_BLUEBERRY) {
            _sprite = manager.AddSprite(gameObject, 1.4f, 339, 370, 83, 86, false);
        } else  if (Player.PLAYER_CHARACTER == Player.CHARACTER_WALKIETONKY) {
            _sprite = manager.AddSprite(gameObject, 1.5f, 1317, 1151, 90, 101, false);
            _rotSpeed = -80;
        } else  if (Player.PLAYER_CHARACTER == Player.CHARACTER_IJI) {
            _sprite = manager.AddSprite(gameObject, 1.9f, 1102, 1263, 166, 101, false);
            _rotSpeed = -20;
        }
    }
    
    public virtual void Update() {
        float rotAmount = (Time.deltaTime * _rotSpeed);
        transform.Rotate(new Vector3(0, 0, rotAmount));
        Vector3 position = transform.position;
        position.x = (transform.position.x + ((Player.PLAYER_DELTA_X + (Time.deltaTime * _xSpeedScale))));
        transform.position = position;
        // Gravity is 20 units per second squared, so from the default 12.5 the object rises for
        // 0.625 s, and from the board value 15 it rises for 0.75 s.
        _ySpeed -= (Time.deltaTime * 20);
        position = transform.position;
        position.y = (transform.position.y + (_ySpeed * Time.deltaTime));
        transform.position = position;
        if ((transform.position.y < -6)) {
            _sprite.manager.RemoveSprite(_sprite);
            UnityEngine.Object.Destroy(gameObject);
        }
    }
    
    public virtual void Main() {
    }
}
