namespace MelriRa.Infrastructure.Crosscutting
{
    /// <summary>
    /// Starts a fluent builder: FluentFactory.Init&lt;T&gt;() gives a new T to chain its setters on.
    /// </summary>
    public static class FluentFactory
    {
        public static T Init<T>() where T : class
        {
            return FluentFactory<T>.Init();
        }
    }
}
