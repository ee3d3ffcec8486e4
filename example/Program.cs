using System;
using TordeTra.Collections;
using TordeTra.Graphs;
using TordeTra.Graphs.Pathfinding;
using UnityEngine;

/// <summary>
/// Uses the TordeTra library as a caller would and prints what comes back, then plays the engine's
/// part for the Unity components.
/// </summary>
internal static class Program
{
	private static void Main()
	{
		Library();
		InputField();
		Dropdown();
	}

	private static void Library()
	{
		var grid2 = new Grid2D<string>();
		grid2[0, 0] = "a";
		grid2[3, -2] = "b";
		grid2[new Coordinates2(-1, 5)] = "c";
		Console.WriteLine("Grid2D filled:  " + grid2);
		grid2.RemoveValue(3, -2);
		Console.WriteLine("Grid2D removed (3, -2):  " + grid2);
		foreach (var cell in grid2)
		{
			Console.WriteLine("  ({0}, {1}) = {2}", cell.Key.X, cell.Key.Y, cell.Value);
		}

		var grid3 = new Grid3D<string>();
		grid3[1, 2, 3] = "x";
		grid3[-4, 0, 7] = "y";
		grid3[new Coordinates3(2, -6, 0)] = "z";
		Console.WriteLine("Grid3D filled:  " + grid3);
		grid3.RemoveValue(-4, 0, 7);
		Console.WriteLine("Grid3D removed (-4, 0, 7):  " + grid3);

		var queue = new PriorityQueue<int, string>();
		queue.Enqueue(5, "five");
		queue.Enqueue(1, "one");
		queue.Enqueue(9, "nine");
		queue.Enqueue(3, "three");
		queue.Enqueue(7, "seven");
		queue.UpdatePriority("nine", 0);
		queue.Remove("three");
		Console.Write("PriorityQueue (nine moved to 0, three removed) dequeues:");
		while (queue.Count > 0)
		{
			Console.Write(" " + queue.Dequeue());
		}
		Console.WriteLine();

		PathfindingTest<Tile, Room> isFree = node => !node.Contents.Occupied && node.Position.DistanceTo(new Tile(0, 0)) < 10;
		var room = new Room();
		var node = new PathfindingNode<Tile, Room>(new Tile(3, 4), room);
		Console.WriteLine("PathfindingTest on a free node at distance 5: " + isFree(node));
		room.MakeOccupied();
		Console.WriteLine("PathfindingTest on the same node, occupied: " + isFree(node));
	}

	private static void InputField()
	{
		Console.WriteLine();
		Console.WriteLine("ValidatedInputField: auto tests 'at least 3 characters' and 'letters only', manual test 'not admin', characterLimit 8");
		var scene = new InputFieldScene(true, true);
		Engine.RunFrame();
		Console.WriteLine("Frame 1, Start: " + scene.Report());
		scene.Field.Type("Bo");
		Console.WriteLine("Typed 'Bo': " + scene.Report());
		scene.Field.Type("b");
		Console.WriteLine("Typed 'b': " + scene.Report());
		scene.Field.text = "admin";
		Console.WriteLine("Set 'admin': " + scene.Report());
		scene.Field.UpdateManualValidity();
		Console.WriteLine("UpdateManualValidity: " + scene.Report());
		scene.Field.Type("istrator");
		Console.WriteLine("Typed 'istrator': " + scene.Report());
		scene.Field.text = "Bob7";
		Console.WriteLine("Set 'Bob7': " + scene.Report());
		Engine.RunFrame();
		Console.WriteLine("Frame 2: " + scene.Report());
	}

	private static void Dropdown()
	{
		Console.WriteLine();
		Console.WriteLine("MultiSelectDropdown: starting options Red, Green, Blue; default caption 'Pick colours'");
		var scene = new DropdownScene("Red", "Green", "Blue");
		Engine.RunFrame();
		Console.WriteLine("Awake: " + scene.Report());
		scene.Option(2).Selected = true;
		scene.Option(0).Selected = true;
		Console.WriteLine("Selected Blue, then Red: " + scene.Report());
		scene.Option(2).Selected = false;
		Console.WriteLine("Deselected Blue: " + scene.Report());
		scene.Dropdown.AddOption("Teal");
		Console.WriteLine("AddOption Teal: " + scene.Report());

		scene.PointerEnter(scene.Dropdown);
		scene.Click();
		Console.WriteLine("Pointer enters, click: " + scene.Report());
		scene.PointerExit(scene.Dropdown);
		scene.PointerEnter(scene.Option(1));
		scene.Scroll(scene.Option(1), -2.5f);
		Console.WriteLine("Pointer onto Green, wheel turn -2.5: ScrollRect at " + scene.ScrollRect.scrollPosition);
		scene.PressMouse();
		Console.WriteLine("Mouse press over Green: " + scene.Report());
		scene.PointerExit(scene.Option(1));
		scene.PressMouse();
		Console.WriteLine("Pointer leaves, mouse press: " + scene.Report());
		scene.Click();
		Console.WriteLine("Click: " + scene.Report());
		scene.Dropdown.OnCancel(null);
		Console.WriteLine("Cancel: " + scene.Report());
		scene.Dropdown.interactable = false;
		scene.Click();
		Console.WriteLine("Not interactable, click: " + scene.Report());

		scene.Dropdown.SetOptions(new[] { "Small", "Large" });
		Console.WriteLine("SetOptions Small, Large: " + scene.Report());
		scene.Dropdown.ClearOptions();
		Console.WriteLine("ClearOptions: " + scene.Report());
	}

	/// <summary>
	/// The caller's own position type.
	/// </summary>
	private sealed class Tile : IPosition<Tile>
	{
		private readonly int x;
		private readonly int y;

		public Tile(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public float DistanceTo(Tile other)
		{
			return (float)Math.Sqrt((x - other.x) * (x - other.x) + (y - other.y) * (y - other.y));
		}

		public bool Equals(Tile other)
		{
			return other != null && x == other.x && y == other.y;
		}

		public Tile DeepCopy()
		{
			return new Tile(x, y);
		}
	}

	/// <summary>
	/// The caller's own node contents type.
	/// </summary>
	private sealed class Room : IPathfindingGraphNodeContents
	{
		public bool Occupied
		{
			get;
			private set;
		}

		public void MakeOccupied()
		{
			Occupied = true;
		}

		public void MakeUnoccupied()
		{
			Occupied = false;
		}

		public void Destroy()
		{
		}
	}
}
