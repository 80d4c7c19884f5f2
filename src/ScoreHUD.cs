/*
 * Shows the current run distance and a running total: Start subscribes to "score" messages and
 * writes the total, and each _SetScore call updates the metre text.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class ScoreHUD : MonoBehaviour
{
    private int _currentAmount;
    public TextMesh _scoreText;
    public TextMesh _totalText;
    
    public ScoreHUD() {
    }
    
    public virtual void _SetScore(MessageSetScore message) {
        // Refreshes the total only when DISTANCE is within 1 of a multiple of 100.
        if (((Player.DISTANCE % 100) <= 1)) {
            setTotal();
        }
        _currentAmount = message._amount;
        _scoreText.text = (_currentAmount + "m");
    }
    
    public virtual void Start() {
        _currentAmount = 0;
        Messenger.instance.Listen("score", this);
        setTotal();
    }
    
    public virtual void setTotal() {
        if ((Player.DISTANCE > 999900)) {
            _totalText.text = "999.9km";
        } else {
            int km = (int)(Player.DISTANCE / 1000);
            // Truncates to one decimal place, so a DISTANCE of 12345 gives 12 km and 3, shown as
            // 12.3km.
            int meters = (int)((Player.DISTANCE % 1000) / 100);
            _totalText.text = km + "." + meters + "km";
        }
    }
    
    public virtual void Main() {
    }
}
