/*
 * Makes the first T to wake the static instance and keeps it across scene loads; later copies
 * destroy their whole GameObject.
 */
using UnityEngine;

namespace Quantized.Game{
/// <summary>
/// The static instance is separate for each T. Subclasses that override Awake must call base.Awake
/// for this to run.
/// </summary>
public class SingleDontDestroy<T> : MonoBehaviour  where T : MonoBehaviour {
	
	public static T instance { get; private set;}
	
    public virtual void Awake()
    {
        T me = this as T;
        //First, check if there is an instance of this gameObject
        if(instance == null && me != null)
        {
            // instance is now the reference to this gameObject script component that we want to be a singleton
            instance = me;
            // Do not destroy this gameObject when loading a new scene
            DontDestroyOnLoad(gameObject);
        }
        //If theres an instance, but its not this one then destroy it
        else if(instance != me)
        {
            // Destroy removes the entire GameObject, with every other component on it.
            Destroy(gameObject);
        }
        //If this gameObject is the instance, then it will not be destroyed
    }
}}
