using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Rune puzzle: four wheels, each selected in turn and rotated until all reach their correct
/// symbol.
/// </summary>
public class RunesManager : MonoBehaviour
{
    public TextMeshProUGUI chronoText;

    [Header("How many seconds do we have? Enter above")]
    public int startRunesGameTime;
    private float currentTime;

    [Header("Enter the circles of the symbol's wheel")]
    public GameObject[] circles = new GameObject[4];
    public int currentCircleIndex;

    [Space]
    public string[] circleNames = new string[4];
    public TextMeshProUGUI circleNameText;

    [Header("Insert above the symbols at the down of the screen")]
    public GameObject[] symbolCells = new GameObject[4];

    [Header("DialogBox Situationnelles")]
    public GameObject winBox;
    public GameObject looseBox;
    public GameObject wrongBox;
    public GameObject activationButton;
    private bool win;
    public Image fadeImage;
    bool doOnce;

    [Header("Sounds")]
    public SoundManager soundManager;
    public AudioClip looseSound;
    public AudioClip winSound;

    public GameObject runicHelpBox;

    void Start()
    {

        currentCircleIndex = 0;
        UpdateResultCells();

        currentTime = startRunesGameTime;

        wrongBox.SetActive(false);
        winBox.SetActive(false);
        looseBox.SetActive(false);
        win = false;

        fadeImage.gameObject.SetActive(true);
        fadeImage.DOFade(0, 1);

        doOnce = false;

        //Update GlobalChrono
        chronoText.text = ConvertToTime(StaticData.GameTime, chronoText);

        //openstart
        if(StaticData.runicHelpOpened == false)
        {
            StaticData.runicHelpOpened = true;
            runicHelpBox.SetActive(true);
        }
        else
        {
            runicHelpBox.SetActive(false);
        }
    }

    void Update()
    {
        //Le chrono général s'active si le jeu est en marche et seulement dans ce cas là
        if (StaticData.GamePaused == false && runicHelpBox.activeSelf == false)
        {
            StaticData.GameTime -= Time.deltaTime;
            chronoText.text = ConvertToTime(StaticData.GameTime, chronoText);
        }
    }

    //on dirige le joueur vers l'accueil. 
    public void ReturnToTitleScreen()
    {
        SceneManager.LoadScene("MainScene");
    }
    
    public void NextCircleIndex()
    {
       
        currentCircleIndex++;
        // Wraps after 3, so the circles and circleNames arrays must hold at least four entries.
        if (currentCircleIndex > 3)
        {
            currentCircleIndex = 0;
        }

        circleNameText.text = circleNames[currentCircleIndex];
    }

    //move Right => Use the currentCircleIndex to check which <circle> we're working on
    public void MoveRight()
    {
        circles[currentCircleIndex].GetComponent<RuneCircles>().MoveRight();

        UpdateResultCells();
    }

    //move Left => Use the currentCircleIndex to check which <circle> we're working on
    public void MoveLeft()
    {
        circles[currentCircleIndex].GetComponent<RuneCircles>().MoveLeft();

        UpdateResultCells();
    }

    //Update symbol on the screen with the list of sprites : trigger everytime you move a circle
    public void UpdateResultCells()
    {

        //On checke chaque argument de la liste. Pour avoir le sprite working, on utilise l'index de positon comfirmé avant dans le script RuneCircle
        for (int i = 0; i < symbolCells.Length; i++)
        {
            //Check l'image à l'index i, tout en lui donnant la donnée [i] => Le sprite correspondant à la position
            RuneCircles runeCircle = circles[i].GetComponent<RuneCircles>();
            // Wheel i feeds result cell i, so circles and symbolCells are paired by index.
            symbolCells[i].GetComponent<Image>().sprite = runeCircle.symbolsForRotation[runeCircle.position];
        }

    }

    //Convert Chrono.text
    public static string ConvertToTime(float timeToConvert)
    {
        int convertMinutes = (int)timeToConvert / 60;
        string minutes = convertMinutes.ToString();
        if (convertMinutes < 10)
        {
            minutes = "0" + convertMinutes.ToString();
        }

        int convertSecondes = (int)timeToConvert % 60;
        string second = convertSecondes.ToString();
        if (convertSecondes < 10)
        {
            second = "0" + convertSecondes.ToString();
        }

        return minutes + ":" + second;
    }

    //convert le temps de la borne avec changement de couleur rouge si négatif
    public static string ConvertToTime(float timeToConvert, TextMeshProUGUI chronoText)
    {
        int sign = 0;
        //Si la valeur est négative, couleur rouge et + dans le timer
        if (timeToConvert < 0)
        {
            sign = -1;
        }

        // Overtime shows as "+MM:SS" and turns the text red for good; for example -65 gives
        // "+01:05".
        timeToConvert = Mathf.Abs(timeToConvert);

        int convertMinutes = (int)timeToConvert / 60;   
        string minutes = convertMinutes.ToString();
        if (convertMinutes < 10)
        {
            minutes = "0" + convertMinutes.ToString();
        }

        int convertSecondes = (int)timeToConvert % 60;
        string second = convertSecondes.ToString();
        if (convertSecondes < 10)
        {
            second = "0" + convertSecondes.ToString();
        }

        string timeText;

        if(sign == 0)
        {
            timeText = minutes + ":" + second;
            
        }
        else
        {
            chronoText.color = new Color(.8f, .1f, .1f, 1);
            timeText = "+" + minutes + ":" + second;
        }

        return timeText;
    }

    public void RunesActivation()
    {

        int checkSuccess = 0;

        foreach (GameObject circle in circles)
        {
            
            RuneCircles runeCircle = circle.GetComponent<RuneCircles>();

            //if la position est identique à l'index de la position de la face dans la liste index du runeCircle...
            if(runeCircle.position == runeCircle.indexCorrectSymbol)
            {
                checkSuccess++;
            }
        }

        // Fixed at 4 wheels; more circles in the array still only need four right.
        if (checkSuccess == 4)
        {
            soundManager.MakeSound(winSound);
            BoxActivation(winBox);
            win = true;
            // On a win the timer text is left as it is.
            return;
        }
        else
        {
            soundManager.MakeSound(looseSound);

            BoxActivation(wrongBox);
            // A wrong attempt costs 25 seconds with no clamp, so the timer can go into overtime.
            StaticData.GameTime -= 25;
        }

        chronoText.text = ConvertToTime(StaticData.GameTime, chronoText);

    }

    /// <summary>
    /// Locks the activation button so no second attempt can start while the box is shown.
    /// </summary>
    public void BoxActivation(GameObject box)
    {
        //On met le raycast false dans l'activation button pour ne pas bouger pendant la scène
        activationButton.GetComponent<Image>().raycastTarget = false;

        activationButton.GetComponent<Button>().interactable = false;

        box.SetActive(true);
    }
    
}
