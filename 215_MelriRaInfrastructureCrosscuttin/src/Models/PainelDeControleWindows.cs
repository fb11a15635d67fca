/*
 * Holds the values of a program's entry under the Windows uninstall registry key, the list Windows
 * shows for installed programs. Instances come only from Criar, which requires a non-empty name
 * and uninstall command. The display name always copies the name, while the publisher, the info
 * link and the repair and modify flags are fixed for every instance. RegistroNoWindows gives the
 * parent key path under which an entry would be written.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models
{
    public class PainelDeControleWindows
    {
        private String _system;
        private String _displayName;
        private String _uninstallString;
        private String _displayIcon;
        private String _displayVersion;
        private Int32 _estimatedSize;

        private PainelDeControleWindows(String system, String uninstallString, String displayIcon, String displayVersion, Int32 estimatedSize)
        {
            // Empty strings are rejected too, though the exception type reports them as null; icon
            // and version may be null or empty.
            if (String.IsNullOrEmpty(system))
            {
                throw new ArgumentNullException("system");
            }

            if (String.IsNullOrEmpty(uninstallString))
            {
                throw new ArgumentNullException("uninstallString");
            }

            this.System = system;
            // The display name always equals the system name, and no other setter exists.
            DisplayName = system;
            UninstallString = uninstallString;
            DisplayIcon = displayIcon;
            DisplayVersion = displayVersion;
            EstimatedSize = estimatedSize;
        }

        public String System
        {
            get { return _system; }
            private set { _system = value; }
        }

        public String DisplayName
        {
            get { return _displayName; }
            private set { _displayName = value; }
        }

        public String UninstallString
        {
            get { return _uninstallString; }
            private set { _uninstallString = value; }
        }

        public String DisplayIcon
        {
            get { return _displayIcon; }
            private set { _displayIcon = value; }
        }

        public String DisplayVersion
        {
            get { return _displayVersion; }
            private set { _displayVersion = value; }
        }

        public Int32 EstimatedSize
        {
            get { return _estimatedSize; }
            private set { _estimatedSize = value; }
        }

        public String Publisher
        {
            get { return "Fornecedor Exemplo"; }
        }

        public String URLInfoAbout
        {
            get { return "http://www.fornecedor.example"; }
        }

        /// <summary>
        /// Both flags return 1, which in an uninstall entry hides the Repair and Modify options.
        /// </summary>
        public Int32 NoRepair
        {
            get { return 1; }
        }

        public Int32 NoModify
        {
            get { return 1; }
        }

        public static PainelDeControleWindows Criar(String system, String uninstallString, String displayIcon, String displayVersion, Int32 estimatedSize)
        {
            return new PainelDeControleWindows(system, uninstallString, displayIcon, displayVersion, estimatedSize);
        }

        public static String RegistroNoWindows
        {
            // Ends with a backslash so a subkey name can be appended directly.
            get { return @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\"; }
        }
    }
}
