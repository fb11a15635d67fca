/*
 * Holds one text setting on the Texto base and adds a check for whether a value is present.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class TokenPlacaFipe : Texto
    {
        public TokenPlacaFipe(string valor)
            : base(valor, "Token")
        {
        }

        /// <summary>
        /// True only when Valor is neither null nor empty; whitespace alone such as " " passes the
        /// check, and subclasses can override it.
        /// </summary>
        public virtual bool Valido
        {
            get
            {
                return !string.IsNullOrEmpty(this.Valor);
            }
        }

        public TokenPlacaFipe()
            : base()
        {
        }
    }
}
