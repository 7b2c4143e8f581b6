/// <summary>
/// An empty component; attaching it to an object adds no behaviour.
/// </summary>
[System.Serializable]
public class tsAppLovin : UnityEngine.MonoBehaviour
{
}
