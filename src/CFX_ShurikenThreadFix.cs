/*
 * Holds back every particle system in the hierarchy for one frame: emission is switched off on
 * Awake, then the coroutine re-enables it and restarts each system with its children.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;
    
    void Awake()
    {        
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = false;                     
        }
        
        StartCoroutine("WaitFrame");
    }
    
    System.Collections.IEnumerator WaitFrame()
    {
        yield return null;
        
        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = true;           
            ps.Play(true);
        }
    }
}
