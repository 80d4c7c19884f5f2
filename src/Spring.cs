/*
 * Moves a launched object: after a 0.1 s delay it drifts right at half of Player.PLAYER_DELTA_X
 * per frame and rises, then falls under gravity of 40. It destroys itself once it is more than 5
 * units left of Player.PLAYER_X.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Spring : MonoBehaviour
{
    private float _ySpeed;
    private float _startTimer;
    
    public Spring() {
        _ySpeed = 10;
        _startTimer = 0.1f;
    }
    
    public virtual void Update() {
        if ((_startTimer <= 0)) {
            Vector3 position = transform.position;
            position.x = (transform.position.x + (Player.PLAYER_DELTA_X * 0.5f));
            transform.position = position;
            // From the starting speed of 10, it climbs for 0.25 s before falling.
            _ySpeed -= (Time.deltaTime * 40);
            position = transform.position;
            position.y = (transform.position.y + (_ySpeed * Time.deltaTime));
            transform.position = position;
        } else {
            _startTimer -= Time.deltaTime;
        }
        if ((transform.position.x < (Player.PLAYER_X - 5))) {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
    
    public virtual void Main() {
    }
}
