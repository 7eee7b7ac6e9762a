/*
 * Runs the hub screen that owns the shared countdown. On the first load of a session it seeds the
 * static game state. On every load it fades in, shows only the first menu and matches the pause
 * and mute icons to that state. Each frame, while unpaused, it drains StaticData.GameTime and
 * redraws every timer label through UpdateTimeReferences. Button handlers toggle pause and sound,
 * subtract time, count penalties and open help boxes, all by writing to StaticData so other scenes
 * see the same values.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class BaseMenuManager : MonoBehaviour
{
    public int bastonNumber;
    public TextMeshProUGUI[] timeReferences;
    /// <summary>
    /// Starting countdown in seconds; it is copied into StaticData.GameTime only on first
    /// initialisation, so later loads keep the running value.
    /// </summary>
    public float gameTime;
    public Image pausePlayRenderer;
    /// <summary>
    /// Index 0 is shown while paused and index 1 while running.
    /// </summary>
    public Sprite[] pauseAndPlaySprites = new Sprite[2];
    [Header("Array of all Menus. Enter MainMenu first")]
    public GameObject[] menus;
    public Image fadeImage;
    [Header("Sound")]
    public GameObject noSoundBar;
    public SoundManager soundManager;

    public GameObject startBox;

    public GameObject indicationHelpBox;
    public GameObject machineHelpBox;
    public GameObject bastonHelpBox;

    // Start is called before the first frame update
    void Start()
    {
        // StaticData outlives scene loads, so this reset runs once per session and returning to
        // this scene keeps time, penalties and run type.
        if (StaticData.Initialised == false)
        {

            StaticData.Initialised = true;
            StaticData.Bastons = new bool[3];

            for (int i = 0; i < StaticData.Bastons.Length; i++)
            {
                StaticData.Bastons[i] = false;

            }

            StaticData.GameTime = gameTime;
            // The session starts paused, so the clock only runs after the player presses play.
            StaticData.GamePaused = true;
            StaticData.nbPenalty = 0;
            StaticData.NoSound = false;
            StaticData.DoorPartFinished = false;
            StaticData.isDwarfRun = false;
            StaticData.runTypeIsSet = false;
            StaticData.nbPenalty = 0;
            StaticData.RuneGameFinished = false;

            startBox.SetActive(true);
        }
        else
        {
            startBox.SetActive(false);
        }

        // The overlay starts opaque and fades to transparent in half a second; raycastTarget is
        // cleared only on completion, so clicks are blocked during the fade.
        fadeImage.gameObject.SetActive(true);
        fadeImage.DOFade(0, 0.5f).OnComplete(() =>
        {
            fadeImage.raycastTarget = false;

        });

        
        if(menus != null)
        {         
            // Starts at 1 so menus[0], the main menu, keeps the state the scene gave it while
            // every other menu is hidden.
            for (int i = 1; i < menus.Length; i++)
            {
                menus[i].SetActive(false);
            }
        }
        else
        {
            Debug.LogError("Don't forget to set BaseMenuManager.menus");
        }


        if (StaticData.GamePaused)
        {
            pausePlayRenderer.sprite = pauseAndPlaySprites[0];
        }
        else
        {
            pausePlayRenderer.sprite = pauseAndPlaySprites[1];
        }

        //Check  si sound ou pas
        if (StaticData.NoSound)
        {
            noSoundBar.SetActive(true);
        }
        else
        {
            noSoundBar.SetActive(false);
        }
    }

    private void Update()
    {
        if (StaticData.GamePaused == false)
        {
            StaticData.GameTime -= Time.deltaTime;
        }
        // Labels are redrawn even while paused; only the decrement above is gated.
        UpdateTimeReferences(StaticData.GameTime);
    }

    /// <summary>
    /// Builds mm:ss from the absolute value with whole seconds. Example: -75.4 gives 1 minute 15
    /// seconds and shows "+01:15"; 605 shows "10:05". Minutes are not capped, so 6000 shows
    /// "100:00".
    /// </summary>
    public void UpdateTimeReferences(float newTime)
    {
        //Si la valeur est négative, couleur rouge et + dans le timer
        int sign = 0;
        if (newTime < 0)
        {
            //Activer la couleur rouge
            sign = -1;
        }

        newTime = Mathf.Abs(newTime);

        // The cast applies to newTime before the division, so fractional seconds are dropped.
        int convertMinutes = (int)newTime / 60;
        string minutes = convertMinutes.ToString();
        if (convertMinutes < 10)
        {
            minutes = "0" + convertMinutes.ToString();
        }

        int convertSecondes = (int)newTime % 60;
        string second = convertSecondes.ToString();
        if (convertSecondes < 10)
        {
            second = "0" + convertSecondes.ToString();
        }

        foreach (TextMeshProUGUI timeReference in timeReferences)
        {
            if (sign == 0)
            {
                timeReference.text = minutes + ":" + second;
            }
            else
            {
                timeReference.color = new Color(.8f, .1f, .1f, 1);
                timeReference.text = "+" + minutes + ":" + second;
            }
        }
        
    }


    /// <summary>
    /// Only the flag and icon change here; SoundManager.Update watches GamePaused and swaps the
    /// ambient clip on its own.
    /// </summary>
    public void SwitchPausePlay()
    {
        if (StaticData.GamePaused == false)
        {
            StaticData.GamePaused = true;
            pausePlayRenderer.sprite = pauseAndPlaySprites[0];
        }
        else
        {
            StaticData.GamePaused = false;
            pausePlayRenderer.sprite = pauseAndPlaySprites[1];
        }

    }

    /// <summary>
    /// Clamps at zero so a penalty alone never pushes the timer into overtime; for example 20
    /// seconds minus 30 leaves 0. In overtime the amount adds to it.
    /// </summary>
    public void DecreaseTime(int amount)
    {
        // In overtime the subtraction deepens the negative value: -5 minus 30 gives -35, shown as
        // "+00:35".
        if (StaticData.GameTime >= amount || StaticData.GameTime < 0)
        {
            StaticData.GameTime -= amount;
        }
        else
        {
            StaticData.GameTime = 0;
        }
        UpdateTimeReferences(StaticData.GameTime);
    }

    public void Penalty()
    {
        // Only counts the penalty; the timer is not changed here.
        StaticData.nbPenalty++;
    }

    public void ApplicationQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// The flag lives in StaticData so Start here and SoundManager.Awake in later scenes restore
    /// the same mute state.
    /// </summary>
    public void MuteSound()
    {
        if (StaticData.NoSound)
        {
            StaticData.NoSound = false;
            noSoundBar.SetActive(false);
            soundManager.SoundReactivation();
        }
        else
        {
            StaticData.NoSound = true;
            noSoundBar.SetActive(true);
            soundManager.MuteSound();
        }

    }

    public void OpenIndicationHelpBox()
    {
        // The flag is set after the check, so each help box opens on the first call of the session
        // only; later calls do nothing even if the box was closed.
        if (StaticData.indicationHelpOpened == false)
        {
            indicationHelpBox.SetActive(true);
        }
        StaticData.indicationHelpOpened = true;
    }

    public void OpenBastonHelpBox()
    {
        if (StaticData.bastonKeyboardOpened == false)
        {
            bastonHelpBox.SetActive(true);
        }
        StaticData.bastonKeyboardOpened = true;
    }

    public void OpenMachineHelpBox()
    {
        if(StaticData.machineKeyboardOpened == false)
        {
            machineHelpBox.SetActive(true);
        }
        StaticData.machineKeyboardOpened = true;
    }

}
