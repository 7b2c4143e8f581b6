/// <summary>
/// An empty component with no members, so it does nothing at runtime.
/// </summary>
[System.Serializable]
public class tsUnibill : UnityEngine.MonoBehaviour
{
}
