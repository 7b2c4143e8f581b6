/// <summary>
/// An empty component with no fields or methods; attaching it adds no behaviour.
/// </summary>
[System.Serializable]
public class tsAmazon : UnityEngine.MonoBehaviour
{
}
