using System;

namespace MelriRa.Infrastructure.Crosscutting
{
    /// <summary>
    /// Starts a fluent builder: FluentFactory&lt;T&gt;.Init() gives a new T, built through its
    /// parameterless constructor even when that one is not public.
    /// </summary>
    public static class FluentFactory<T> where T : class
    {
        public static T Init()
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}
