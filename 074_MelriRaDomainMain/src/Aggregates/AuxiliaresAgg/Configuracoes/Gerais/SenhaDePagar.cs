/*
 * Holds one password setting on the Senha base and adds a check for whether a value is present.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class SenhaDePagar : Senha
    {
        public SenhaDePagar(string valor)
            : base(valor, "Senha")
        {
        }

        /// <summary>
        /// True only when Valor is neither null nor empty, so a value of " " still counts as valid.
        /// </summary>
        public virtual bool Valido
        {
            get
            {
                return !string.IsNullOrEmpty(this.Valor);
            }
        }

        public SenhaDePagar()
            : base()
        {
        }
    }
}
