/*
 * Text setting with a fixed label whose parameterless constructor starts it as an empty string.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class CodigoHotelHunit : Texto
    {
        /// <summary>
        /// Validity is left to the base class, because no Valido override appears here.
        /// </summary>
        public CodigoHotelHunit(string valor) : base(valor, "Código do hotel portal HUNIT") { }

        public CodigoHotelHunit() : base()
        {
            this.Valor = string.Empty;
        }
    }
}
