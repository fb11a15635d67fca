/*
 * Builds the composition-change log report for one product or service over a date range. It reads
 * the matching log entries, loads every referenced component product in one batch, projects the
 * entries to DTOs and fills each DTO's component description from that batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {
        public async Task<IEnumerable<LogAlteracaoComposicaoDto>> ObterLogAlteracaoComposicao(DateTime dataInicial, DateTime dataFinal, 
            string produtoServicoEmpresaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The reference string is parsed before filtering, and the chained specification
            // narrows the log by both that reference and the emission date-time range.
            var specBase = LogAlteracaoComponenteSpecification.PorProdutoServicoEmpresaReferencia(produtoServicoEmpresaReferencia.TryParseReferencia()).PorDataHoraEmissao(dataInicial, dataFinal);

            var result = await _logAlteracaoComposicaoRepositoryRead.FindAsync(specBase);

            IEnumerable<ObjectId> idsProdutosServico = from x in result select x.ComponenteReferencia;

            // One lookup by all component ids avoids a query per DTO.
            var produtosServico = _produtoServicoRepositoryRead.GetIn(x => x.Id, idsProdutosServico);
            
            var collection = LogAlteracaoComposicaoProjection.ProjectedAsCollectionDto(result).ToListEmptyWhenNull();

            foreach (var dto in collection)
            {
                // When no loaded product matches, the null-conditional skips the rest of the
                // chain, so the description becomes null rather than empty.
                dto.ComponenteDescricao = produtosServico.FirstOrDefault(x => x.Id.Equals(dto.ComponenteReferencia.TryParseReferencia()))?.Descricao.ToStringEmptyWhenNull();
            }

            return collection;
        }
    }
}
