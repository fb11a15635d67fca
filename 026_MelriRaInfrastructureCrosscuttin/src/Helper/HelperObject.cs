namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// Null tests usable as extension methods on any object.
    /// </summary>
    public static class HelperObject
    {
        public static bool IsNull(this object objeto) => objeto == null;

        public static bool IsNotNull(this object objeto) => objeto != null;
    }
}
