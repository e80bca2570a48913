/*
 * Declares named, described abilities whose nodes of type T can be listed, ordered by a comparer,
 * and stepped up or down from a given node.
 */
using System.Collections.Generic;

public interface IAbilityBase {
    string Name { get; }
    string Description { get; }
}

public interface IAbilityNodeX : IAbilityBase { }

public interface IAbility<T> : IAbilityBase where T : IAbilityNodeX {
    IComparer<T> Comparer { get; }
    IEnumerable<T> Grades { get; }

    IEnumerable<T> Upgrades(T node);
    IEnumerable<T> Downgrades(T node);
}
