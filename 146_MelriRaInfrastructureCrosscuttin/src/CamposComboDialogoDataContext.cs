/*
 * Dialog data context that holds a list of fields and supplies its own title. When asked to
 * control focus, it targets the first non-null enabled field and falls back to the base behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class CamposComboDialogoDataContext : DialogoDataContext
    {
        public CamposComboDialogoDataContext(string titulo, IEnumerable<CampoDialogo> campos, bool permiteFechar = true)
            : base(string.Empty, true, HorizontalAlignment.Center, permiteFechar)
        {
            Titulo = titulo;
            Campos = campos;
        }

        public override string Titulo { get; }

        public IEnumerable<CampoDialogo> Campos { get; }

        public override void ControlarFoco()
        {
            // Campos must not be null, since FirstOrDefault throws on a null source.
            var campoPrimario = Campos.FirstOrDefault(x => x.IsNotNull() && x.Habilitado);
            if (campoPrimario.IsNull())
                base.ControlarFoco();
            else
                campoPrimario.Foco = !campoPrimario.Foco;
        }
    }

}
