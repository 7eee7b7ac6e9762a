using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Timed puzzle with buttons. All fight buttons must show their target count before the local
/// chrono ends, while the shared GameTime keeps running.
/// </summary>
public class ZangdarManager : MonoBehaviour
{
    public ZangdarFightButton[] fightButtons = new ZangdarFightButton[6]; // gère les 6 bouton actifs pour le run des baston
    public float chronoTime;                                              // valeur du chrono en seconde / affichage du temps restant
    [Header("Temps à assigner si le temps global restant est supérieur")]
    public float baseChronoTime;                                          // valeur de base du temps de run des bastons
    public float minChronoTime;                                           // valeur minimum du temps de run des bastons
    public TextMeshProUGUI chronoText;                                    // récupère la valeur du temps de run associé
    public bool decreaseTime;                                             // début du chrono passant a vrai par le bouton    
    public Sprite[] startStopImages;                                      // image du bouton start/pause dans les listes: build, pause/ ressource, start
    private bool doOnce;                                                  // verifie que la valeur de gagné est bien remontée une seule fois
    private bool win;                                                     // passe a vrai si le niveau est fini dans les temps
    public Image fadeImage;                                               // transition fade au début de la scène
    [Header("Sounds")]
    public SoundManager soundManager;                                     // appel du script de son pour pouvoir les récupérer
    public AudioClip failSound;                                           // son d'erreur
    public AudioClip looseSound;                                          // son de défaite
    public AudioClip winSound;                                            // son de victoire
    public GameObject bastonHelpBox;                                      // affiche la boite d'aide
    [Header("Info jeu")]
    public float globalBaseGameTime;                                      // temps de jeu temps qu'on a pas fini la partie de bastons
    [Header("WinBox info")]
    //////////WIN////////////
    public GameObject winBox;                                             // affiche le box  de victoire
    public TextMeshProUGUI globalWinTimeText;                             // si le temps est inf ou sup affiche temps général restant + supplémentaire
    public TextMeshProUGUI suppWinTimeText;                               // affichage temps de jeu restant plus ajouté
    [Header("LooseBox info")]
    /////////LOOSE//////////
    public GameObject looseBox;                                           // affiche le box de défaite
    public TextMeshProUGUI globalLooseTimeText;                           // temps de jeu sur timeout du chrono
    public TextMeshProUGUI suppLooseTimeText;                             // temps additioinné sur timeout du chrono

    void Start()
    {
        doOnce = false;                                                   //  du doOnce (return faux)

        // The local chrono is the remaining game time, capped at baseChronoTime but never below
        // minChronoTime. With base 60 and min 20, GameTime 100 gives 60, 45 gives 45, and 10 gives
        // 20.
        if (StaticData.GameTime < baseChronoTime)                         // si le temps est inf au temps de run de base
        {
            if (StaticData.GameTime < minChronoTime)                      // si le temps est inférieur au temps minimum alloué au run
            {
                chronoTime = minChronoTime;                               // assigne le temps minimum
            }
            else
            {
                chronoTime = StaticData.GameTime;                         // sinon assigne le temps restant du jeu
            }
        }
        else                                                              // si le temps est suppérieur au temps de base
        {
            chronoTime = baseChronoTime;                                  // base chrono prend le temps alloué par base
        }


        fadeImage.gameObject.SetActive(true);
        fadeImage.DOFade(0, 1);                                           // transition fade au début de la scène


        if (!StaticData.zangdarBastonHelpOpened)                          // affichage boite d'indication
        {
            StaticData.zangdarBastonHelpOpened = true;                    // assure l'affichage qu'une fois au start de réussite
            bastonHelpBox.SetActive(true);
        }
        else
        {
            bastonHelpBox.SetActive(false);
        }


        winBox.SetActive(false);                                          // base répond faux
        looseBox.SetActive(false);                                        // base répond faux
    }

    // Update is called once per frame
    void Update()
    {

        // Once either box is shown, both clocks and the timeout check stop for good.
        if (!winBox.activeSelf && !looseBox.activeSelf)                   // fige tout si on est en win ou loose
        {
            // The local chrono runs only after StartStop turns it on. The shared clock below does
            // not depend on decreaseTime.
            if (decreaseTime && !bastonHelpBox.activeSelf)                // on décroit le temps chrono, alloué au fur et a mesure qu'on avance si jeu pas mis en pause ni affichage de la boite d'aide
            {

                chronoTime -= Time.deltaTime;
            }

            if (!StaticData.GamePaused && !bastonHelpBox.activeSelf)      // on enleve du temps sur le temps général du jeu a moins qu'on ai cliqué pause ou affiche la boite d'aide
            {
                StaticData.GameTime -= Time.deltaTime;
            }

            chronoText.text = RunesManager.ConvertToTime(chronoTime);     // affichage du chrono à l'écran
                                                                          // logique d'envoi de la victoire
            if (!doOnce && chronoTime <= 0)                               // déclanche l'attaque plus timeout
            {
                doOnce = true;
                ZangdarAttack();                                          // on lance le dernier test de validation des 6 boutons, on décide s'il est gagne ou perdu
                if (!win)                                                 // si pas de victoire on envoi la méthode timout pour défaire les bastons
                {
                    Timeout();
                }
            }

            if (!bastonHelpBox.activeSelf)                                // si la boite d'aide n'est pas active, ouvre le son des ambiances
            {
                soundManager.soundAmbiances.mute = StaticData.NoSound;    // on défini le son autorisé/boite d'aide fermée, sauf borne muette
            }
            else
            {
                soundManager.soundAmbiances.mute = true;                  // on défini le son pas autorisé/boite d'aide ouverte
            }
        }
        else
        {
            soundManager.soundAmbiances.mute = true;                      // on peut pas entendre le son d'ambiance si l'encadré de victoire ou de défaite est affiché
        }
    }


    /// <summary>
    /// Also called from the click, not only at timeout. Each failed check removes 20 seconds, and a
    /// chrono pushed to zero or below triggers timeout on the next frame.
    /// </summary>
    public void ZangdarAttack()                                           // méthode dernier clic sur le mur ou fin de temps de chrono pour vérifier si on a gagné ou perdu
    {
        int success = 0;                                                  // nombre de boutons justes

        foreach (ZangdarFightButton button in fightButtons)
        {
            if (button.correctHit)                                        // si le bouton est juste
            {
                success += 1;                                             // on slectionne les bouton justes hit total
            }
        }
        // Every button must be correct. With an empty array, 0 equals 0 and this counts as a win.
        if (success == fightButtons.Length)                               // si success receptionné vaut 6 bouton
        {
            foreach (ZangdarFightButton button in fightButtons)
            {
                button.canMove = false;                                   // on gèle les deplacements
            }
            decreaseTime = false;                                         // on gèle le chrono
            win = true;                                                   // flag de victoire
            soundManager.MakeSound(winSound);                             // son de victoire
            Debug.Log("WIN");
            winBox.SetActive(true);                                       // encadré s'affiche victoire
            // This is the overtime past zero. GameTime -12.5 gives 12.5, and any value at or above
            // zero gives 0.
            float suppGameTime = 0;                                       // instancie une base de temps de jeu négatif egal a 0
            if (StaticData.GameTime < 0)                                  // si le temps est plus bas que 0
            {
                suppGameTime = Mathf.Abs(StaticData.GameTime);            // on compte le nb de seconde en positif
            }
            // Time used so far, taken as the starting total minus what is left. With 3600 and
            // GameTime 1200 this shows 2400. With GameTime -30 it shows 3630.
            globalWinTimeText.text = RunesManager.ConvertToTime(globalBaseGameTime - StaticData.GameTime);    // on remet le temps en ms pour le printer dans le gamemanager a l'écran
            suppWinTimeText.text = RunesManager.ConvertToTime(suppGameTime);                                  // affichage temps restant positif / temps supp additionné pour l'écran de win
        }
        else                                                              // sinon
        {
            soundManager.MakeSound(failSound);                            // son d'erreur son de fail
            chronoTime -= 20;                                             // on enleve 20 secondes de chrono
        }
    }

    public void Timeout()                                                 // loose box
    {
        soundManager.MakeSound(looseSound);                               // son de défaite
        looseBox.SetActive(true);                                         // encadré pour le loose s'affiche
        float suppGameTime = 0;                                           // temps supplémentaire du jeu renvoyé par -
        if (StaticData.GameTime < 0)                                      // si game time est inferieur a 0
        {
            suppGameTime = Mathf.Abs(StaticData.GameTime);                // valeur absolue temps perdu en ms
        }
        globalLooseTimeText.text = RunesManager.ConvertToTime(globalBaseGameTime - StaticData.GameTime);    // on remet le temps en ms pour le printer dans le gamemanager a l'écran
        suppLooseTimeText.text = RunesManager.ConvertToTime(suppGameTime);                                  // affichage encadré loose valeur absolue mais affichée en temps positif
    }

    /// <summary>
    /// Sprite 0 shows while stopped and sprite 1 while running, so startStopImages needs at least
    /// two entries.
    /// </summary>
    public void StartStop(Image pauseImage)                               // méthode pour bouton pause
    {
        if (decreaseTime)                                                 // si le temps chrono décroit si on clique dessus faux
        {
            decreaseTime = false;                                         // affiche l'image d'avant le start
            pauseImage.sprite = startStopImages[0];
        }
        else
        {
            decreaseTime = true;                                          // sinon le temps du chrono décroi
            pauseImage.sprite = startStopImages[1];                       // et on voit la pause
        }
    }

    public void ExitGame()                                                // méthode relié a aucun bouton
    {
        Application.Quit();
    }

    /// <summary>
    /// Only Initialised is cleared. GameTime, the help flags and the other statics keep their
    /// values.
    /// </summary>
    public void ApplicationReset()                                        // méthode déclenchée lors du retour au menu d'accueil
    {
        StaticData.Initialised = false;
    }

    public void ReturnToTitleScreen()                                     // méthode du bouton accueil
    {
        ApplicationReset();
        SceneManager.LoadScene("MainScene");                              // défini le retour a la première scène
    }
}
