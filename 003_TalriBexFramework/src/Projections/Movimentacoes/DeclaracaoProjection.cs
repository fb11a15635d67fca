/*
 * Turns framework import declarations into domain DeclaracaoImportacao objects. State siglas
 * become UF value objects, integer type codes become transport-route and intermediation objects,
 * and nested additions go through AdicaoProjection before the factory's Criar builds each result.
 */
using DeclaracaoImportacaoConversao = TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Importacoes.DeclaracaoImportacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio;
using MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class DeclaracaoProjection
    {
        /// <summary>
        /// ToArray converts the whole input at once, so the caller receives a finished array rather
        /// than a deferred query.
        /// </summary>
        public static DeclaracaoImportacao[] MorfarCollection(this IEnumerable<DeclaracaoImportacaoConversao> declaracoes)
            => declaracoes.Select(Morfar).ToArray();

        private static DeclaracaoImportacao Morfar(DeclaracaoImportacaoConversao declaracaoImportacao)
            => FluentFactory<DeclaracaoImportacaoFactory>.Init()
                .SetarNumero(declaracaoImportacao.Numero)
                .SetarData(declaracaoImportacao.Data)
                .SetarLocalDesembaraco(declaracaoImportacao.LocalDesembaraco)
                .SetarUF(UFValueObjectService.ObterPorSigla(declaracaoImportacao.SiglaUf))
                .SetarDataDesembaraco(declaracaoImportacao.DataDesembaraco)
                .SetarTipoViaTransporte(FluentFactory<TipoViaTransporteFactory>.Init().Criar((int)declaracaoImportacao.TipoViaTransporte))
                .SetarTipoIntermedio(FluentFactory<TipoIntermedioFactory>.Init().SetarCnpj(declaracaoImportacao.CnpjEncomendante).SetarUf(UFValueObjectService.ObterPorSigla(declaracaoImportacao.SiglaUfEncomendante)).Criar((int)declaracaoImportacao.TipoIntermedio))
                .SetarCodigoExportador(declaracaoImportacao.CodigoExportador)
                .AdicionarAdicoes(declaracaoImportacao.Adicoes.MorfarCollection())
                .Criar();
                
    }
}
