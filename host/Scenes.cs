// The host's part of what Unity's scene and asset files hold: the game's assets and its five
// scenes, with the serialised values and the wiring of buttons and UnityEvents.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These are built once in Register and kept here, so every later load of Level1 reuses the
    /// same asset instances rather than new ones.
    /// </summary>
    static ShapeInfo square;
    static ShapeInfo rectangle;
    static ShapeInfo triangle;
    static ComplexShapeInfo house;
    static ComplexShapeInfo bar;

    public static void Register()
    {
        // The four flags go in the order top, right, bottom, left.
        square = Shape("Square", true, true, true, true);
        rectangle = Shape("Rectangle", true, true, true, true);
        triangle = Shape("Triangle", false, false, true, false);
        // Each tuple fills one of a figure's nine cells with a cell number, a shape and a
        // direction.
        house = Figure("House", (1, triangle, ComplexShapeInfo.Direction.Up), (4, square, ComplexShapeInfo.Direction.Right));
        bar = Figure("Bar", (4, rectangle, ComplexShapeInfo.Direction.Left), (7, square, ComplexShapeInfo.Direction.Right));
        // Scenes are found by these numbers or names; Engine.LoadScene prints a message for any
        // name that isn't registered here.
        Engine.AddScene(0, "Menu", BuildMenu);
        Engine.AddScene(1, "LevelSelect", BuildLevelSelect);
        Engine.AddScene(2, "Level1", BuildLevel1);
        Engine.AddScene(3, "Win", BuildWin);
        Engine.AddScene(4, "End", BuildEnd);
    }

    static ShapeInfo Shape(string name, bool top, bool right, bool bottom, bool left)
    {
        ShapeInfo shape = new ShapeInfo { name = name, top = top, right = right, bottom = bottom, left = left };
        // Each shape gets one sprite named after it. Adding it to Engine.assets lets create,
        // inspect and pick find it by name.
        shape.shapeSprites = new[] { new Sprite { name = name } };
        Engine.assets.Add(shape);
        return shape;
    }

    static ComplexShapeInfo Figure(string name, params (int cell, ShapeInfo shape, ComplexShapeInfo.Direction direction)[] cells)
    {
        // Cells not named keep a null shape and the enum's default direction.
        ComplexShapeInfo figure = new ComplexShapeInfo { name = name, shapes = new ShapeInfo[9], directions = new ComplexShapeInfo.Direction[9] };
        foreach ((int cell, ShapeInfo shape, ComplexShapeInfo.Direction direction) in cells)
        {
            figure.shapes[cell] = shape;
            figure.directions[cell] = direction;
        }
        Engine.assets.Add(figure);
        return figure;
    }

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        // The parent is set before localPosition, so x and y are relative to the parent; without a
        // parent the object is a root.
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
    {
        return Make(name, x, y).AddComponent<T>();
    }

    static void Button(string name, UnityAction onClick, GameObject parent = null)
    {
        // The button sits at 0, 0 and is found by name by the host's click command.
        Make(name, 0, 0, parent).AddComponent<Button>().onClick.AddListener(onClick);
    }

    /// <summary>
    /// Listeners are added in argument order.
    /// </summary>
    static UnityEvent Event(params UnityAction[] calls)
    {
        UnityEvent e = new UnityEvent();
        foreach (UnityAction call in calls)
            e.AddListener(call);
        return e;
    }

    /// <summary>
    /// Sets a private serialised field, as a scene file does.
    /// </summary>
    static void Set(object script, string field, object value)
    {
        // The field must be a non-public instance field that GetField can see on the script's
        // type; private fields of a base type are not found, and then GetField gives null and
        // SetValue throws.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    static void BuildMenu()
    {
        Menu menu = Add<Menu>("Menu");
        menu.black = Make("Black");
        menu.gredits = Make("CreditsPanel");
        // The Back button is a child of the credits panel, so it is active in the hierarchy only
        // while the panel is.
        Button("BackCredits", menu.BackGredits, menu.gredits);
        Button("Play", menu.Play);
        Button("Credits", menu.Gredits);
        Add<ShapeMover>("Cloud", -8, 3).speed = 1;
    }

    static void BuildLevelSelect()
    {
        LevelSelect levelSelect = Add<LevelSelect>("LevelSelect");
        levelSelect.loading = Make("Loading");
        Button("Level1", () => levelSelect.LoadLevel("Level1"));
        Button("Back", levelSelect.Back);
    }

    static void BuildLevel1()
    {
        // The tag lets Camera.main find this camera. It is the only camera built, so press, drag
        // and release work only in Level1.
        Add<Camera>("Main Camera").tag = "MainCamera";
        BackgroundMoveScript background = Add<BackgroundMoveScript>("Background");
        background.scrollSpeed = 1;
        background.scrollOffset = 10;
        ShapeSpawner spawner = Add<ShapeSpawner>("Spawner", -8, -3);
        spawner.shapes = new[] { square, rectangle, triangle };
        spawner.timeBetweenShapes = 2;
        BuilderGrid grid = Add<BuilderGrid>("Grid", -1, 2);
        // This makes a 3 × 3 grid of 1 × 1 squares at (-1, 2).
        grid.gridWidth = grid.gridHeight = 3;
        grid.gridSquareWidth = grid.gridSquareHeight = 1;
        GameObject shapeTool = Make("ShapeTool");
        // These three buttons get no listener here.
        foreach (string name in new[] { "Rotate", "Confirm", "Drop" })
            Make(name, 0, 0, shapeTool).AddComponent<Button>();
        ShapeDrag drag = Add<ShapeDrag>("Drag");
        Set(drag, "objectTag", "CanPickup");
        // Mask 1 is bit 0 only, so only objects on layer 0 pass the point tests.
        Set(drag, "interactableLayers", (LayerMask)1);
        Set(drag, "shapeTool", shapeTool);
        Set(drag, "bg", grid);
        ComplexShapeController target = Add<ComplexShapeController>("Target");
        target.complexShapes = new[] { house, bar };
        target.bg = grid;
        target.complexShapePreviewParent = Make("Preview", 4, 3).transform;
        target.shapeScale = 0.5f;
        target.dimensions = new Vector2(0.6f, 0.6f);
        // Placing a shape calls CompareShapes.
        drag.OnPlaceShape = Event(target.CompareShapes);
        Button("Clear", grid.ClearGrid);
        Text scoreText = Add<Text>("Score");
        ScoreScript score = scoreText.gameObject.AddComponent<ScoreScript>();
        score.preText = "Score: ";
        score.postText = " / 3";
        score.scoreText = scoreText;
        score.scoreToWin = 3;
        score.sceneIndex = 3;
        // On completion, the listeners run in this order: the score goes up first, then the grid
        // is assembled and reset, and then GetNewComplexShape runs.
        target.OnComplete = Event(score.IncreaseScore, grid.AssembleShape, grid.ResetGrid, target.GetNewComplexShape);
        // pause starts null because the Continue lambda below captures the variable, not its
        // value; it is assigned before any click can run the lambda.
        PanelOpen pause = null;
        GameObject timer = Make("Timer");
        timer.AddComponent<Text>();
        CountdownTimer countdown = timer.AddComponent<CountdownTimer>();
        Set(countdown, "timer", 60f);
        countdown.gameOver = Make("GameOver");
        // Continue is a child of the game-over object, so it is active in the hierarchy only while
        // that object is.
        Button("Continue", () => pause.LoadMenu("End"), countdown.gameOver);
        pause = Add<PanelOpen>("Pause");
        pause.panel = Make("PausePanel");
        Button("Resume", pause.Resume, pause.panel);
        Button("Quit", () => pause.LoadMenu("Menu"), pause.panel);
        pause.black = Make("Black");
        pause.timer = timer;
        Add<GameManager>("GameManager");
        Add<SetCountDown>("CountDown");
    }

    static void BuildWin()
    {
        Winscreen winscreen = Add<Winscreen>("Winscreen");
        winscreen.black = Make("Black");
        winscreen.loading = Make("Loading");
        Button("Menu", () => winscreen.LoadMenu("Menu"));
    }

    static void BuildEnd()
    {
        EndManager endManager = Add<EndManager>("EndManager");
        endManager.black = Make("Black");
        endManager.loading = Make("Loading");
        Button("Retry", () => endManager.LoadLevel("Level1"));
        Button("Menu", () => endManager.LoadLevel("Menu"));
    }
}
