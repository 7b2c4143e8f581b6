[System.Serializable]
public class tsAppLovin : UnityEngine.MonoBehaviour
{
    public tsAppLovin()
    {
    }

    public virtual void Main()
    {
    }
}
