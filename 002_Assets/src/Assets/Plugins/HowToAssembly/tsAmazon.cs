[System.Serializable]
public class tsAmazon : UnityEngine.MonoBehaviour
{
    public tsAmazon()
    {
    }

    public virtual void Main()
    {
    }
}
