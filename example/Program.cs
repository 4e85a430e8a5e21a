// Plays the engine's part: builds the scenes in code, as their scene files would, and runs the frames
// from typed lines, printing what the screen and speakers would show.
using System;
using System.IO;
using System.Linq;
using HeathenEngineering.UX.Samples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Game.Run(Console.In, Console.Out);

public static class Game
{
    /// <summary>
    /// Every stage gets one empty object for each of these tags, so a touch command finds something
    /// to collide the ball with. Finish is not listed because each stage's goal carries Finish plus
    /// its own stage number.
    /// </summary>
    static readonly string[] Tags = { "WallBottom", "WallTop", "WallLeft", "WallRight", "GravityChangeBottom", "GravityChangeTop", "Enemy" };

    public static void Run(TextReader input, TextWriter output)
    {
        // Engine keeps its state in statics, so each call resets the output, the quit flag and the
        // scene builder. This lets the tests call Run many times in one process.
        Engine.Out = output;
        Engine.quit = false;
        Engine.buildScene = Build;
        // LoadScene only records the name. The EndOfFrame below clears the object list and builds
        // Title before the first line is read.
        SceneManager.LoadScene("Title");
        Engine.EndOfFrame();
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // arg is set only when there are exactly two words. "click OnClickToStage1" gives arg
            // "OnClickToStage1", while "5 Space LeftArrow" leaves it null.
            string command = words.FirstOrDefault(), arg = words.Length == 2 ? words[1] : null;
            // A frame line is a count followed by key names, such as "49 RightArrow". If any name
            // fails to parse, the line falls through to the other commands and ends as not
            // understood. A bare count such as "5" runs frames with no key held.
            if (int.TryParse(command, out int frames) && words.Skip(1).All(k => Enum.TryParse<KeyCode>(k, out _)))
            {
                // The keys are held for every frame of this line and released after it, so
                // Input.GetKey sees them for exactly the given count of frames.
                Engine.keys.UnionWith(words.Skip(1).Select(Enum.Parse<KeyCode>));
                // A frame in which something calls Application.Quit stops the rest of the count as
                // well as the outer loop.
                for (; frames > 0 && !Engine.quit; frames--) Engine.Frame();
                Engine.keys.Clear();
            }
            else if (command == "click" && arg != null)
            {
                // Buttons are named after their handler method (see Button below), so the name to
                // type is, for example, OnClickToStage1. A button under a hidden parent counts as
                // not shown.
                var button = Shown<Button>(o => o.name == arg);
                if (button == null) output.WriteLine("no shown button " + arg);
                else button.onClick.Invoke();
            }
            else if (command == "touch" && arg != null)
            {
                // The ball is the first shown object with a Player. The other side is the first
                // shown object with the tag, so "touch Finish1" hits stage 1's goal. Only the
                // ball's behaviours are told of the contact.
                var ball = Shown<Player>(o => true);
                var other = Shown<Transform>(o => o.tag == arg);
                if (ball == null || other == null) output.WriteLine(ball == null ? "no ball here" : "nothing tagged " + arg + " here");
                else Engine.Collide(ball.gameObject, other.gameObject);
            }
            else if (command == "slide" && float.TryParse(arg, out float value) && Shown<Slider>(o => true) is Slider slider)
                slider.value = value;
            else if (command == "toggle" && (arg == "on" || arg == "off") && Shown<ToggleSetAnimatorBoolean>(o => true) is ToggleSetAnimatorBoolean toggle)
                toggle.SetBoolean(arg == "on");
            else if (line == "look")
                Look(output);
            else
                output.WriteLine("not understood: " + line);
            // This runs after every command, frame lines included, so anything destroyed or any
            // scene loaded by a click or touch takes effect before the next line.
            Engine.EndOfFrame();
        }
    }

    /// <summary>
    /// Returns the component from the first object, in creation order, that is active through all
    /// its parents, passes match and has a T. Returns null if there is none.
    /// </summary>
    static T Shown<T>(Func<GameObject, bool> match) =>
        Engine.objects.Where(o => o.activeInHierarchy && match(o)).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// Objects are listed in creation order. The builders below make each parent just before its
    /// children, so children print right under their parent.
    /// </summary>
    static void Look(TextWriter output)
    {
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string shown = o.name;
            if (o.GetComponent<Text>() is Text text) shown += $" \"{text.text}\" {text.color}";
            if (o.GetComponent<Image>() is Image image) shown += " " + image.color;
            // Only moving things get a position: the ball, which has a Rigidbody2D, and the
            // ending's EndRoll.
            if (o.GetComponent<Rigidbody2D>() != null || o.GetComponent<EndRoll>() != null) shown += " at " + o.transform.position;
            if (o.GetComponent<Slider>() is Slider slider) shown += " value " + slider.value;
            if (o.GetComponent<ToggleSetAnimatorBoolean>() is ToggleSetAnimatorBoolean toggle) shown += $" {toggle.booleanName}={toggle.animator.GetBool(toggle.booleanName)}";
            output.WriteLine(shown);
        }
        output.WriteLine("volume " + AudioListener.volume);
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.objects, so everything made here
    /// belongs to the current scene and is dropped on the next load.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        return o;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// The button object takes the handler's method name. For example, title.OnClickToStage1 gives
    /// "OnClickToStage1", which is the name the click command matches.
    /// </summary>
    static Button Button(Action handler, GameObject parent = null)
    {
        var button = Add<Button>(handler.Method.Name, parent);
        button.onClick.AddListener(handler);
        return button;
    }

    /// <summary>
    /// The clip gets a name so that Play and Stop can print it, as in "play Click".
    /// </summary>
    static AudioSource Audio(GameObject o, string clip)
    {
        var source = o.AddComponent<AudioSource>();
        source.clip = Sound(clip);
        return source;
    }

    static AudioClip Sound(string name) => new AudioClip { name = name };

    /// <summary>
    /// Any scene other than Title and Ending is taken as a stage numbered by its last character:
    /// "Stage3" gives '3' - '0' = 3.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "Title") BuildTitle();
        else if (scene == "Ending") Add<EndRoll>("EndRoll");
        else BuildStage(scene[^1] - '0');
    }

    static void BuildTitle()
    {
        var o = Make("Title");
        var title = o.AddComponent<Title>();
        title.sound1 = Audio(o, "Click").clip;
        title.TitleText = Enumerable.Range(1, 4).Select(i => Make("TitleText" + i)).ToArray();
        title.TitleText[3].SetActive(false);
        title.StageImage = new GameObject[4];
        title.StageImageFrame = new Image[4];
        title.StageNumText = new Text[4];
        title.BestTimeText = new Text[4];
        title.StageButton = new Button[4];
        // The handlers are listed in stage order, so the button under StageImage(i+1) calls
        // OnClickToStage(i+1).
        Action[] toStage = { title.OnClickToStage1, title.OnClickToStage2, title.OnClickToStage3, title.OnClickToStage4 };
        for (int i = 0; i < 4; i++)
        {
            var image = title.StageImage[i] = Make("StageImage" + (i + 1));
            title.StageImageFrame[i] = Add<Image>("Frame" + (i + 1), image);
            title.StageNumText[i] = Add<Text>("StageNum" + (i + 1), image);
            title.StageNumText[i].text = "STAGE " + (i + 1);
            title.BestTimeText[i] = Add<Text>("BestTime" + (i + 1), image);
            title.StageButton[i] = Button(toStage[i], image);
            // Hiding the image also hides its frame, texts and button, since activeInHierarchy
            // checks every parent.
            image.SetActive(false);
        }
        Add<VolumeSlider>("VolumeSlider");
        var toggle = Add<ToggleSetAnimatorBoolean>("Toggle");
        // The Animator is added by hand so the toggle has one to set and Look can read its Open
        // value.
        toggle.animator = toggle.gameObject.AddComponent<Animator>();
        toggle.booleanName = "Open";
    }

    /// <summary>
    /// n runs from 1 to 4. next[n - 1] picks the clear panel's button, so stage 1 offers NextStage2
    /// and stage 4 offers ButtonToEnding.
    /// </summary>
    static void BuildStage(int n)
    {
        var manager = Add<GameManager>("GameManager");
        Audio(manager.gameObject, "Music" + n);
        manager.sound1 = Sound("Clear");
        // The goal's tag carries the stage number, so "touch Finish1" finds a goal only in stage
        // 1.
        manager.goals = new[] { Make("Goal", tag: "Finish" + n).AddComponent<Goal>() };
        manager.stageClearUI = Make("StageClearPanel");
        manager.gameOverUI = Make("GameOverPanel");
        Action[] next = { manager.NextStage2, manager.NextStage3, manager.NextStage4, manager.ButtonToEnding };
        Button(next[n - 1], manager.stageClearUI);
        Button(manager.GameRetry, manager.gameOverUI);
        // Hidden panels hide their buttons, so NextStage and GameRetry can't be clicked until
        // something shows the panel.
        manager.stageClearUI.SetActive(false);
        manager.gameOverUI.SetActive(false);
        Button(Add<GameExit>("GameExit").ButtonExit);
        // The GameOver button sits at top level, so it can be clicked at any time during a stage.
        Button(manager.GameOver);
        foreach (var tag in Tags) Make(tag, tag: tag);
        var count = Add<CountText>("Count");
        count.scoreText = count.gameObject.AddComponent<Text>();
        var timer = Add<Timer>("Timer");
        timer.timeText = timer.gameObject.AddComponent<Text>();
        var lap = Add<LapTimer>("LapTimer");
        lap.lapTimeText = lap.gameObject.AddComponent<Text>();
        // The Rigidbody2D lets the physics step move the ball and makes Look print its position.
        // The Player is then wired to the manager, counter and timers built above.
        var ball = Make("Player", tag: "Player");
        ball.AddComponent<Rigidbody2D>();
        var player = ball.AddComponent<Player>();
        player.sound1 = Audio(ball, "Bounce").clip;
        player.myManager = manager;
        player.myCount = count;
        player.myTimer = timer;
        player.myLapTimer = lap;
    }
}
