using System;

namespace MelriRa.Infrastructure.Crosscutting.Helper.HelperSwitch
{
    /// <summary>
    /// A switch on the type of an object: Do runs the first case whose type the object is, or the
    /// Default case, which matches anything, null included.
    /// </summary>
    public static class TypeSwitch
    {
        public class CaseInfo
        {
            public bool IsDefault { get; set; }
            public Type Target { get; set; }
            public Action<object> Action { get; set; }
        }

        public static void Do(object source, params CaseInfo[] cases)
        {
            foreach (var entry in cases)
            {
                if (entry.IsDefault || (source != null && entry.Target.IsInstanceOfType(source)))
                {
                    entry.Action(source);
                    return;
                }
            }
        }

        public static CaseInfo Case<T>(Action action)
        {
            return new CaseInfo { Target = typeof(T), Action = x => action() };
        }

        public static CaseInfo Case<T>(Action<T> action)
        {
            return new CaseInfo { Target = typeof(T), Action = x => action((T)x) };
        }

        public static CaseInfo Default(Action action)
        {
            return new CaseInfo { IsDefault = true, Action = x => action() };
        }
    }
}
