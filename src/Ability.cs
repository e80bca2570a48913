using System.Collections.Generic;
using System.Linq;

public abstract class Ability<T> : IAbilityBase, IAbility<T> where T : IAbilityNodeX {
	public abstract string Name { get; }
	public abstract string Description { get; }
	public abstract IComparer<T> Comparer { get; }

	protected Ability () {
	}

	/* Accessors exposed by IAbility<T> */
	public abstract IEnumerable<T> Grades { get; }

	public IEnumerable<T> Upgrades (T node)
	{
		var comparer = Comparer;
		// Upgrades are the grades the comparer ranks above the node, and downgrades are those
		// ranked below.
		return Grades.Where (x => comparer.Compare (node, x) < 0);
	}

	public IEnumerable<T> Downgrades (T node)
	{
		var comparer = Comparer;
		return Grades.Where (x => comparer.Compare (node, x) > 0);
	}
}
