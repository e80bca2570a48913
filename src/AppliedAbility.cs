using System.Collections.Generic;
using System.Linq;

public abstract class AppliedAbility<T> : Ability<T>, IAppliedAbilityBase, IAppliedAbility<T> where T : IAppliedAbilityNodeX {

	private ICollection<T> upgradePath;

	public AppliedAbility(T initialNode) {
		// The path always starts with one node, so CurrentGrade can always return a last element.
		upgradePath = new List<T> { initialNode };
	}

	/// <summary>
	///     Whether or not the character can have and use this ability.
	/// </summary>
	public abstract bool IsEquipped();

	/// <summary>
	///     Whether or not the character can yet use this ability.
	/// </summary>
	public abstract bool IsAvailable();

    /// <summary>
    ///     Activates the ability. That is, the ability can now be wielded
	///		by the current character.
    /// </summary>
    public virtual bool Activate() { return CurrentGrade.Activate(); }

    /// <summary>
    ///     Deactivates the ability. That is, the ability can no longer be wielded
	///		by the current character.
    /// </summary>
    public virtual bool Deactivate() { return CurrentGrade.Deactivate(); }

    /// <summary>
    ///     Returns whether or not the current grade of the ability is active.
    /// </summary>
    public bool IsActive () { return CurrentGrade.IsActive(); }

    /// <summary>
    ///     Returns an upgraded node. Different upgrades may result
    ///     in different behaviour and effects of the ability,
    ///     depending on implementation.
    /// </summary>
    /// <param name="upgradeIndex">Upgrade index.</param>
    public T Upgrade (int upgradeIndex = 0)
	{
	    var availableUpgrades = Upgrades(CurrentGrade);
	    // Valid indices run from 0 to count-1. When no upgrades remain, any index throws.
	    if (upgradeIndex < 0 || upgradeIndex > availableUpgrades.Count() - 1) {
	        throw new System.IndexOutOfRangeException();
	    }
	    return ApplyUpgrade(availableUpgrades.ElementAt(upgradeIndex));
	}

	/// <summary>
	///     Returns the specific upgrade, so long as it is available at this
	///		point in the upgrade path.
	/// </summary>
	/// <param name="upgrade">The upgrade to apply.</param>
	/// <returns>The upgraded node.</returns>
	public T Upgrade (T upgrade)
	{
	    var comparer = Comparer;
	    // The upgrade must match exactly one available grade under the comparer. More than one
	    // match makes SingleOrDefault throw.
	    if (Upgrades(CurrentGrade).SingleOrDefault(x => comparer.Compare(x, upgrade) == 0) != null) {
	        return ApplyUpgrade(upgrade);
	    }
	    else {
	        throw new System.Exception("Upgrade not found in set of available upgrades");
	    }
	}

    /// <summary>
    ///     Applies the upgrade of the ability.
    /// </summary>
    /// <param name="upgrade">Upgrade to apply.</param>
    private T ApplyUpgrade (T upgrade)
	{
	    // Availability is checked before the path changes, so a rejected upgrade leaves
	    // CurrentGrade as it was.
	    if (!upgrade.IsAvailable()) {
	        throw new System.Exception("Cannot apply upgrade as it is not yet available");
	    }
		
	    CurrentGrade = upgrade;
	    return upgrade;
	}

	/// <summary>
	/// Determines whether this instance is maxed out.
	/// </summary>
	/// <returns><c>true</c> if this instance is maxed out; otherwise, <c>false</c>.</returns>
	public bool IsMaxedOut ()
	{
		return CurrentGrade.IsMaxedOut();
	}

    /// <summary>
    ///     Gets the upgraded ability nodes that have been applied.
    /// </summary>
    public IEnumerable<T> UpgradePath { get { return upgradePath; } }

    /// <summary>
    ///     The last ability node to have been applied.
    /// </summary>
    public T CurrentGrade {
		get { return upgradePath.Last(); }
		// Setting appends instead of replacing, so UpgradePath keeps every applied grade in order
		// and CurrentGrade is the newest.
		private set { upgradePath.Add(value); }
	}
}
