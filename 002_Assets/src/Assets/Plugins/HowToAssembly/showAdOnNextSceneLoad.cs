[System.Serializable]
public class showAdOnNextSceneLoad : UnityEngine.MonoBehaviour
{
    public showAdOnNextSceneLoad()
    {
    }

    public virtual void Start()
    {
        UnityEngine.GameObject.Find("AdController").SendMessage("checkShowAdOnNextSceneLoad");
    }

    public virtual void Main()
    {
    }
}
