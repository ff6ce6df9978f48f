/*
 * After each enable, polls a ParticleSystem twice a second. Once neither it nor its children are
 * alive, it deactivates or destroys the object, as OnlyDeactivate chooses.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }
    
    IEnumerator CheckIfAlive ()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();
            
        while(ps != null)
        {
            // Waiting first gives the system half a second to start before it is tested.
            yield return new WaitForSeconds(0.5f);
            if(!ps.IsAlive(true))
            {
                if(OnlyDeactivate)
                {
                    this.gameObject.SetActive(false);
                }
                else
                {
                    GameObject.Destroy(this.gameObject);
                }
                break;
            }
        }
    }
}
