using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Door scene. It runs the shared countdown and fades to black before showing the opened door, so
/// the swap is hidden under the fade.
/// </summary>
public class StartDoorManager : MonoBehaviour
{
    public int nbHit;                        // ne sert plus
    public Image darkImage;                  // transtion fade dans couleurs noir et blanc vers rouge et noir
    public TextMeshProUGUI gameTimeText;     // affichage du temps de jeu passé a l'écran
    [Header("Au bout de combien de temps, le nb de hit se réinitialise")]
    public float resetHitTime;               // ne sert plus
    private float hitTime;                   // ne sert plus
    [Header ("Nom de la scène du menu principal")]
    public string mainSceneName;             // méthode "reset" qui ramène a la scène d'accueil
    private bool doorOpened;                 // transition fade couler et image de porte overlay
    public GameObject openedDoorSprite;      // image ouverture porte
    public GameObject openedDoorBox;         // bouton pour ouvrir porte
    public bool displayOpenedDoorSprite;     // s'assure que l'image s'affiche pas dans la fenêtre 4 du run
    [Header("Sounds")]
    public SoundManager soundManager;        // appel du script de jeu SounManager
    public AudioClip openingSound;           // jouer son ouverture de porte

    private bool startWithoutSound;

    private void Start()
    {
        // The overlay must be active before the tween starts, or the fade from black would not
        // show.
        darkImage.gameObject.SetActive(true);
        darkImage.DOFade(0, 1);                          // transition qui enleve les couleurs
        nbHit = 0;                                       // ne sert plus
        gameTimeText.text = RunesManager.ConvertToTime(StaticData.GameTime, gameTimeText);       // check le temps de jeu restant
        openedDoorBox.SetActive(false);                          // base répond faux, permet de faire spawn le bouton plus tard
        openedDoorSprite.SetActive(false);                       // base répond faux, l'image s'affiche pas
        doorOpened = false;                                      // base répond faux
    }

    // Update is called once per frame
    void Update()
    {
        // Three hits within resetHitTime seconds of the first hit open the door. doorOpened keeps
        // the fade and OpenDoor from starting more than once.
        if (nbHit > 0)
        {
            hitTime -= Time.deltaTime;
            if (hitTime <= 0)
            {
                nbHit = 0;
            }
            if (nbHit >= 3 && !doorOpened)
            {
                doorOpened = true;
                // Fade to opaque first. OpenDoor then fades back out, so the door appears while
                // the screen is dark.
                darkImage.DOFade(1, 1).OnComplete(() => {
                    OpenDoor();
                });
            }
        }

        if (!StaticData.GamePaused)                             // le temps de jeu décroit si on est pas en pause
        {
            // GameTime is static and shared by every scene. Nothing here clamps it, so it keeps
            // falling below zero.
            StaticData.GameTime -= Time.deltaTime;
            gameTimeText.text = RunesManager.ConvertToTime(StaticData.GameTime, gameTimeText);  // affichage du temps revenant en troisième partie du mdp
        }

        if (!StaticData.NoSound)
        {
            FindObjectOfType<SoundManager>().SoundReactivation();     // permet la musique dans la prochaine scène
        }

    }

    public void ReceiveHit()                                       // ne sert plus, méthode qui faisait monter un compteur sur le coffre
    {
        nbHit++;
        // The window starts on the first hit only. Later hits do not extend it.
        if (nbHit == 1)
        {
            hitTime = resetHitTime;
        }
    }

    public void ReturnToTitleScreen()                                 // méthode pour retourner au menu d'accueil global du jeu, la première scène
    {
        SceneManager.LoadScene(mainSceneName);
    }

    public void OpenDoor()                                            // méthode qui fesait apparaitre le bouton de validation du MDP du coffre
    {
        darkImage.DOFade(0, 1);
        // The sprite is optional, but the box is always shown, so the next step stays reachable.
        if (displayOpenedDoorSprite)                                 // gère l'affichage (ou pas) de l'image
        {
            openedDoorSprite.SetActive(true);
        }
        openedDoorBox.SetActive(true);                               // rend le bouton visible
        soundManager.MakeSound(openingSound);                        // défini le son de l'action du bouton
    }
}
