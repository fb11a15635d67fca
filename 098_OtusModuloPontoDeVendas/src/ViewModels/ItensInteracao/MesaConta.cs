/*
 * Numbered document with a delete command. Build returns a new MesaConta with the same number and
 * command, so fluent setters followed by Build give a separate instance.
 */
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class MesaConta : Documento<MesaConta>
    {
        #region Construtores

        public MesaConta() { }

        public MesaConta(long numero, ICommand command) : base(numero, command) { }

        #endregion

        #region Metodos Logicos

        public override MesaConta Build() => new MesaConta(Numero, DelCommand);

        #endregion
    }
}
