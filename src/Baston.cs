/*
 * Runs a timed matching puzzle split into phases. Each phase shows bastonPerPhases ChoiceElement
 * cards loaded from consecutive bastonPhases entries and gives them timePerPhases seconds. Fight
 * compares every shown card's mainCell sprite with its BastonChoice answer: all correct wins,
 * otherwise the phase clock loses up to 10 seconds. When the phase clock reaches zero, Loose fires
 * once, cutting 120 seconds from the phase and lostTime from StaticData.GameTime, which also
 * drains at double speed while the phase is overdue. Clocks and ambient sound stop while the help
 * box or win box is open.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Baston : MonoBehaviour
{
    public TextMeshProUGUI chronoText;

    /// <summary>
    /// Four slots are fixed; only the first bastonPerPhases are shown and checked.
    /// </summary>
    public ChoiceElement[] bastonChoiceElements = new ChoiceElement[4];
    [Header("Bastons parameters")]
    public int bastonPerPhases;
    public TextMeshProUGUI phaseChronoText;
    public TextMeshProUGUI globalChronoText;
    /// <summary>
    /// Seconds left in the phase; this can go negative once the phase runs out.
    /// </summary>
    private float currentTimePhase;
    public GameObject WinBox;
    public GameObject looseBox;

    [Header("Time for each phases. Enter numbers in seconds.")]
    public int[] timePerPhases;
    [Header("Baston phases : 4 = 1 phase, 8 = 2 phases, etc.")]
    public BastonChoice[] bastonPhases;
    private int currentPhase;
    private bool gameEnd;
    public GameObject fightButton;
    public Image fadeImage;
    [Header("Temps à retirer quand la fin de la phase est atteinte")]
    public float lostTime;
    /// <summary>
    /// Makes Loose fire once per scene load, even though currentTimePhase stays at or below zero
    /// afterwards.
    /// </summary>
    bool doOnce;
    /// <summary>
    /// Stops the closing tween from being restarted every frame.
    /// </summary>
    bool looseBoxClosing;

    /// <summary>
    /// Seconds the lose box stays before closing; it counts down only while that box is active.
    /// </summary>
    public float visibilityPenaltyText;

    [Header("Est-ce que cette baston va définir le type de notre Run")]
    public bool setRunType;
    [Header("Si c'est vrai, la run sera celle du nain?")]
    public bool isDwarfRunValue;

    [Header("Sounds")]
    public SoundManager soundManager;
    public AudioClip looseSound;
    public AudioClip BASTON;

    public GameObject bastonHelpBox;


    // Start is called before the first frame update
    void Start()
    {
        // Starts at -1 so the increment in NextPhase lands on phase 0.
        currentPhase = -1;
        NextPhase();
        gameEnd = false;
        WinBox.SetActive(false);
        looseBox.SetActive(false);

        // The first baston scene with setRunType decides the run type for the session; later ones
        // leave it unchanged.
        if(setRunType == true)
        {
            if(StaticData.runTypeIsSet == false)
            {
                StaticData.isDwarfRun = isDwarfRunValue;
                StaticData.runTypeIsSet = true;
            }
        }

        fadeImage.gameObject.SetActive(true);
        fadeImage.DOFade(0, 1);

        if(StaticData.bastonIndicationOpened == false)
        {
            bastonHelpBox.SetActive(true);
            StaticData.bastonIndicationOpened = true;
        }
        else
        {
            bastonHelpBox.SetActive(false);
        }
        
    }

    void Update()
    {
        //Time decrease in chrono depending on the game state

        if (bastonHelpBox.activeSelf == false && WinBox.activeSelf == false)
        {
            // The phase clock ignores StaticData.GamePaused; only the global clock below checks
            // it.
            currentTimePhase -= Time.deltaTime;
            if(StaticData.NoSound == false)
            {
                // Mute is touched only when sound is enabled, so the player's global mute is not
                // overridden.
                soundManager.soundAmbiances.mute = false;
            }
        }
        else
        {
            if(StaticData.NoSound == false)
            {
                soundManager.soundAmbiances.mute = true;
            }
        }

        phaseChronoText.text = ConvertToTime(currentTimePhase);

        if(gameEnd == false && doOnce == false && currentTimePhase <= 0)
        {
          
            Loose();
            doOnce = true;
        }

        //Chrono général représentant le temps total sur la borne si le jeu est en marche
        if (StaticData.GamePaused == false && bastonHelpBox.activeSelf == false && WinBox.activeSelf == false)
        {
            //Si le temps de la phase est inférieur à 0, alors le temps du timer général est accéléré 
            if (currentTimePhase < 0)
            {
                // While overdue, the global clock loses two seconds per real second: at 60 fps
                // about 0.033 s per frame instead of 0.017 s.
                StaticData.GameTime -= Time.deltaTime * 2;
            }
            else
            {
                StaticData.GameTime -= Time.deltaTime;
            }

            //puis dans tous les cas on converti le chrono en timer
            globalChronoText.text = RunesManager.ConvertToTime(StaticData.GameTime, globalChronoText);
        }


        //Décomptage de la pénalité de temps affichée à l'écran quand il échoue (pour visibilité): 
        if (looseBox.activeSelf == true)
        {
            if (visibilityPenaltyText > 0)
            {
                visibilityPenaltyText -= Time.deltaTime;
            }
        }
        if(visibilityPenaltyText <= 0 && looseBoxClosing == false)
        {
            if (looseBox.activeSelf == true)
            {
                // The box is already at full scale, so this tween mainly delays; its OnComplete
                // hides the box one second later.
                looseBox.transform.DOScale(Vector3.one, 1).SetEase(Ease.OutSine).OnComplete(() =>
                {
                    looseBox.SetActive(false);
                });

                looseBoxClosing = true;
            }
            
        }
    }

    public void NextPhase()
    {
        currentPhase++;
        // timePerPhases needs an entry for every phase reached.
        currentTimePhase = timePerPhases[currentPhase];

        //Check le nombre d'éléments pour afficher les games bastons correspondantes;
        for (int i = 0; i < bastonChoiceElements.Length; i++)
        {
            if (i < bastonPerPhases)
            {
                bastonChoiceElements[i].gameObject.SetActive(true);
                bastonChoiceElements[i].SetChoiceElement(bastonPhases[currentPhase * bastonPerPhases + i]);
            }
            else
            {
                bastonChoiceElements[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unlike the shared RunesManager version, this prefixes "-" and leaves the colour alone.
    /// Example: -130.7 shows "-02:10".
    /// </summary>
    public string ConvertToTime(float timeToConvert)
    {
        //Si la valeur est négative, - dans le timer
        int sign = 0;
        if (timeToConvert < 0)
        {
            sign = -1;
            timeToConvert = Mathf.Abs(timeToConvert);
        }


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
            timeText = "-" + minutes + ":" + second;
        }

        return timeText;
    }

    public void ReturnToTitleScreen()
    {
        SceneManager.LoadScene("MainScene");
    }

    public void Fight()
    {
        if(gameEnd == false)
        {
            int counter = 0;

            for(int i = 0; i < bastonPerPhases; i++)
            {
                BastonChoice bastonChoice = bastonChoiceElements[i].myBastonChoice;
                // indexCorrectSprite is 1-based: a value of 3 compares against symbolSprites[2].
                // The check compares sprite references.
                if(bastonChoiceElements[i].mainCell.sprite == bastonChoice.symbolSprites[bastonChoice.indexCorrectSprite - 1])
                {
                    counter++;
                }
            }

            Debug.Log(counter);
           
            if (counter == bastonPerPhases)
            {
                // gameEnd blocks further Fight calls and the timeout call to Loose in Update.
                gameEnd = true;
                WinBox.SetActive(true);

                fightButton.GetComponent<Button>().interactable = false;

                soundManager.MakeSoundWithButton(BASTON);
            }
            //sinon si la phase est inférieure à 10 secondes, met la phase à 0, sinon met la phase à - 10s
            else
            {
                // Example: 25 drops to 15, and 7 drops to 0, so Update triggers Loose on the next
                // frame; a value already at or below 0 is left unchanged.
                if(currentTimePhase >= 10)
                {
                    currentTimePhase -= 10;
                }
                else if(currentTimePhase > 0)
                {
                    currentTimePhase = 0;
                    phaseChronoText.text = ConvertToTime(currentTimePhase);
                }

                soundManager.MakeSound(looseSound);
            }

        }
    }

    public void Loose()
    {
        // Skipped once the win box is showing, so a win cannot be followed by a loss penalty.
        if(WinBox.activeSelf == false)
        {
            looseBox.transform.localScale = Vector3.zero;
            looseBox.SetActive(true);

            looseBox.transform.DOScale(Vector3.one, .5f).SetEase(Ease.Flash);

            // This drives the phase clock well below zero, which keeps the global clock in
            // double-speed drain.
            currentTimePhase -= 120;
            //-2min en phase
            phaseChronoText.text = ConvertToTime(currentTimePhase);
            soundManager.MakeSound(looseSound);

            StaticData.GameTime -= lostTime;
            
        }
                
    }
}
