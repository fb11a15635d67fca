using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.Model
{
    /// <summary>
    /// Facts about the running program that the documents it writes carry.
    /// </summary>
    public static class InformacoesSistema
    {
        /// <summary>
        /// The release of the running program: the version of its entry assembly, or of this
        /// library when it runs without one.
        /// </summary>
        public static string ObterReleaseSistema()
        {
            var programa = Assembly.GetEntryAssembly() ?? typeof(InformacoesSistema).Assembly;
            return programa.GetName().Version.ToString();
        }

        /// <summary>
        /// The version shown to the user: the release without its last number, so release
        /// 3.2.15.4 is version 3.2.15.
        /// </summary>
        public static string ObterVersaoSistema()
        {
            var programa = Assembly.GetEntryAssembly() ?? typeof(InformacoesSistema).Assembly;
            return programa.GetName().Version.ToString(3);
        }
    }
}
