/*
 * Plays this object's particle system on every enable, looking the component up only once.
 */
using UnityEngine;

public class AutoPlayParticleOnEnable : MonoBehaviour {
    ParticleSystem ps;
    void Start () {
        
    }
    
    void OnEnable () {
        if (ps == null)
        {
            ps = GetComponent<ParticleSystem>();
        }
        if (ps != null)
        {
            ps.Play();
        }
    }
}
