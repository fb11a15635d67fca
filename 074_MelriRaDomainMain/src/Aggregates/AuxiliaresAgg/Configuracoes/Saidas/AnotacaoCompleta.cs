/*
 * Boolean setting derived from Boleano that passes one fixed label about full annotation data to
 * its base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class AnotacaoCompleta : Boleano
    {
        public AnotacaoCompleta(bool valor) : base(valor, "Retornar dados de Anotações completas")
        {
        }
        /// <summary>
        /// Starts the flag at false when no value is given.
        /// </summary>
        public AnotacaoCompleta() : base(false, "Retornar dados de Anotações completas")
        {
        }
    }
}
