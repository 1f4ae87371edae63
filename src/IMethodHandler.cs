/// <summary>
/// A contract for receiving a method name with its arguments packed into one string.
/// </summary>
public interface IMethodHandler
{
    void HandleMethod(string methodName, string args);
}
