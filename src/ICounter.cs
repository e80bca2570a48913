/// <summary>
/// A float counter with Min and Max bounds, Reset, Add and Subtract.
/// </summary>
public interface ICounter {
    float Value { get; set; }

    float Min();
    float Max();

    void Reset();
    void Add(float amount);
    void Subtract(float amount);
}
