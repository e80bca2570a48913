/// <summary>
/// A purchasable item with Buy and a Use that returns a bool.
/// </summary>
public interface IProduct {
    void Buy();
    bool Use();
}
