/*
 * Jitters the object: Start saves its position, and each frame places it at that point plus a
 * random 0 to 0.1 in x and y.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Splash : MonoBehaviour
{
    private Vector3 _origPos;
    
    public Splash() {
    }
    
    public virtual void Start() {
        _origPos = transform.position;
    }
    
    public virtual void Update() {
        transform.localPosition = (_origPos + new Vector3(UnityEngine.Random.value * 0.1f, UnityEngine.Random.value * 0.1f, 0));
    }
    
    public virtual void Main() {
    }
}
