// The library calls that nothing in the game uses: the ability classes, ThreeButtonGui and
// CallableAdapter, each used as a caller would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Boo.Lang;
using UnityEngine;
using Xunit;

public class LibraryTests
{
	// A 3-grade ability that starts ungraded (a null node ranks below every grade); its comparer
	// answers with the difference of ranks, as a comparer may.
	class Dash : AppliedAbility<IAppliedAbilityNodeX>, IComparer<IAppliedAbilityNodeX>
	{
		/// <summary>
		/// The three grades in rank order; Grades hands out this same array, so the tests can index
		/// it and compare grades by reference.
		/// </summary>
		public readonly Grade[] All;
		/// <summary>
		/// The grades are made after the base constructor because each one needs this ability.
		/// </summary>
		public Dash() : base(null) { All = new[] { new Grade(this, 1), new Grade(this, 2), new Grade(this, 3) }; }
		public override string Name { get { return "Dash"; } }
		public override string Description { get { return "Dash ahead"; } }
		public override IComparer<IAppliedAbilityNodeX> Comparer { get { return this; } }
		public override IEnumerable<IAppliedAbilityNodeX> Grades { get { return All; } }
		public override bool IsEquipped() { return true; }
		public override bool IsAvailable() { return true; }
		static int Rank(IAppliedAbilityNodeX n) { return n == null ? 0 : ((Grade)n).Rank; }
		/// <summary>
		/// Compare(null, All[2]) gives 0 - 3 = -3, so any grade ranks above the starting point.
		/// </summary>
		public int Compare(IAppliedAbilityNodeX a, IAppliedAbilityNodeX b) { return Rank(a) - Rank(b); }
	}

	class Grade : AppliedAbilityNodeX
	{
		public readonly int Rank;
		/// <summary>
		/// Every grade is available until a test clears Available, and only Activate and Deactivate
		/// change Active.
		/// </summary>
		public bool Available = true, Active;
		public Grade(Dash dash, int rank) : base(dash) { Rank = rank; }
		public override string Name { get { return "Dash " + Rank; } }
		public override string Description { get { return ""; } }
		public override bool Activate() { return Active = true; }
		public override bool Deactivate() { Active = false; return true; }
		public override bool IsEquipped() { return true; }
		public override bool IsActive() { return Active; }
		public override bool IsAvailable() { return Available; }
	}

	[Fact]
	public void Ability_upgrades_by_index_and_by_node_to_the_top_and_activates_its_current_grade()
	{
		Dash d = new Dash();
		Grade[] g = d.All;
		// Only rank 1 is below rank 2, so rank 1 is the only downgrade.
		Assert.Equal(new[] { g[0] }, d.Downgrades(g[1]));
		// With no current grade, every rank is above 0, so all three grades count as upgrades.
		Assert.Equal(g, d.Upgrades(null));
		// The upgrade by index reads from Grades, so index 1 is rank 2 and rank 1 is skipped.
		Assert.Same(g[1], d.Upgrade(1));
		Assert.False(d.IsMaxedOut());
		Assert.Same(g[2], d.Upgrade(g[2]));
		Assert.Same(g[2], d.CurrentGrade);
		Assert.True(d.IsMaxedOut());
		// The path starts with the null starting point and adds each grade that was reached, so
		// rank 1 is not in it.
		Assert.Equal(new IAppliedAbilityNodeX[] { null, g[1], g[2] }, d.UpgradePath);
		Assert.True(d.Activate());
		// Only the current grade is activated. The grade that was passed over stays inactive.
		Assert.True(g[2].Active && d.IsActive() && !g[1].Active);
		Assert.True(d.Deactivate());
		Assert.False(d.IsActive());
	}

	[Fact]
	public void Ability_refuses_an_index_out_of_range_a_grade_not_above_and_an_unavailable_grade()
	{
		Dash d = new Dash();
		Grade[] g = d.All;
		// Index 3 is past the end of the three grades.
		Assert.Throws<IndexOutOfRangeException>(() => d.Upgrade(3));
		g[0].Available = false;
		Assert.Contains("not yet available", Assert.Throws<Exception>(() => d.Upgrade(g[0])).Message);
		// The refused upgrade leaves the ability ungraded.
		Assert.Null(d.CurrentGrade);
		d.Upgrade(1);
		Assert.Contains("not found", Assert.Throws<Exception>(() => d.Upgrade(g[1])).Message);
		// The path holds the null start and rank 2, because the refused upgrade added nothing.
		Assert.Equal(2, d.UpgradePath.Count());
	}

	[Fact]
	public void CallableAdapter_calls_the_callback_whatever_the_window_id()
	{
		int calls = 0;
		// Adapt wraps a parameterless callback as a window function, so each call runs the
		// callback once whatever the id.
		GUI.WindowFunction window = CompilerGenerated.CallableAdapter.Adapt(() => calls++);
		window(0);
		window(7);
		Assert.Equal(2, calls);
	}

	/// <summary>
	/// It counts its calls and ignores the arguments.
	/// </summary>
	class Counter : ICallable
	{
		public int Count;
		public object Call(object[] args) { Count++; return null; }
	}

	class Menu : MonoBehaviour
	{
		public ThreeButtonGui Gui;
		void OnGUI() { Gui.Draw(); }
	}

	/// <summary>
	/// The body runs through Game.Isolated, which finds it by this test's name followed by "_".
	/// </summary>
	[Fact] public void ThreeButtonGui_shows_the_scores_and_runs_only_the_tapped_buttons_action() { Game.Isolated(typeof(LibraryTests), nameof(ThreeButtonGui_)); }
	static void ThreeButtonGui_()
	{
		Game.Start();
		// The high score is set before the menu first draws, so the label shows 7.
		GameObject.Find("Player").GetComponent<PlayerStatistics>().Total.HighScore = 7;
		Counter play = new Counter(), left = new Counter(), right = new Counter();
		new GameObject("Menu").AddComponent<Menu>().Gui = new ThreeButtonGui(new GUISkin()) {
			PrimaryButtonText = "PLAY", LeftSecondaryButtonText = "SHOP", RightSecondaryButtonText = "TROPHIES",
			OnPrimaryButtonPressed = play, OnLeftSecondaryButtonPressed = left, OnRightSecondaryButtonPressed = right };
		// The wait lets OnGUI run before show lists what is on screen.
		string shown = Game.Do("wait 0.1\nshow");
		Assert.Contains("\"HI SCORE: 7\"", shown);
		Assert.Contains("\"LAST SCORE: 0\"", shown);
		// Skip(1) drops the whole match and keeps x, y, width and height. For "[400,300 200x50]"
		// the tap goes to 500,325, the middle of the button.
		int[] r = Regex.Match(shown, @"button \[(\d+),(\d+) (\d+)x(\d+)\] ""PLAY""").Groups.Values.Skip(1).Select(x => int.Parse(x.Value)).ToArray();
		Game.Do("tap " + (r[0] + r[2] / 2) + " " + (r[1] + r[3] / 2));
		Assert.Equal(new[] { 1, 0, 0 }, new[] { play.Count, left.Count, right.Count });
	}
}
