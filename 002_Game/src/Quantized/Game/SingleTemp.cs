/*
 * Works like SingleDontDestroy: the first T to wake becomes instance and later copies destroy
 * their GameObject. The object is not kept across scene loads.
 */
using UnityEngine;
namespace Quantized.Game{
public class SingleTemp<T> : MonoBehaviour where T : MonoBehaviour {


	public static T instance { get; private set;}
	
    public virtual void Awake()
    {
        T me = this as T;

        if(instance == null && me != null)
        {
            instance  = me;
        }
        //If theres an instance, but its not this one then destroy it
        else if(instance != me)
        {
            Destroy(gameObject);
        }
    }

}}
