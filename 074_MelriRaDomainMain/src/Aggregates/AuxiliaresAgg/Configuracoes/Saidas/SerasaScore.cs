/*
 * Boolean setting derived from Boleano whose fixed label concerns returning Serasa Score data.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SerasaScore : Boleano
    {
        public SerasaScore(bool valor) : base(valor, "Retornar dados de Serasa Score")
        {
        }
        /// <summary>
        /// Starts the flag at false.
        /// </summary>
        public SerasaScore() : base(false, "Retornar dados de Serasa Score")
        {
        }
    }
}
