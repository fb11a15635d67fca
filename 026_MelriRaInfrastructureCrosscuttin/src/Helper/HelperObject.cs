namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// Null tests and casts usable as extension methods on any object.
    /// </summary>
    public static class HelperObject
    {
        public static bool IsNull(this object objeto) => objeto == null;

        public static bool IsNotNull(this object objeto) => objeto != null;

        /// <summary>
        /// The object as a T; null (or T's default) when it is not one.
        /// </summary>
        public static T To<T>(this object objeto) => objeto is T valor ? valor : default(T);

        /// <summary>
        /// The value as text; an empty text for null.
        /// </summary>
        public static string ToStringOrEmpty(this object objeto) => objeto?.ToString() ?? string.Empty;

        /// <summary>
        /// True when the object is a T itself, not a class derived from it; false for null.
        /// </summary>
        public static bool IsExactlyObject<T>(this object objeto) => objeto != null && objeto.GetType() == typeof(T);

        public static bool Is<T>(this object objeto) => objeto is T;

        /// <summary>
        /// Runs the action on the object when it is a T; does nothing otherwise.
        /// </summary>
        public static void ToDo<T>(this object objeto, System.Action<T> acao)
        {
            if (objeto is T valor)
                acao(valor);
        }

        /// <summary>
        /// Runs the action on the object of its own type when it is not null, as in
        /// (passo as MtPassoGarcom).ToDo(garcom => ...).
        /// </summary>
        public static void ToDo<T>(this T objeto, System.Action<T> acao) where T : class
        {
            if (objeto != null)
                acao(objeto);
        }

        /// <summary>
        /// The value as a whole number, read from its text; zero for null or no number.
        /// </summary>
        public static int ToInt(this object objeto) => objeto is int numero ? numero : objeto.ToStringOrEmpty().ToInt();
    
        /// <summary>
        /// True when the object is not a T (null included).
        /// </summary>
        public static bool IsNot<T>(this object objeto) => !(objeto is T);

        /// <summary>
        /// True when the object is of its declared type itself, not of a class derived from it (such
        /// as a DTO's Null class); false for null.
        /// </summary>
        public static bool IsExactlyObject<T>(this T objeto) => objeto != null && objeto.GetType() == typeof(T);
}
}
