/*
 * On Start, keeps the attached object alive through later scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class DontDestroy : MonoBehaviour
{
    public virtual void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }
}
