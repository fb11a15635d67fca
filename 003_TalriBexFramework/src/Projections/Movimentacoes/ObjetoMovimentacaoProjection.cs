/*
 * Maps conversion models of objects attached to a movement into domain ObjetoMovimentacao values.
 * The warranty end date, defect and diagnosis are set on the factory first. The object itself is
 * then resolved by Id from the InformacaoPadrao.Objetos lookup, with a fixed placeholder
 * ObjetoSerial when the lookup yields nothing.
 */
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using ObjetoMovimentacaoConversao = TalriBex.Framework.Models.Movimentacoes.Objects.Objetos.ObjetoMovimentacao;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class ObjetoMovimentacaoProjection
    {
        public static IEnumerable<ObjetoMovimentacao> MorfarCollection(this IList<ObjetoMovimentacaoConversao> objetosMovimentacao)
        {
            // ToList materializes every element immediately rather than returning a lazy sequence.
            return objetosMovimentacao.Select(Morfar).ToList();
        }

        private static ObjetoMovimentacao Morfar(this ObjetoMovimentacaoConversao objetoMovimentacao)
        {
            var objetoMovimentacaoFactory = FluentFactory<ObjetoMovimentacaoFactory>.Init()
                .SetarDataFinalGarantia(objetoMovimentacao.DataFinalGarantia)
                .SetarDefeito(objetoMovimentacao.Defeito)
                .SetarDiagnostico(objetoMovimentacao.Diagnostico);

            // Objetos is indexed by the object's Id, and FirstOrDefault takes the first match,
            // giving null when the indexed sequence is empty.
            var objeto = InformacaoPadrao.Objetos[objetoMovimentacao.Objeto.Id].FirstOrDefault();

            // The fallback keeps a null from reaching SetarObjeto. The placeholder is an
            // ObjetoSerial with fixed literal values and ObjectId.Empty identifiers.
            if (objeto == null)
                objeto = new ObjetoSerial("Objeto padrão", string.Empty, string.Empty, "0000000000", ObjectId.Empty,
                    null, true, new TimeSpan(), ObjectId.Empty);

            return objetoMovimentacaoFactory.SetarObjeto(objeto).Criar();
        }
    }
}
