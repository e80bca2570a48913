using System.Linq;

public abstract class AppliedAbilityNodeX : AbilityNodeX, IAppliedAbilityBase, IAppliedAbilityNodeX {

    /// <summary>
    /// This is the owning ability, used to find the grades ranked above this node.
    /// </summary>
    private IAppliedAbility<IAppliedAbilityNodeX> Ability;

    public AppliedAbilityNodeX (IAppliedAbility<IAppliedAbilityNodeX> ability) {
        this.Ability = ability;
    }

    /// <summary>
    ///     Activates the ability. That is, the ability can now be wielded
	///		by the current character.
    /// </summary>
    public abstract bool Activate();

    /// <summary>
    ///     Deactivates the ability. That is, the ability can no longer be wielded
	///		by the current character.
    /// </summary>
    public abstract bool Deactivate();

    /// <summary>
    ///     Whether or not the character can have and use this ability.
    /// </summary>
    public abstract bool IsEquipped();

    /// <summary>
    ///     Whether or not the ability is yet active and can be used for its intended effect.
    /// </summary>
    public abstract bool IsActive();

    /// <summary>
    ///     Whether or not the character can yet use this ability.
    /// </summary>
    public abstract bool IsAvailable();

	/// <summary>
	/// Determines whether this instance is maxed out.
	/// </summary>
	/// <returns><c>true</c> if this instance is maxed out; otherwise, <c>false</c>.</returns>
	public bool IsMaxedOut ()
	{
		// The node is maxed out when the owner's comparer ranks no grade above it. For example,
		// with grades ranked 1, 2 and 3, only grade 3 is maxed out. Each call enumerates all of
		// the owner's grades.
		return Ability.Upgrades(this).Count() == 0;
	}
}
