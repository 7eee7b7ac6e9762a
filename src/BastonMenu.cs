/*
 * Maps a code typed on the keypad, delivered through ReceiveNumber, to a scene load. A match in
 * bastonNumbers loads the targetScenes entry with the same index. Otherwise, once the run type is
 * set, the Zangdar code for that run loads its scene. Any other code shows incorrectCodeBox. The
 * two lookup arrays must be non-empty and of equal length, or every code is rejected with an error
 * log.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BastonMenu : MonoBehaviour
{
    [Header("Enter above the bastonNumber and corresponding scenes")]
    public int[] bastonNumbers;
    public string[] targetScenes;
    public GameObject incorrectCodeBox;
    [Header("Numéros à entrer pour aller à Zangdar. 1er : Nain, 2nd : Ogre")]
    public int[] zangdarNumbers;
    public string[] zangdarSceneName;

    public Image fadeImage;

    // Start is called before the first frame update
    void Start()
    {
        incorrectCodeBox.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ReceiveNumber(int number)
    {
        bool scenePassed = false;


        if (bastonNumbers.Length != 0 && targetScenes.Length != 0 && bastonNumbers.Length == targetScenes.Length)
        {
            for(int i = 0; i < bastonNumbers.Length; i++)
            {
                if(number == bastonNumbers[i])
                {
                    scenePassed = true;

                    //On appelle la scène qu'on attend, indice du nombre entré
                    SceneManager.LoadScene(targetScenes[i]);
                }
            }

            if (scenePassed == false)
            {
                if(StaticData.runTypeIsSet == true)
                {

                    // Index 0 is used for a dwarf run and 1 otherwise, so zangdarNumbers and
                    // zangdarSceneName each need two entries.
                    if (zangdarNumbers[StaticData.isDwarfRun == true ? 0 : 1] == number)
                    {
                        SceneManager.LoadScene(zangdarSceneName[StaticData.isDwarfRun == true ? 0 : 1]);
                    }
                    else
                    {
                        incorrectCodeBox.SetActive(true);
                    }
                }
                else
                {
                    incorrectCodeBox.SetActive(true);
                }
            }
        }
        else
        {
            Debug.LogError("You didn't enter the same number of bastonNumbers and targetScenes in script BastonMenu on GameObject :" + gameObject.name + " , or your forgot to set them.");

            incorrectCodeBox.SetActive(true);
        }

    }
}
