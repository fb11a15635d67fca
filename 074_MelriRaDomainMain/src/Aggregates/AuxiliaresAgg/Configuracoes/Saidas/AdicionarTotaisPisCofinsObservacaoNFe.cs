/*
 * Boolean setting for adding PIS/COFINS totals to the NF-e complementary information; it passes
 * the flag to Boleano together with a fixed description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class AdicionarTotaisPisCofinsObservacaoNFe : Boleano
    {
        public AdicionarTotaisPisCofinsObservacaoNFe(bool valor) : base(valor, "Adicionar os valores totais de PIS/COFINS nas informações complementares da NF-e") { }

        /// <summary>
        /// The parameterless constructor leaves setup to the parameterless Boleano constructor.
        /// </summary>
        public AdicionarTotaisPisCofinsObservacaoNFe()
        {
        }
    }
}
