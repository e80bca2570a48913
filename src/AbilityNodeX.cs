/// <summary>
/// Abstract base whose subclasses supply each ability node's name and description.
/// </summary>
public abstract class AbilityNodeX : IAbilityBase, IAbilityNodeX {

    protected AbilityNodeX() { }
    
    public abstract string Name { get; }
	public abstract string Description { get; }
}
