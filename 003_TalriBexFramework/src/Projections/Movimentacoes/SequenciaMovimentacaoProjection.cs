/*
 * Builds a domain SequenciaMovimentacao from a conversion record, taking the counter, series and
 * sequence type from the input.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class SequenciaMovimentacaoProjection
    {
        /// <summary>
        /// The company reference does not come from the input. It is the Id of
        /// InformacaoPadrao.EmpresaSelecionada at the moment of the call, converted to a string, so
        /// a company must already be selected when this runs.
        /// </summary>
        public static SequenciaMovimentacao RetornarSequenciaMovimentacao(this SequenciaMovimentacaoConversao
            sequenciaMovimentacaoConversao)
            => FluentFactory<SequenciaMovimentacaoFactory>.Init()
                .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id.ToString())
                .SetarContador(sequenciaMovimentacaoConversao.Contador)
                .SetarSerie(sequenciaMovimentacaoConversao.Serie)
                .SetarTipoSequenciaMovimentacao(sequenciaMovimentacaoConversao.TipoSequenciaMovimentacao)
                .Criar();
    }
}
