/*
 * Empty MonoBehaviour marked ExecuteInEditMode; it declares no members or callbacks.
 */
using UnityEngine;

[ExecuteInEditMode]
public class xARMProxy : MonoBehaviour
{
}
