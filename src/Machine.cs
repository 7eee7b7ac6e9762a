using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keypad target that loads the scene paired by index with the entered code.
/// </summary>
public class Machine : MonoBehaviour
{
    [Header("Enter above the codes and corresponding scenes")]
    public int[] correctCodes;
    public string[] targetScenes;
    public GameObject incorrectCodeBox;

    //Push number and compare with a list of number coming from target scenes.

    // Start is called before the first frame update
    void Start()
    {
        incorrectCodeBox.SetActive(false);
    }

    public void ReceiveNumber(int number)
    {
        bool scenePassed = false;
        
        
        // The codes and scenes must have equal, non-zero length; otherwise the code is only logged
        // and no box is shown.
        if (correctCodes.Length != 0 && targetScenes.Length != 0 && correctCodes.Length == targetScenes.Length)
        {
            for (int i = 0; i < correctCodes.Length; i++)
            {
                if(number == correctCodes[i])
                {
                    //On appelle la scène qu'on attend, indice du nombre entré
                    SceneManager.LoadScene(targetScenes[i]);

                    scenePassed = true;
                }
            }

            if(scenePassed == false)
            {
                incorrectCodeBox.SetActive(true);
            }
        }
        else
        {
            Debug.LogError("You didn't enter the same number of correctCodes and targetScenes in script Machine on GameObject :" + gameObject.name);

            
        }
    }
}
