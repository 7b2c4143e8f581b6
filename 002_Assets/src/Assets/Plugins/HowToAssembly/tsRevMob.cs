[System.Serializable]
public class tsRevMob : UnityEngine.MonoBehaviour
{
    public tsRevMob()
    {
    }

    public virtual void Main()
    {
    }
}
