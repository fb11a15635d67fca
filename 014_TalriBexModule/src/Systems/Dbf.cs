/*
 * Describes the DBF system to the base Sistema: the Dbf description and Dbf context name, two
 * Visible then two Collapsed flags, and the RelacaoDbf view name from Visoes.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Systems;
using TalriBex.Framework.Systems.Enums;
using TalriBex.FrameworkDbf.Systems;
using TalriBex.Module.Util;
using System.Windows;

namespace TalriBex.Module.Systems
{
    public class Dbf : Sistema, IDbf
    {
        public Dbf() : base(
            TipoSistema.Dbf.GetDescriptionEnum(), 
            TipoContext.Dbf.GetNameEnum(), 
            Visibility.Visible, 
            Visibility.Visible, 
            Visibility.Collapsed, 
            Visibility.Collapsed, 
            Visoes.RelacaoDbf)
        {
        }
    }
}
