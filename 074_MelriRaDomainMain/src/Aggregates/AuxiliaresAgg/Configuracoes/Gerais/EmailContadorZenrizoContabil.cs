/*
 * Setting that holds a text value under a fixed label and reports whether any text is present.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class EmailContadorZenrizoContabil : Texto
    {
        public EmailContadorZenrizoContabil(string valor)
            : base(valor, "E-mail contador")
        {
        }

        /// <summary>
        /// A single space still counts as valid.
        /// </summary>
        public virtual bool Valido => !string.IsNullOrEmpty(Valor);

        public EmailContadorZenrizoContabil()
        {
        }
    }
}
