/*
 * Runs an on-screen code keypad. Each digit press adds to a text display until the number of
 * digits equals the stored code's length. The display is then compared with the code, and the
 * linked object is told whether the code was right. SetCode and SetCodingObject have to be called
 * before any digits are entered. Closing the keypad clears the owner's Coding flag and hides the
 * keypad.
 */
using UnityEngine;

public class CodingKeys : MonoBehaviour {
    public Controls Con;
    public TextMesh MyScreen;
    private string MyCode;
    private int MyCodeLenght;
    private int CurrentCodeLenght;
    private GameObject MyCodingItem;

    void Start() {
    }

    /// <summary>
    /// MyCodeLenght stays 0 until this runs, so every digit press is ignored before then.
    /// </summary>
    void SetCode(string Code) {
        MyCode = Code;
        MyCodeLenght = MyCode.Length;
    }

    void SetCodingObject(GameObject MyObj) {
        MyCodingItem = MyObj;
    }

    void SetMeAsKeys() {
        Con.CodingKeys = gameObject;
    }

    void RightCode() {
        MyScreen.text = "Right";
        MyCodingItem.SendMessage("Uncoded");
        Invoke("OffMe", 0.5f);
    }

    /// <summary>
    /// Example with code "12": pressing 1 and then 2 makes the display "12" at count 2, which
    /// matches, so RightCode runs after 0.5 s. A mismatch sends WrongCode right away and clears the
    /// display after 0.8 s.
    /// </summary>
    void OnClickNumbers(string numname) {
        if (CurrentCodeLenght < MyCodeLenght) {
            MyScreen.text += numname;
            CurrentCodeLenght++;
            
            // The text comparison works only because the display starts empty after ResetMe, so it
            // holds exactly the digits typed.
            if (CurrentCodeLenght == MyCodeLenght) 
            {
                if (MyScreen.text == MyCode) 
                {
                    Invoke("RightCode", 0.5f);
                }
                else 
                {
                    MyCodingItem.SendMessage("WrongCode");
                    Invoke("ResetMe", 0.8f);
                }
            }
        }
    }

    void OnClickButtons(string butname) {
        switch (butname) {
            case "C":
                Invoke("ResetMe", 0.3f);
                break;
            // Unlike "C", this clears the display at once and then hides the keypad half a second
            // later.
            case "Off":                
                MyScreen.text = string.Empty;                
                CurrentCodeLenght = 0;
                Invoke("OffMe", 0.5f);
                break;
        }
    }

    void ResetMe() {
        MyScreen.text = string.Empty;
        CurrentCodeLenght = 0;
    }

    void OffMe() {
	    Con.Coding = false;
        gameObject.SetActive(false);
    }

    void Update() {
    }
}
