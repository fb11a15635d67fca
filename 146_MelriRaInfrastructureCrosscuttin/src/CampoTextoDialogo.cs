/*
 * Text field for a dialog with a bindable Valor. The constructor passes the given value through
 * ToStringEmptyWhenNull before storing it.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class CampoTextoDialogo: CampoDialogo
    {        
        public CampoTextoDialogo(string rotulo, string valor = null, bool habilitado = true)
            : base(rotulo, habilitado)
        {
            Valor = valor.ToStringEmptyWhenNull();
        }

        public string Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }
    }
}
