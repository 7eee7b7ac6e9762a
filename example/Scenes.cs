/*
 * Builds each scene of the game as plain objects for the console player: Register maps scene names
 * to builders, and Engine.Load runs one while it holds back every script's Awake, so the fields
 * set here are in place before any script wakes. Builders make objects with Make and the helpers
 * after it, add the game's scripts and wire their fields to texts, images, buttons and hidden
 * boxes. Sprites and clips are placeholders named after their content, kept in one static table
 * that Program.Read can also look up by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Builds each scene's objects from the real scripts, their inspector fields set as the scene
/// would set them. Sprites and sounds are placeholders named after what they show.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Static, so it outlives scene loads: a sprite or clip made in one scene is the same object
    /// when any later scene asks for that name.
    /// </summary>
    private static readonly Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();

    public static void Register()
    {
        // Engine.Load runs one of these after clearing the previous scene's objects; the two fight
        // scenes share one builder and differ only in its flag.
        Engine.Scenes["MainScene"] = MainScene;
        Engine.Scenes["DwarfFight"] = () => Fight(true);
        Engine.Scenes["OgreFight"] = () => Fight(false);
        Engine.Scenes["Runes"] = Runes;
        Engine.Scenes["StartDoor"] = StartDoor;
        Engine.Scenes["ZangdarDoor"] = ZangdarDoor;
        Engine.Scenes["ZangdarFight"] = ZangdarFight;
    }

    // A sprite or clip of the scenes by name, or null.
    public static UnityEngine.Object Asset(string name, Type type)
    {
        // Only names a builder has already made are found, and a name made as a sprite gives null
        // when a clip is asked for, which Program.Read passes on as an argument that does not fit.
        return assets.TryGetValue(name, out UnityEngine.Object asset) && type.IsInstanceOfType(asset) ? asset : null;
    }

    /// <summary>
    /// Objects enter Engine.Objects in the order made here, which sets the order of look and which
    /// same-named object a click finds: every Box's text is named Message, and HintsHelp's is made
    /// first.
    /// </summary>
    private static void MainScene()
    {
        SoundManager sounds = Sounds();
        BaseMenuManager menu = Make<BaseMenuManager>("Menu");
        menu.gameTime = 3600;
        menu.soundManager = sounds;
        GameObject mainMenu = Make("MainMenu");
        Text("Title", mainMenu, "Menu principal");
        TextMeshProUGUI clock = Text("Clock", mainMenu, "");
        menu.pausePlayRenderer = Clickable("PausePlay", null).GetComponent<Image>();
        menu.pauseAndPlaySprites = new[] { Art("PlayIcon"), Art("PauseIcon") };
        // The bar is a child of the sound icon, so hiding the icon also hides the bar from look.
        menu.noSoundBar = Picture("NoSoundBar", Picture("SoundIcon", null, "SoundIcon").gameObject, "NoSoundBar").gameObject;

        GameObject hintsMenu = Make("HintsMenu");
        Indices hints = Make<Indices>("Hints", hintsMenu);
        hints.indicesArray = new[]
        {
            Hint(12, "Le coffre", "Le code du coffre est sous le tonneau."),
            Hint(27, "La carte", "Suivez la rivière vers le nord."),
            Hint(43, "Le grimoire", "Lisez les runes de droite à gauche.")
        };
        // Made inactive with its two texts inside, so neither text shows in look until a script
        // activates the box.
        hints.IndiceBox = Make("HintBox", hintsMenu, false);
        hints.cardNumber = Text("CardNumber", hints.IndiceBox, "");
        hints.cardSolution = Text("CardSolution", hints.IndiceBox, "");
        menu.indicationHelpBox = Box("HintsHelp", "Entrez le numéro d'une carte pour lire son indice.", hintsMenu);

        GameObject machineMenu = Make("MachineMenu");
        Machine machine = Make<Machine>("Machine", machineMenu);
        // Parallel arrays of one length: 4242 sits beside Runes, 1357 beside StartDoor and 8080
        // beside ZangdarDoor.
        machine.correctCodes = new[] { 4242, 1357, 8080 };
        machine.targetScenes = new[] { "Runes", "StartDoor", "ZangdarDoor" };
        machine.incorrectCodeBox = Box("MachineWrongCode", "Code incorrect.", machineMenu);
        menu.machineHelpBox = Box("MachineHelp", "Entrez un code de machine.", machineMenu);

        GameObject fightMenu = Make("FightMenu");
        BastonMenu fights = Make<BastonMenu>("Fights", fightMenu);
        // Likewise 314 sits beside DwarfFight and 271 beside OgreFight, and both Zangdar numbers
        // beside ZangdarFight.
        fights.bastonNumbers = new[] { 314, 271 };
        fights.targetScenes = new[] { "DwarfFight", "OgreFight" };
        fights.zangdarNumbers = new[] { 666, 999 };
        fights.zangdarSceneName = new[] { "ZangdarFight", "ZangdarFight" };
        fights.incorrectCodeBox = Box("FightWrongCode", "Code incorrect.", fightMenu);
        menu.bastonHelpBox = Box("FightHelp", "Entrez le code d'une baston.", fightMenu);
        menu.menus = new[] { mainMenu, hintsMenu, machineMenu, fightMenu };

        CodeManager keypad = Make<CodeManager>("Keypad");
        keypad.maxLength = 4;
        keypad.codeText = Text("Code", keypad.gameObject, "");
        menu.timeReferences = new[] { clock, Text("KeypadClock", keypad.gameObject, "") };
        // KeyClick goes to no field; making it only adds the clip to the asset table, so a click
        // can name it as an argument.
        Sound("KeyClick");

        menu.startBox = Box("StartBox", "Bienvenue ! Lancez le chrono avec le bouton lecture.");
        menu.fadeImage = Fade("Fade");
        fights.fadeImage = menu.fadeImage;
    }

    /// <summary>
    /// dwarf picks the symbol set, the card numbers (11 to 14, or 21 to 24) and isDwarfRunValue;
    /// the rest is the same in both fight scenes.
    /// </summary>
    private static void Fight(bool dwarf)
    {
        Baston baston = Make<Baston>("Baston");
        baston.soundManager = Sounds();
        baston.looseSound = Sound("Buzzer");
        baston.BASTON = Sound("Punch");
        baston.globalChronoText = Text("Clock", null, "");
        baston.chronoText = baston.globalChronoText;
        baston.phaseChronoText = Text("PhaseClock", null, "");
        baston.bastonPerPhases = 4;
        baston.timePerPhases = new[] { 60 };
        baston.lostTime = 60;
        baston.visibilityPenaltyText = 3;
        baston.setRunType = true;
        baston.isDwarfRunValue = dwarf;

        // Each card holds the run's five symbols in its own order; the correct index is 1-based.
        string[] symbols = dwarf ? new[] { "Axe", "Shield", "Helmet", "Beer", "Hammer" } : new[] { "Club", "Bone", "Skull", "Meat", "Rock" };
        int[] correctIndexes = { 2, 1, 4, 5 };
        baston.bastonPhases = new BastonChoice[4];
        for (int i = 0; i < 4; i++)
        {
            // symbolSprites, bastonCells and bastonChoiceElements are filled by index, not created
            // here, so the scripts must already give them room for five symbols, five cells and
            // four cards.
            BastonChoice choice = ScriptableObject.CreateInstance<BastonChoice>();
            choice.cardNumber = (dwarf ? 11 : 21) + i;
            choice.indexCorrectSprite = correctIndexes[i];
            for (int s = 0; s < 5; s++)
            {
                // Card i shifts the symbols left by i: dwarf card 2 (i = 1) gets Shield, Helmet,
                // Beer, Hammer, Axe, and its correct index 1 is Shield.
                choice.symbolSprites[s] = Art(symbols[(s + i) % 5]);
            }
            baston.bastonPhases[i] = choice;

            // Every card names its parts Cell1 to Cell5 and Number, so a click by name reaches
            // card 1's parts only.
            ChoiceElement card = Make<ChoiceElement>("Card" + (i + 1));
            for (int c = 0; c < 5; c++)
            {
                card.bastonCells[c] = Picture("Cell" + (c + 1), card.gameObject, null);
            }
            card.mainCell = card.bastonCells[2];
            card.cardNumberText = Text("Number", card.gameObject, "");
            baston.bastonChoiceElements[i] = card;
        }
        baston.fightButton = Clickable("FightButton", "FightButton");
        baston.WinBox = Box("WinBox", "Victoire ! La baston est gagnée.");
        baston.looseBox = Box("LooseBox", "Temps écoulé ! -2:00");
        baston.bastonHelpBox = Box("HelpBox", "Tournez les symboles de chaque carte, puis combattez.");
        baston.fadeImage = Fade("Fade");
    }

    private static void Runes()
    {
        RunesManager runes = Make<RunesManager>("Runes");
        runes.soundManager = Sounds();
        runes.looseSound = Sound("Buzzer");
        runes.winSound = Sound("Fanfare");
        runes.startRunesGameTime = 300;
        runes.chronoText = Text("Clock", null, "");
        runes.circleNames = new[] { "Feu", "Eau", "Terre", "Air" };
        runes.circleNameText = Text("WheelName", null, "Feu");
        int[] correctSymbols = { 3, 6, 1, 5 };
        for (int i = 0; i < 4; i++)
        {
            RuneCircles wheel = Picture("Wheel" + (i + 1), null, "RuneWheel").gameObject.AddComponent<RuneCircles>();
            for (int s = 0; s < 8; s++)
            {
                // Wheel i holds RuneA to RuneH rotated by two per wheel: wheel 2 (i = 1) has RuneC
                // in slot 0 and RuneA in slot 6.
                wheel.symbolsForRotation[s] = Art("Rune" + (char)('A' + (s + 2 * i) % 8));
            }
            wheel.indexCorrectSymbol = correctSymbols[i];
            runes.circles[i] = wheel.gameObject;
        }
        for (int i = 0; i < 4; i++)
        {
            runes.symbolCells[i] = Picture("Result" + (i + 1), null, null).gameObject;
        }
        runes.activationButton = Clickable("Activate", "ActivateButton");
        runes.winBox = Box("WinBox", "Les runes s'illuminent !");
        runes.looseBox = Box("LooseBox", "Temps écoulé.");
        runes.wrongBox = Box("WrongBox", "Mauvaise combinaison ! -0:25");
        runes.runicHelpBox = Box("HelpBox", "Choisissez une roue, tournez-la, puis activez.");
        runes.fadeImage = Fade("Fade");
    }

    private static void StartDoor()
    {
        SoundManager sounds = Sounds();
        // The script sits on the closed-door picture itself; the opened door is a separate
        // picture, active from the start.
        StartDoorManager door = Picture("Door", null, "ClosedDoor").gameObject.AddComponent<StartDoorManager>();
        door.soundManager = sounds;
        door.openingSound = Sound("DoorCreak");
        door.mainSceneName = "MainScene";
        door.resetHitTime = 2;
        door.displayOpenedDoorSprite = true;
        door.gameTimeText = Text("Clock", null, "");
        door.openedDoorSprite = Picture("OpenedDoor", null, "OpenedDoor").gameObject;
        door.openedDoorBox = Box("DoorBox", "La porte est ouverte !");
        door.darkImage = Fade("Dark");
    }

    private static void ZangdarDoor()
    {
        ZangdarDoorManager door = Make<ZangdarDoorManager>("GaugeDoor");
        door.soundManager = Sounds();
        door.looseSound = Sound("Buzzer");
        door.winSound = Sound("Fanfare");
        door.chronoText = Text("Clock", null, "");
        for (int i = 0; i < 3; i++)
        {
            // Each gauge's image and text are named Fill and Number, so a click by name reaches
            // Gauge1's.
            DoorGauge gauge = Make<DoorGauge>("Gauge" + (i + 1));
            gauge.fillImage = Picture("Fill", gauge.gameObject, "GaugeFill");
            gauge.fillNumberText = Text("Number", gauge.gameObject, "0");
            door.gauges[i] = gauge;
        }
        door.correctNumberDwarf = 472;
        door.correctNumberOgre = 815;
        // Here the script gets the Button component, whereas the Runes scene gives its script the
        // button object.
        door.activationButton = Clickable("Activate", "ActivateButton").GetComponent<Button>();
        door.winBox = Box("WinBox", "La porte de Zangdar s'ouvre !");
        door.wrongCodeBox = Box("WrongCodeBox", "Mauvais code ! -0:25");
        door.gaugeDoorHelpBox = Box("HelpBox", "Réglez les trois jauges sur le code de votre run.");
        door.fadeImage = Fade("Fade");
    }

    private static void ZangdarFight()
    {
        ZangdarManager zangdar = Make<ZangdarManager>("Zangdar");
        zangdar.soundManager = Sounds();
        zangdar.failSound = Sound("Clang");
        zangdar.looseSound = Sound("Buzzer");
        zangdar.winSound = Sound("Fanfare");
        zangdar.baseChronoTime = 120;
        zangdar.minChronoTime = 30;
        zangdar.globalBaseGameTime = 3600;
        zangdar.chronoText = Text("Chrono", null, "");
        zangdar.startStopImages = new[] { Art("StartIcon"), Art("StopIcon") };
        // StartStop goes to no field; its sprite is the same StartIcon placeholder as
        // startStopImages[0].
        Clickable("StartStop", "StartIcon");

        // The buttons bounce inside the two borders; the upper row mirrors its labels.
        GameObject borderLeftTop = Make("BorderTopLeft");
        // The borders are roots, so their world positions equal their local ones: corners (-400,
        // 300) and (400, -300).
        borderLeftTop.transform.position = new Vector3(-400, 300, 0);
        GameObject borderRightBottom = Make("BorderBottomRight");
        borderRightBottom.transform.position = new Vector3(400, -300, 0);
        int[] correctNumbers = { 3, 1, 4, 1, 5, 2 };
        for (int i = 0; i < 6; i++)
        {
            ZangdarFightButton button = Clickable("Button" + (i + 1), "FightRune").AddComponent<ZangdarFightButton>();
            // Two rows of three: x is -200, 0 or 200 by column, and y is 150 for Button1 to
            // Button3 and -150 for Button4 to Button6.
            button.transform.position = new Vector3(-200 + 200 * (i % 3), i < 3 ? 150 : -150, 0);
            button.correctNumber = correctNumbers[i];
            button.maxHit = 5;
            button.nbHitText = Text("Count", button.gameObject, "");
            button.nbHitText.rectTransform.localPosition = new Vector3(40, 0, 0);
            button.canMove = i % 3 != 0;
            button.invertText = i < 3;
            button.borderLeftTop = borderLeftTop;
            button.borderRightBottom = borderRightBottom;
            zangdar.fightButtons[i] = button;
        }

        zangdar.winBox = Box("WinBox", "Zangdar est vaincu !");
        // These texts are children of the win and loss boxes, so they stay hidden with them.
        zangdar.globalWinTimeText = Text("GlobalWinTime", zangdar.winBox, "");
        zangdar.suppWinTimeText = Text("SuppWinTime", zangdar.winBox, "");
        zangdar.looseBox = Box("LooseBox", "Zangdar a gagné...");
        zangdar.globalLooseTimeText = Text("GlobalLooseTime", zangdar.looseBox, "");
        zangdar.suppLooseTimeText = Text("SuppLooseTime", zangdar.looseBox, "");
        zangdar.bastonHelpBox = Box("HelpBox", "Frappez chaque bouton le bon nombre de fois, puis attaquez.");
        zangdar.fadeImage = Fade("Fade");
    }

    private static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        if (!assets.TryGetValue(name, out UnityEngine.Object asset))
        {
            // A name's first request fixes its placeholder's type; later requests for it return
            // that same instance.
            asset = new T { name = name };
            assets[name] = asset;
        }
        return (T)asset;
    }

    private static Sprite Art(string name)
    {
        return Asset<Sprite>(name);
    }

    private static AudioClip Sound(string name)
    {
        return Asset<AudioClip>(name);
    }

    private static IndiceDialog Hint(int cardNumber, string cardName, string solution)
    {
        IndiceDialog hint = ScriptableObject.CreateInstance<IndiceDialog>();
        hint.cardNumber = cardNumber;
        hint.cardName = cardName;
        hint.cardImage = Art(cardName);
        hint.solution = solution;
        return hint;
    }

    private static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        // An inactive object is still in Engine.Objects from its constructor, so a click finds it
        // by name though look skips it.
        gameObject.SetActive(active);
        return gameObject;
    }

    private static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        // Builders run while Engine.Load holds back Awake, so the script isn't woken here; its
        // Awake comes no sooner than the end of the build, once every field is set.
        return Make(name, parent).AddComponent<T>();
    }

    private static TextMeshProUGUI Text(string name, GameObject parent, string text)
    {
        TextMeshProUGUI label = Make<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }

    private static Image Picture(string name, GameObject parent, string sprite)
    {
        Image image = Make<Image>(name, parent);
        image.sprite = sprite == null ? null : Art(sprite);
        return image;
    }

    // An image with a Button; its script is the target of its click.
    private static GameObject Clickable(string name, string sprite)
    {
        GameObject button = Picture(name, null, sprite).gameObject;
        button.AddComponent<Button>();
        return button;
    }

    // A dialog box with its message, hidden until a script shows it.
    private static GameObject Box(string name, string message, GameObject parent = null)
    {
        // The box is inactive but its Message is not, so activating the box alone shows the
        // message.
        GameObject box = Make(name, parent, false);
        Text("Message", box, message);
        return box;
    }

    // A full-screen black image that the scripts fade out, or in.
    private static Image Fade(string name)
    {
        Image image = Make<Image>(name);
        // Opaque black, so look prints RGBA(0.000, 0.000, 0.000, 1.000) until a fade changes the
        // alpha.
        image.color = Color.black;
        return image;
    }

    private static SoundManager Sounds()
    {
        // Each scene that uses sound builds its own Sounds object, with three child sources that
        // start with no clip; only the music clips are shared placeholders.
        SoundManager sounds = Make<SoundManager>("Sounds");
        sounds.soundAmbiances = Make<AudioSource>("Ambience", sounds.gameObject);
        sounds.soundEffects = Make<AudioSource>("Effects", sounds.gameObject);
        sounds.clickButtonEffect = Make<AudioSource>("ButtonSound", sounds.gameObject);
        sounds.dungeonMusic = Sound("DungeonMusic");
        sounds.stopMusic = Sound("StopMusic");
        return sounds;
    }
}
