/// <summary>
/// An empty component with no members; it adds no behaviour when attached.
/// </summary>
[System.Serializable]
public class tsRevMob : UnityEngine.MonoBehaviour
{
}
