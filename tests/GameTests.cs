/*
 * Plays the game end to end through Play. Each test loads a scene and advances it with host
 * commands such as wait, click, key, send, press, drag and release. It then checks objects found
 * by name, the builder grid, the score, the timer text and Time.timeScale. All tests share one
 * engine and one running program, so each test starts by loading its own scene. Timed checks
 * bracket an event with one wait just before it and one just after.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void MenuHidesBlackOpensCreditsAndPlays()
    {
        Load("Menu");
        Run("wait 1");
        Assert.NotNull(Find("Black"));
        Run("wait 0.1");
        Assert.Null(Find("Black"));
        // The cloud's x is compared to one decimal place, 1.1 seconds after the menu loads.
        Assert.Equal(-6.9f, Find("Cloud").transform.position.x, 1);
        Run("click Credits");
        Assert.NotNull(Find("CreditsPanel"));
        Run("click BackCredits");
        Assert.Null(Find("CreditsPanel"));
        // Thirteen more seconds, 14.1 in all, are enough for the cloud to be gone.
        Run("wait 13");
        Assert.Null(Find("Cloud"));
        Run("click Play");
        Assert.NotNull(Find("LevelSelect"));
    }

    [Fact]
    public void LevelSelectShowsLoadingAndLoadsLevelOrMenu()
    {
        Load("LevelSelect");
        Assert.Null(Find("Loading"));
        // Click invokes the button's onClick directly, so the Loading object is there before any
        // frame runs.
        Click("Level1");
        Assert.NotNull(Find("Loading"));
        // One frame is enough for the Grid of the new scene to be found, because a scene load
        // lands at the end of the frame.
        Engine.Frame();
        Assert.NotNull(Find("Grid"));
        Load("LevelSelect");
        Run("click Back");
        Assert.NotNull(Find("Menu"));
    }

    [Fact]
    public void ConveyorSpawnsEveryTwoSecondsNeverTheSameTwiceAndDropsPastFive()
    {
        Load("Level1");
        // Load has already run two frames. There is no shape by 1.9 s and exactly one by 2.1 s, at
        // x = -8 to the nearest whole unit.
        Run("wait 1.9");
        Assert.Empty(Shapes());
        Run("wait 0.2");
        Shape first = Assert.Single(Shapes());
        Assert.Equal("CanPickup", first.tag);
        Assert.Equal(-8f, first.transform.position.x, 0);
        // At 8.1 s the spawns at 2, 4, 6 and 8 s give four shapes, and no two neighbouring spawns
        // share a kind.
        Run("wait 6");
        string[] kinds = Shapes().Select(s => s.shapeInfo.name).ToArray();
        Assert.Equal(4, kinds.Length);
        for (int i = 1; i < kinds.Length; i++)
            Assert.NotEqual(kinds[i - 1], kinds[i]);
        // At 9.1 s the first shape, spawned at 2 s, has been removed.
        Run("wait 1");
        Assert.DoesNotContain(first, Shapes());
        ShapeSpawner spawner = Get<ShapeSpawner>("Spawner");
        // With both entries set to the same ShapeInfo, no other kind exists. The wait runs on a
        // task with a ten-second limit, so a spawner that kept looking for a different kind fails
        // the test instead of hanging it.
        spawner.shapes = new[] { spawner.shapes[0], spawner.shapes[0] };
        List<Shape> earlier = Shapes();
        Assert.True(Task.Run(() => Run("wait 4")).Wait(10000));
        // From 9.1 to 13.1 s the spawns at 10 and 12 s add exactly two shapes, both of the one
        // remaining kind.
        Assert.Equal(new[] { spawner.shapes[0], spawner.shapes[0] }, Shapes().Except(earlier).Select(s => s.shapeInfo));
    }

    [Fact]
    public void DraggedShapeTakesAFreeCellAndFallsElsewhere()
    {
        Load("Level1");
        // World point (0, 2) is grid [1, 0]. Place maps cell n to x = n % 3 - 1 and y = 2 - n / 3,
        // and the array is indexed by column, then row, so cell 1 gives (0, 2) and [1, 0].
        Shape triangle = Drag("Triangle", 0, 2);
        Assert.Same(triangle, Grid()[1, 0]);
        Assert.Equal(Shape.State.Rotating, triangle.state);
        Assert.NotNull(Find("Rotate"));
        Assert.NotNull(Find("Confirm"));
        Assert.NotNull(Find("Drop"));
        // x = -5 lies off the grid, so the square drops. A second triangle released on the taken
        // cell drops too, and the first triangle keeps the cell.
        Shape offGrid = Drag("Square", -5, 0);
        Assert.Equal(Shape.State.Drop, offGrid.state);
        Shape onTaken = Drag("Triangle", 0, 2);
        Assert.Equal(Shape.State.Drop, onTaken.state);
        Assert.Same(triangle, Grid()[1, 0]);
        Assert.Null(Grid()[0, 0]);
        // Five seconds later both dropped shapes have left the scene.
        Run("wait 5");
        Assert.DoesNotContain(offGrid, Shapes());
        Assert.DoesNotContain(onTaken, Shapes());
    }

    [Fact]
    public void ShapeToolRotatesClockwiseConfirmsAndDrops()
    {
        Load("Level1");
        Shape triangle = Drag("Triangle", 0, 2);
        // The four Rotate clicks end at Right, so a freshly dragged shape starts at Right. After
        // each click the z angle equals (int)direction * 90.
        Shape.Direction[] turns = { Shape.Direction.Down, Shape.Direction.Left, Shape.Direction.Up, Shape.Direction.Right };
        foreach (Shape.Direction direction in turns)
        {
            Run("click Rotate");
            Assert.Equal(direction, triangle.direction);
            Assert.Equal((int)direction * 90, triangle.transform.rotation.eulerAngles.z, 1);
        }
        // Confirm sets the triangle to Placed and hides the tool.
        Run("click Confirm");
        Assert.Equal(Shape.State.Placed, triangle.state);
        Assert.Null(Find("Rotate"));
        Shape square = Drag("Square", 0, 1);
        // The square goes to cell 4, grid [1, 1], and is rotated, then dropped. This frees its
        // cell but leaves the confirmed triangle in place, and a second later the square is below
        // y = -2.
        Run("click Rotate", "click Drop");
        Assert.Equal(Shape.State.Drop, square.state);
        Assert.Null(Grid()[1, 1]);
        Assert.Same(triangle, Grid()[1, 0]);
        Run("wait 1");
        Assert.True(square.transform.position.y < -2);
    }

    [Fact]
    public void BuildingTheTargetScoresCarriesItOffAndPicksAnother()
    {
        Load("Level1");
        ComplexShapeController target = Get<ComplexShapeController>("Target");
        // Seed 11 from Load makes the first target House. Its preview has a triangle at (1, 0)
        // turned to 90 degrees and no sprite at (0, 0).
        ComplexShapeInfo house = target.selectedComplexShape;
        Assert.Equal("House", house.name);
        SpriteRenderer roof = Get<SpriteRenderer>("PreviewShape_(1, 0)");
        Assert.Equal("Triangle", roof.sprite.name);
        Assert.Equal(90, roof.transform.rotation.eulerAngles.z, 1);
        Assert.Null(Get<SpriteRenderer>("PreviewShape_(0, 0)").sprite);
        // A triangle Up in cell 1 and a square in cell 4 complete House. Confirming scores 1 of 3,
        // parents the pieces to a dropping Shape, empties the grid and picks a new target with a
        // Rectangle at (1, 1).
        Shape triangle = Place("Triangle", 1, Shape.Direction.Up);
        Place("Square", 4, Shape.Direction.Right);
        Run("click Confirm");
        Assert.Equal(1, Get<ScoreScript>("Score").GetScore());
        Assert.Equal("Score: 1 / 3", Get<UnityEngine.UI.Text>("Score").text);
        Assert.Equal(Shape.State.Drop, triangle.transform.parent.GetComponent<Shape>().state);
        Assert.All(Grid().Cast<Shape>(), Assert.Null);
        Assert.NotSame(house, target.selectedComplexShape);
        Assert.Equal("Rectangle", Get<SpriteRenderer>("PreviewShape_(1, 1)").sprite.name);
        ComplexShapeInfo bar = target.selectedComplexShape;
        // With both entries set to bar, the next pick can only be bar. The ten-second limit makes
        // a picker that kept looking for a different figure fail the test instead of hanging it.
        target.complexShapes = new[] { bar, bar };
        Assert.True(Task.Run(BuildTarget).Wait(10000));
        Assert.Equal(2, Get<ScoreScript>("Score").GetScore());
        Assert.Same(bar, target.selectedComplexShape);
    }

    [Fact]
    public void TargetNeedsEveryShapeInItsDirectionButASquareInAny()
    {
        Load("Level1");
        // These four confirms show what a match needs. A triangle turned Left scores nothing, and
        // a triangle alone scores nothing. The triangle left from that failed confirm stays on the
        // grid, and adding squares at 3 and 4 still fails with the extra square in cell 3. A
        // triangle Up with its square turned Left scores, so a square's direction is not checked.
        Place("Triangle", 1, Shape.Direction.Left);
        Place("Square", 4, Shape.Direction.Right);
        Run("click Confirm");
        Assert.Equal(0, Get<ScoreScript>("Score").GetScore());
        Run("click Clear");
        Place("Triangle", 1, Shape.Direction.Up);
        Run("click Confirm");
        Assert.Equal(0, Get<ScoreScript>("Score").GetScore());
        Place("Square", 3, Shape.Direction.Right);
        Place("Square", 4, Shape.Direction.Right);
        Run("click Confirm");
        Assert.Equal(0, Get<ScoreScript>("Score").GetScore());
        Run("click Clear");
        Place("Triangle", 1, Shape.Direction.Up);
        Place("Square", 4, Shape.Direction.Left);
        Run("click Confirm");
        Assert.Equal(1, Get<ScoreScript>("Score").GetScore());
    }

    [Fact]
    public void ClearDropsEveryPlacedShape()
    {
        Load("Level1");
        // (-1, 2) is cell 0, grid [0, 0], and (1, 0) is cell 8, grid [2, 2]. Clear drops both
        // without any Confirm.
        Shape triangle = Drag("Triangle", -1, 2);
        Shape square = Drag("Square", 1, 0);
        Run("click Clear");
        Assert.Equal(Shape.State.Drop, triangle.state);
        Assert.Equal(Shape.State.Drop, square.state);
        Assert.All(Grid().Cast<Shape>(), Assert.Null);
    }

    [Fact]
    public void ThirdFigureWinsAndWinScreenLeadsToMenu()
    {
        Load("Level1");
        // After two scored figures the level still runs. The third ends it, and the win screen is
        // up within 0.1 s.
        BuildTarget();
        BuildTarget();
        Assert.NotNull(Find("Grid"));
        BuildTarget();
        Run("wait 0.1");
        Assert.NotNull(Find("Winscreen"));
        // The black overlay appears a second later and is gone 0.2 s after that. Menu then leads
        // to the scene with the Cloud.
        Run("wait 1");
        Assert.NotNull(Find("Black"));
        Run("wait 0.2");
        Assert.Null(Find("Black"));
        Run("click Menu");
        Assert.NotNull(Find("Cloud"));
    }

    [Fact]
    public void TimeOutShowsGameOverAndEndRetriesOrLeaves()
    {
        Load("Level1");
        // The timer runs out between 59.9 and 60.1 s. GameOver then shows and time is stopped.
        Run("wait 59.9");
        Assert.Null(Find("GameOver"));
        Run("wait 0.2");
        Assert.NotNull(Find("GameOver"));
        Assert.Equal(0, Time.timeScale);
        // After Continue and 1.3 s the black overlay is gone, and Retry reloads a level with a
        // Grid. The End scene's Menu button leads back to the menu scene.
        Run("click Continue");
        Run("wait 1.3");
        Assert.Null(Find("Black"));
        Run("click Retry");
        Assert.NotNull(Find("Grid"));
        Load("End");
        Run("click Menu");
        Assert.NotNull(Find("Cloud"));
    }

    [Fact]
    public void EscapePausesUntilResumeAndQuitLeaves()
    {
        Load("Level1");
        // The game is paused at 1 s, and unpaused it would have spawned a shape at 2 s. Three
        // paused seconds leave the timer text unchanged and no shapes.
        Run("wait 1", "key Escape");
        Assert.NotNull(Find("PausePanel"));
        Assert.Equal(0, Time.timeScale);
        string shown = Get<UnityEngine.UI.Text>("Timer").text;
        Run("wait 3");
        Assert.Equal(shown, Get<UnityEngine.UI.Text>("Timer").text);
        Assert.Empty(Shapes());
        Run("click Resume");
        Assert.Null(Find("PausePanel"));
        // A second after Resume the timer text has moved on. Escape and then Quit return to the
        // Menu.
        Run("wait 1");
        Assert.NotEqual(shown, Get<UnityEngine.UI.Text>("Timer").text);
        Run("key Escape", "click Quit");
        Assert.NotNull(Find("Menu"));
    }

    [Fact]
    public void BackgroundScrollsAndWrapsEveryOffset()
    {
        Load("Level1");
        Transform background = Find("Background").transform;
        float last = background.position.x;
        int wraps = 0;
        // Over 12 one-second waits, each step is +1 or, on a wrap, -9 (one unit forward and ten
        // back). x stays within [-10, 0], and exactly one wrap happens.
        for (int i = 0; i < 12; i++)
        {
            Run("wait 1");
            float step = background.position.x - last;
            last = background.position.x;
            Assert.True(System.Math.Abs(step - 1) < 0.01 || System.Math.Abs(step + 9) < 0.01, "step " + step);
            if (step < 0)
                wraps++;
            Assert.InRange(last, -10, 0);
        }
        Assert.Equal(1, wraps);
    }

    [Fact]
    public void CountDownAnimationEventSetsCountDownDone()
    {
        Load("Level1");
        // The send command calls SetTheCountDown on the CountDown object, as the animation event
        // would, and that sets the flag on GameManager.
        Run("send CountDown SetTheCountDown");
        Assert.True(Get<GameManager>("GameManager").countDownDone);
    }

    [Fact]
    public void GridCellsRefuseTakenCellsAndHandBackOccupants()
    {
        Load("Level1");
        BuilderGrid grid = Get<BuilderGrid>("Grid");
        Shape a = new GameObject().AddComponent<Shape>();
        Shape b = new GameObject().AddComponent<Shape>();
        Assert.True(grid.AddShape(a, 0, 0));
        // A taken cell refuses AddShape. ReplaceShape puts b in and hands back a.
        Assert.False(grid.AddShape(b, 0, 0));
        Assert.Same(a, grid.ReplaceShape(b, 0, 0));
        Assert.True(grid.AddShape(a, 2, 2));
        // Moving onto [0, 0], now held by b, fails and leaves a at [2, 2]. Moving to the free [1,
        // 1] empties the source cell.
        Assert.False(grid.MoveShape(2, 2, 0, 0));
        Assert.Same(a, grid.grid[2, 2]);
        Assert.True(grid.MoveShape(2, 2, 1, 1));
        Assert.Null(grid.grid[2, 2]);
        Assert.Same(a, grid.grid[1, 1]);
        grid.ResetGrid();
        Assert.All(grid.grid.Cast<Shape>(), Assert.Null);
    }

    [Fact]
    public void UnknownCommandsAndHiddenButtonsAreSaidAndTheGameGoesOn()
    {
        Load("Menu");
        // Each faulty command prints one line, and the next command still runs. BackCredits is not
        // active while the credits panel is closed, and click Play goes on to print the scene it
        // loads.
        Assert.Equal(new[] { "unknown command jump", "no active button BackCredits", "unknown number soon", "Scene: LevelSelect" }, Said("jump", "click BackCredits", "wait soon", "click Play"));
    }
}
