/*
 * Describes the Nordetra system to the base Sistema with its description, the Firebird context
 * name and four visibility flags, of which only the third is Collapsed.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Systems;
using TalriBex.Framework.Systems.Enums;
using TalriBex.FrameworkNordetra.Systems;
using TalriBex.Module.Util;
using System.Windows;

namespace TalriBex.Module.Systems
{
    public class Nordetra : Sistema, INordetra
    {
        public Nordetra() : base(
            TipoSistema.Nordetra.GetDescriptionEnum(),
            TipoContext.Firebird.GetNameEnum(),
            Visibility.Visible,
            Visibility.Visible,
            Visibility.Collapsed,
            Visibility.Visible)
        {
        }
    }
}
