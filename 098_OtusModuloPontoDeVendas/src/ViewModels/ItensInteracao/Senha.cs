/*
 * Numbered document that also records a panel number, set by the constructor or ComNumeroPainel.
 * Build copies the number, panel and delete command into a new Senha, and NumeroPainelToText gives
 * the panel as text.
 */
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class Senha : Documento<Senha>
    {
        #region Propriedades

        public int NumeroPainel { get; protected set; }

        #endregion

        #region Construtores

        public Senha() { }

        public Senha(long numero, int numeroPainel, ICommand command) : base(numero, command)
        {
            NumeroPainel = numeroPainel;
        }

        #endregion

        #region Fluent

        public Senha ComNumeroPainel(int numeroPainel)
        {
            NumeroPainel = numeroPainel;
            return this;
        }

        #endregion

        #region Metodos Logicos

        public string NumeroPainelToText
        {
            get
            {
                if (NumeroPainel != 0)
                    return $"{NumeroPainel}";

                return "Todos";
            }
        }

        public override Senha Build() => new Senha(Numero, NumeroPainel, DelCommand);

        #endregion
    }
}
