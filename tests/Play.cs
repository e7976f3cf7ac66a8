using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host as a player would: its scenes, its commands and the stand-in's frames.
/// </summary>
static class Play
{
    static Play()
    {
        Program.Start();
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    /// <summary>
    /// The lines that the commands print.
    /// </summary>
    public static string[] Said(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Run(commands);
        Console.SetOut(console);
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Seed 11 makes Level1 start with House, then spawn Triangle, Square, Triangle.
    /// </summary>
    public static void Load(string scene)
    {
        UnityEngine.Random.InitState(11);
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    public static void Click(string name)
    {
        Get<Button>(name).onClick.Invoke();
    }

    public static List<Shape> Shapes()
    {
        return Engine.Objects.Select(o => o.GetComponent<Shape>()).Where(s => s != null && s.shapeInfo != null).ToList();
    }

    public static Shape[,] Grid()
    {
        return Get<BuilderGrid>("Grid").grid;
    }

    /// <summary>
    /// Drags the next drifting shape of that kind onto the world point (x, y).
    /// </summary>
    public static Shape Drag(string kind, float x, float y)
    {
        for (int i = 0; i < 100; i++)
        {
            Shape shape = Shapes().FirstOrDefault(s => s.state == Shape.State.Moving && s.shapeInfo.name == kind && s.transform.position.x < 3);
            if (shape != null)
            {
                Vector3 p = shape.transform.position;
                Run(FormattableString.Invariant($"press {p.x} {p.y}"), "drag 0 -1", FormattableString.Invariant($"release {x} {y}"));
                return shape;
            }
            Run("wait 0.25");
        }
        throw new TimeoutException("no " + kind + " came");
    }

    /// <summary>
    /// Drags a shape of that kind into grid cell 0 to 8 and turns it to the direction.
    /// </summary>
    public static Shape Place(string kind, int cell, Shape.Direction direction)
    {
        Shape shape = Drag(kind, cell % 3 - 1, 2 - cell / 3);
        while (shape.direction != direction)
            Run("click Rotate");
        return shape;
    }

    /// <summary>
    /// Builds the target figure as it stands and confirms it.
    /// </summary>
    public static void BuildTarget()
    {
        ComplexShapeInfo figure = Get<ComplexShapeController>("Target").selectedComplexShape;
        for (int i = 0; i < 9; i++)
            if (figure.shapes[i] != null)
                Place(figure.shapes[i].name, i, (Shape.Direction)figure.directions[i]);
        Run("click Confirm");
    }
}
