/*
 * Shows a numeric counter: show resets and reveals it, and setCounter writes the value. turboOver
 * starts a blink that ends by hiding the object after _blinkTime seconds, which is 2 by default.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class TurboDistanceCounter : MonoBehaviour
{
    public TextMesh _textMesh;
    public float _blinkTime;
    private bool _over;
    private float _timer;
    
    public TurboDistanceCounter() {
        _blinkTime = 2;
    }
    
    public virtual void show() {
        gameObject.active = true;
        _textMesh.text = "0";
        _over = false;
        // Re-enables the renderer because a previous blink may have left it off.
        renderer.enabled = true;
    }
    
    public virtual void setCounter(int value) {
        _textMesh.text = ("" + value);
    }
    
    public virtual void remove() {
        gameObject.active = false;
    }
    
    public virtual void turboOver() {
        _over = true;
        _timer = 0;
    }
    
    public virtual void Update() {
        if (_over) {
            _timer += Time.deltaTime;
            // The counter is visible for the first 0.3 s of every 0.5 s cycle and hidden for the
            // rest.
            if (((_timer % 0.5f) < 0.3f)) {
                renderer.enabled = true;
            } else {
                renderer.enabled = false;
            }
            if ((_timer > _blinkTime)) {
                remove();
            }
        }
    }
    
    public virtual void Main() {
    }
}
