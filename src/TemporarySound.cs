/*
 * Plays the attached audio once on Start and destroys its game object on the first frame where
 * playback has stopped.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class TemporarySound : MonoBehaviour
{
    
    public TemporarySound() {
    }
    
    public virtual void Start() {
        audio.Play();
    }
    
    public virtual void Update() {
        if ((! audio.isPlaying)) {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
    
    public virtual void Main() {
    }
}
