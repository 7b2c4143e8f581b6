[System.Serializable]
public class tsUnibill : UnityEngine.MonoBehaviour
{
    public tsUnibill()
    {
    }

    public virtual void Main()
    {
    }
}
