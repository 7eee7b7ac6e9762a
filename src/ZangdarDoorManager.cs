using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Code entry scene. The three gauge values form a number, and each wrong answer costs 25 seconds
/// of the shared clock.
/// </summary>
public class ZangdarDoorManager : MonoBehaviour
{
    [Header("Assigner les 3 jauges ci-dessous")]
    public DoorGauge[] gauges = new DoorGauge[3];                   // gère les 3 jauges pour activer le mécanisme du code zangdar
    public TextMeshProUGUI chronoText;
    public Image fadeImage;                                         // transition fade au début de la scène
    /// <summary>
    /// The comparison is between integers, so leading zeros vanish. Gauges 0, 6, 6 give "066",
    /// which parses to 66. A gauge value above 9 adds several digits: 1, 12, 3 gives 1123.
    /// </summary>
    [Header("Entrer la combinaison de chiffres correcte, ex : 666")]
    public int correctNumberDwarf;                                  // permet d'enter le code correct dans un run de 1 nain + 3 orcs
    public int correctNumberOgre;                                   // permet d'enter le code correct dans un run de 1 zangdar + 3 gobelins
    public GameObject winBox;                                       // affiche la victoire
    public GameObject wrongCodeBox;                                 // affiche le message d'erreur
    public Button activationButton;                                 // bouton d'activation
    [Header("Sounds")]
    public SoundManager soundManager;                               // script sound manager, permet d'appeler la méthode sonore
    public AudioClip looseSound;                                    // défini le son de la défaite
    public AudioClip winSound;                                      // défini le son de la victoire
    public GameObject gaugeDoorHelpBox;                             // affiche la boite d'aide indication jauge


    // Start is called before the first frame update
    void Start()
    {

        chronoText.text = RunesManager.ConvertToTime(StaticData.GameTime, chronoText);  // implémente l'affichage du chrono général
        fadeImage.gameObject.SetActive(true);
        fadeImage.DOFade(0, 1);                                                                         // transition fade au début de la scène


        winBox.SetActive(false);                                                                       // base répond faux
        wrongCodeBox.SetActive(false);                                                                 // base répond faux

        // Shown only the first time this scene opens in a run.
        if (!StaticData.gaugeHelpOpened)                                                               // assure que la boite d'aide n'apparaitra qu'une fois
        {
            StaticData.gaugeHelpOpened = true;
            gaugeDoorHelpBox.SetActive(true);
        }
        else
        {
            gaugeDoorHelpBox.SetActive(false);
        }


    }


    // Update is called once per frame
    void Update()
    {
        // The clock also stops while the help box is open, so reading the help costs no time.
        if (!StaticData.GamePaused && !gaugeDoorHelpBox.activeSelf)                                    // le temps de jeu décroi si on est pas en pause
        {
            StaticData.GameTime -= Time.deltaTime;
            chronoText.text = RunesManager.ConvertToTime(StaticData.GameTime, chronoText);             // affiche le temps restant a l'écran
        }
    }

    public void ReturnToTitleScreen()                                                                  // permet le retour a la première scène, méthode du bouton accueil
    {
        // The scene name is fixed here, while StartDoorManager reads its own from the inspector.
        SceneManager.LoadScene("MainScene");
    }

    public void Activate()                                                                             // méthode bouton d'activation final du run 4
    {
        // With an empty gauges array the string stays empty and int.Parse throws FormatException.
        // More digits than int can hold throw OverflowException.
        string numberString = "";                                                                      // initialise un string pour transfomer le nb en string et le parse en int par la suite

        foreach (DoorGauge gauge in gauges)                                                            // pour chaque jauge dans la liste de gauge, prend la valeur du fill répartit
        {
            numberString += gauge.fillNumber.ToString();
        }

        Debug.Log(int.Parse(numberString));                                                            // debug pour vois le int en sortie 

        if (StaticData.isDwarfRun)                                                                     // si le run est celui du nain
        {
            if (int.Parse(numberString) == correctNumberDwarf)                                         // si le int parsé est égal a celui enregistré avant ce run
            {
                winBox.SetActive(true);                                                                // l'encadré gagné s'affiche
                // Only a win disables the button. After a wrong code it stays usable, and each
                // retry removes another 25 seconds.
                activationButton.interactable = false;                                                 // le bouton se désactive pour ne pas pouvoir réessayer
                soundManager.MakeSound(winSound);                                                      // son de fin gagné
            }
            else
            {
                wrongCodeBox.SetActive(true);                                                          // si int diffère, affiche l'encadré faux
                // The penalty can push GameTime below zero. The chrono text is refreshed at once
                // instead of waiting for the next Update.
                StaticData.GameTime -= 25;                                                             // enleve du temps de jeu
                chronoText.text = RunesManager.ConvertToTime(StaticData.GameTime, chronoText);         // update du chrono
                soundManager.MakeSound(looseSound);                                                    // son de fin perdu
            }
        }
        else
        {
            if (int.Parse(numberString) == correctNumberOgre)                                          // réplique de la méthode orc
            {
                winBox.SetActive(true);
                activationButton.interactable = false;
                soundManager.MakeSound(winSound);
            }
            else
            {
                wrongCodeBox.SetActive(true);
                soundManager.MakeSound(looseSound);
                StaticData.GameTime -= 25;
                chronoText.text = RunesManager.ConvertToTime(StaticData.GameTime, chronoText);
            }
        }
    }
}
