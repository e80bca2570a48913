/// <summary>
/// A counter that also holds a second Banked counter with Bank operations.
/// </summary>
public interface IBankableCounter : ICounter {
    ICounter Banked { get; }
    void Bank();
    void Bank(float amount);
}
