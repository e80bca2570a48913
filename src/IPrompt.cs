/// <summary>
/// The whole prompt contract is a single Show call.
/// </summary>
public interface IPrompt {
    void Show();
}
