/*
 * Holds two public float values, _score and _turbo, and has no behaviour of its own.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class ScoreObject : MonoBehaviour
{
    
    public float _score;
    
    public float _turbo;
    
    public ScoreObject() {
    }
    
    public virtual void Main() {
    }
}
