/*
 * Text setting with a fixed label, constructed with or without a value, whose validity needs only
 * non-empty text.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class EmailEmpresaZenrizoContabil : Texto
    {
        public EmailEmpresaZenrizoContabil(string valor)
            : base(valor, "E-mail empresa")
        {
        }

        /// <summary>
        /// Spaces alone pass.
        /// </summary>
        public virtual bool Valido => !string.IsNullOrEmpty(Valor);

        public EmailEmpresaZenrizoContabil()
        {
        }
    }
}
