/*
 * Registers the AdmG4 system with the base Sistema, pairing its description with the Interbase
 * context name and passing Visible for all four visibility flags.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Systems;
using TalriBex.Framework.Systems.Enums;
using TalriBex.FrameworkAdmG4.Systems;
using TalriBex.Module.Util;
using System.Windows;

namespace TalriBex.Module.Systems
{
    public class AdministradorG4 : Sistema, IAdministradorG4
    {
        public AdministradorG4() : base(
            TipoSistema.AdmG4.GetDescriptionEnum(),
            TipoContext.Interbase.GetNameEnum(),
            Visibility.Visible, 
            Visibility.Visible, 
            Visibility.Visible, 
            Visibility.Visible)
        {
        }
    }
}
