/*
 * Checks the host's create, inspect and pick commands for shape assets. CreateFigure makes a
 * ComplexShapeInfo through the create menu and takes its name from the first printed line after
 * "Created ". It then prints the figure's inspector and finds the asset in Engine.assets by that
 * name.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class InspectorTests
{
    static ComplexShapeInfo CreateFigure(out string[] drawn)
    {
        string name = Said("create Complex Shape Info")[0].Substring("Created ".Length);
        drawn = Said("inspect " + name);
        return (ComplexShapeInfo)Engine.assets.Find(a => a.name == name);
    }

    [Fact]
    public void NewAssetsComeFromTheCreateMenuAndANewFigureIsEmpty()
    {
        Assert.StartsWith("Created New Shape Info", Said("create Shape Info")[0]);
        Assert.IsType<ShapeInfo>(Engine.assets.Last());
        ComplexShapeInfo figure = CreateFigure(out string[] drawn);
        Assert.StartsWith("New Complex Shape Info", figure.name);
        // The inspector draws three rows of shape slots 0 to 8, then three rows of direction slots
        // 9 to 17, then three preview rows.
        Assert.Equal(new[] { "0: None | 1: None | 2: None", "3: None | 4: None | 5: None", "6: None | 7: None | 8: None" }, drawn.Take(3));
        Assert.Equal(new[] { "9: Right | 10: Right | 11: Right", "12: Right | 13: Right | 14: Right", "15: Right | 16: Right | 17: Right" }, drawn.Skip(3).Take(3));
        Assert.Equal(Enumerable.Repeat("X | X | X", 3), drawn.Skip(6));
        Assert.Equal(9, figure.shapes.Length);
    }

    [Fact]
    public void PickingAShapeAndDirectionStoresSavesAndPreviewsIt()
    {
        ComplexShapeInfo figure = CreateFigure(out _);
        Said("pick 1 Triangle");
        // Slot 10 is the direction of cell 1 (9 + 1). Each pick prints the redrawn inspector,
        // including the preview and a Saved line.
        string[] drawn = Said("pick 10 Up");
        Assert.Equal("Triangle", figure.shapes[1].name);
        Assert.Equal(ComplexShapeInfo.Direction.Up, figure.directions[1]);
        Assert.Contains("X | Triangle@-180 | X", drawn);
        Assert.Contains("Saved " + figure.name, drawn);
        // An unknown asset name leaves the slot as it was, and None empties it.
        Assert.Contains("unknown asset Roof", Said("pick 1 Roof"));
        Assert.Equal("Triangle", figure.shapes[1].name);
        Said("pick 1 None");
        Assert.Null(figure.shapes[1]);
    }
}
