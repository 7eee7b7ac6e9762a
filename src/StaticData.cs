using UnityEngine;

/// <summary>
/// Static values outlive scene loads and are shared by all scenes. A scene that needs fresh values
/// must reset them itself.
/// </summary>
public class StaticData : MonoBehaviour             // met les variables en static, cad qu'elles ne s'effacent pas au changement de scène
{

    private static bool _initialised = false;       // ne sert plus
    private static float _gameTime;                 // récupère le temps de jeu
    private static bool _gamePaused;
    public static bool NoSound;                     // gère le son dans le jeu
    private static bool _runeGameFinished;          // ne sert plus
    private static bool _doorPartFinished;          // valide la fin de la première partie du MDP

    /// <summary>
    /// This stays null until a scene assigns it. No length is enforced here.
    /// </summary>
    private static bool[] _bastons;                 // passé a vrai, s'il nous manque un baston

    public static int nbPenalty;                    // penalité en seconde pour mauvais clic
    public static bool runTypeIsSet;                // ne sert plus
    public static bool isDwarfRun;                  // lance les bons indices le temps du run de zangdar

    /// <summary>
    /// These start false. Each scene sets its own flag when it shows its help box, so every box
    /// appears once per application run. ApplicationReset clears only Initialised, so returning to
    /// the title leaves these set.
    /// </summary>
    public static bool bastonKeyboardOpened;        // s'assure que la boite d'indication d'affiche qu'une seule fois
    public static bool machineKeyboardOpened;
    public static bool runicKeyboardOpened;
    public static bool indicationHelpOpened;
    public static bool gaugeHelpOpened;
    public static bool bastonIndicationOpened;
    public static bool runicHelpOpened;

    public static bool zangdarBastonHelpOpened;


    public static bool Initialised                  // getter/setter de la variable _initialised
    {
        get
        {
            return _initialised;
        }
        set
        {
            _initialised = value;
        }
    }

    /// <summary>
    /// Plain pass-through with no bounds. Penalties and elapsed time can make it negative, and
    /// ZangdarManager reads a negative value as overtime.
    /// </summary>
    public static float GameTime                    // getter/setter de la variable _gameTime
    {
        get
        {
            return _gameTime;
        }
        set
        {
            _gameTime = value;
        }
    }

    public static bool GamePaused                    // getter/setter de la variable _gamePaused
    {
        get
        {
            return _gamePaused;
        }
        set
        {
            _gamePaused = value;
        }
    }

    public static bool RuneGameFinished               // getter/setter de la variable _runeGameFinished
    {
        get
        {
            return _runeGameFinished;
        }
        set
        {
            _runeGameFinished = value;
        }
    }

    public static bool DoorPartFinished               // getter/setter de la variable _doorPartFinished
    {
        get
        {
            return _doorPartFinished;
        }
        set
        {
            _doorPartFinished = value;
        }
    }

    public static bool[] Bastons                     // getter/setter pour les bastons
    {
        get
        {
            return _bastons;
        }
        set
        {
            _bastons = value;
        }
    }
}
