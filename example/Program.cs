// The start: plays the engine's part. It registers the scenes of the build, creates their objects as the
// scenes would hold them (wired as the inspector wires them), loads build index 0, then runs frames
// (30 a second) and reads typed lines as the player's input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    const float FrameSeconds = 1f / 30;
    const string Commands = "commands: click NAME, key K, type TEXT, send NAME MESSAGE, wait S; an empty line runs one frame";

    static Program()
    {
        SceneManager.AddScene("Loading", 0, BuildLoading);
        SceneManager.AddScene("Store", 1, () => { });
        SceneManager.AddScene("Main", 2, BuildGame);
        SceneManager.AddScene("Twist", 2, BuildGame);
    }

    public static void Main()
    {
        Console.WriteLine(Commands);
        Console.WriteLine(Open(0));
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Run(line));
        }
    }

    // Loads the scene of that build index, runs a frame and tells what the screen shows.
    public static string Open(int buildIndex)
    {
        SceneManager.LoadScene(buildIndex);
        return Run("");
    }

    // Runs one typed line, then its frames, and tells what the screen shows.
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        int frames = 1;
        switch (words[0])
        {
            case "click":
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == arg);
                if (button == null) return "no shown button " + arg;
                button.onClick.Invoke();
                break;
            case "key":
                if (!Enum.TryParse(arg, true, out KeyCode key)) return "no key " + arg;
                Input.Press(key);
                break;
            case "type":
                InputField field = Object.FindObjectOfType<InputField>();
                if (field == null) return "no shown input field";
                field.text = arg;
                break;
            case "send":
                string[] target = arg.Split(' ');
                GameObject receiver = GameObject.Find(target[0]);
                if (receiver == null || target.Length < 2) return "nothing shown named " + target[0];
                // As the physics sends OnTriggerEnter when the ball reaches a gem.
                receiver.SendMessage(target[1], GameObject.Find("Sphere")?.GetComponent<Collider>());
                break;
            case "wait":
                if (!float.TryParse(arg, out float seconds)) return "wait takes seconds";
                frames = (int)Math.Round(seconds / FrameSeconds);
                break;
            case "":
                break;
            default:
                return Commands;
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(FrameSeconds);
        }
        return Screen();
    }

    // Each shown Text with its object's name, and the sound each source played last.
    static string Screen()
    {
        var texts = Object.FindObjectsOfType<Text>().Select(t => Path(t.gameObject) + ": " + t.text);
        var sounds = Object.FindObjectsOfType<AudioSource>().Where(s => s.lastPlayed != null).Select(s => "sound " + s.gameObject.name + ": " + s.lastPlayed.name);
        return string.Join("\n", texts.Concat(sounds)) + "\n";
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : go.transform.parent.gameObject.name + "/" + go.name;
    }

    static void BuildLoading()
    {
        Add<LoadScene>("LoadScene").ProgressImage = Add<Image>("Progress");
        Label("Loading", null, "Loading...");
    }

    static void BuildGame()
    {
        GameObject sound = Obj("SoundManager");
        sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.soundJump = Clip("jump");
        soundManager.soundFail = Clip("fail");
        soundManager.soundButton = Clip("button");

        GameObject music = Obj("HTMusic");
        music.AddComponent<AudioSource>();
        music.AddComponent<HTMusic>().clips = new[] { Clip("menu"), Clip("game") };

        GameManager gameManager = Add<GameManager>("GameManager");
        gameManager.particleGemPrefab = Add<particleScriptGem>("GemBurst", null, false).gameObject;
        gameManager.particleGemCount = 3;
        Add<DailyRewardController>("DailyRewardController").ButtonRewardGameObject = Btn("DailyReward", null, null).gameObject;
        Add<VideoRewardController>("VideoRewardController").ButtonWatchForCoinGameObject = Btn("WatchForCoin", null, null).gameObject;

        MenuManager menu = Add<MenuManager>("MenuManager");
        menu.MainmenuGameObject = Obj("MainMenu");
        Transform mainMenu = menu.MainmenuGameObject.transform;
        menu.ButtonPlayGameObject = Btn("Play", mainMenu, menu.onBtnPlay, false).gameObject;
        Btn("Store", mainMenu, menu.onBtnStore);
        Btn("LeaderBoard", mainMenu, menu.onBtnLeaderBoard);
        menu.GameoverGameObject = Obj("GameOver", null, false);
        Transform gameOver = menu.GameoverGameObject.transform;
        Wire(menu, "lastScoreGameOver", Label("LastScore", gameOver));
        Wire(menu, "bestScoreGameOver", Label("BestScore", gameOver));
        Wire(menu, "collectedGemGameOver", Label("Gems", gameOver));
        Btn("Restart", gameOver, menu.onBtnRestart);
        menu.TextLoading = Label("Loading", null, "Loading...");
        Wire(menu, "TextScore", Label("Score", null));
        Wire(menu, "bestScore", Label("Best", null));
        Wire(menu, "TextTotalCoin", Label("Coins", null));

        HTLeaderBoard board = Add<HTLeaderBoard>("LeaderBoardPanel", null, false);
        menu.LeaderBoardGameObject = board.gameObject;
        board.GetNamePanel = Obj("NamePanel", board.transform, false);
        board.inputName = Add<InputField>("Name", board.GetNamePanel.transform);
        board.btnGetNameOk = Btn("OK", board.GetNamePanel.transform, null);
        board.btnGetNameCancel = Btn("Cancel", board.GetNamePanel.transform, null);
        board.btnClose = Btn("Close", board.transform, null);
        board.itemMe = Item("Me", board.transform);
        board.leaderItems = Enumerable.Range(1, 10).Select(i => Item("Item" + i, board.transform)).ToArray();

        ALTPopUp popUp = Add<ALTPopUp>("PopUp", null, false);
        popUp.textTitle = Label("Title", popUp.transform);
        popUp.textContent = Label("Content", popUp.transform);
        popUp.btnYes = Btn("Yes", popUp.transform, null);
        popUp.btnNo = Btn("No", popUp.transform, null);
        popUp.btnCancel = Btn("Cancel", popUp.transform, null);
        popUp.btnOk = Btn("Ok", popUp.transform, null);
        Add<ALTPopUpManager>("PopUps").altPopup = popUp.gameObject;
        Add<TestALTPopUp>("TestALTPopUp");

        Add<Collider>("Sphere");
        Add<cameraScript>("Camera");
        for (int i = 1; i <= 4; i++)
        {
            GameObject gem = Obj("Gem" + i);
            gem.transform.position = new Vector3(0, 1, 2 * i);
            gem.AddComponent<GemHolder>();
            gem.AddComponent<gemHover>();
            gem.AddComponent<gemRotate>();
        }
        Add<particleScriptTile>("TileBurst");
    }

    static GameObject Obj(string name, Transform parent = null, bool shown = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(shown);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool shown = true) where T : Component, new()
    {
        return Obj(name, parent, shown).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    // A button with its words on a Text child, as the engine's UI makes one.
    static Button Btn(string name, Transform parent, UnityAction onClick, bool shown = true)
    {
        Button button = Add<Button>(name, parent, shown);
        Label("Text", button.transform, name);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static LeaderItem Item(string name, Transform parent)
    {
        LeaderItem item = Add<LeaderItem>(name, parent, false);
        item.gameObject.AddComponent<Image>();
        item.RankText = Label("Rank", item.transform);
        item.NameText = Label("Name", item.transform);
        item.ScoreText = Label("Score", item.transform);
        return item;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    // Sets a private [SerializeField] field, as the inspector does.
    static void Wire(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
