/*
 * Holds a text setting labeled "API Key" that counts as valid only when its value is non-empty.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class ApiKeyGalsazaPro : Texto
    {
        public ApiKeyGalsazaPro(string valor) : base(valor, "API Key") { }

        /// <summary>
        /// Null and empty values both fail this check, but a whitespace-only value passes.
        /// </summary>
        public override bool Valido { get { return !string.IsNullOrEmpty(Valor); } }

        public ApiKeyGalsazaPro() : base()
        {
            this.Valor = string.Empty;
        }
    }
}
