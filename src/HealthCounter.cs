/// <summary>
/// Counter whose Min and Max report 0 and 10; the parameterless constructor starts it at the
/// maximum of 10.
/// </summary>
public class HealthCounter : Counter {

    public HealthCounter()
        : base(MAX_HEALTH)
    { }

    public HealthCounter(float initialValue)
        : base(initialValue)
    { }

    public override float Min() { return MIN_HEALTH; }
    public override float Max() { return MAX_HEALTH; }

    private const float MAX_HEALTH = 10;
    private const float MIN_HEALTH = 0;
}
