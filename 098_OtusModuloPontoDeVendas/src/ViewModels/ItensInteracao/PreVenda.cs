/*
 * A Documento representing a pre-sale, identified by its number and carrying a command. Build
 * creates a new PreVenda from Numero and DelCommand.
 */
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Function.Interacao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class PreVenda : Documento<PreVenda>
    {
        public PreVenda()
        {
        }
        public PreVenda(long numero, ICommand command)
            : base(numero, command)
        {
        }

        public override PreVenda Build()
        {
            return new PreVenda(Numero, DelCommand);
        }
    }
}
