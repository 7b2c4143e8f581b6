/// <summary>
/// On Start, sends checkShowAdOnNextSceneLoad to the scene object named AdController.
/// </summary>
[System.Serializable]
public class showAdOnNextSceneLoad : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
        UnityEngine.GameObject.Find("AdController").SendMessage("checkShowAdOnNextSceneLoad");
    }
}
