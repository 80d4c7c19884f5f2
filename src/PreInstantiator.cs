/*
 * Creates each prefab in _instanceThese once at the origin and destroys it straight away, then
 * destroys its own game object, all within a single Start call.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class PreInstantiator : MonoBehaviour
{
    public GameObject[] _instanceThese;
    
    public PreInstantiator() {
    }
    
    public virtual void Start() {
        foreach (GameObject obj in _instanceThese) {
            GameObject gameObjectInstance = UnityEngine.Object.Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
            UnityEngine.Object.Destroy(gameObjectInstance);
        }
        UnityEngine.Object.Destroy(gameObject);
    }
    
    public virtual void Main() {
    }
}
