/*
 * Adds runtime state to abilities: activation and status checks, a current grade, an upgrade path,
 * and an upgrade chosen by index (default 0) or by node.
 */
using System.Collections.Generic;

public interface IAppliedAbilityBase {
    bool Activate();
    bool Deactivate();

    bool IsEquipped();
    bool IsActive();
    bool IsMaxedOut();
    bool IsAvailable();
}

public interface IAppliedAbilityNodeX : IAbilityNodeX, IAppliedAbilityBase { }

public interface IAppliedAbility<T> : IAbilityBase, IAppliedAbilityBase, IAbility<T> where T : IAppliedAbilityNodeX {
    IEnumerable<T> UpgradePath { get; }
    T CurrentGrade { get; }

    T Upgrade(int upgradeIndex = 0);
    T Upgrade(T upgrade);
}
