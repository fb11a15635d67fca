/*
 * Handles commission records. Queries read through a read repository, are filtered by
 * specifications scoped to the caller's company, and are projected to DTOs. Writes go through a
 * separate write repository. Grouped commission DTOs can be summed per collaborator and later
 * expanded back into one new commission per receipt, each built with a fluent factory and added
 * one by one.
 */
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Managers.FinanceirosModulo;
using MelriRa.Application.Core.Managers.FinanceirosModulo.Comissoes;
using MelriRa.Application.Core.Managers.FinanceirosModulo.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Comissoes;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces.Repositories;
using MongoDB.Bson;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class ComissaoAppService : IComissaoAppService
    {
        private readonly IRepositoryRead<Comissao> _repositoryRead;
        private readonly IRepositoryWrite<Comissao> _repositoryWrite;
        public ComissaoAppService(IRepositoryRead<Comissao> repositoryRead, IRepositoryWrite<Comissao> repositoryWrite)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
        }

        public async Task<PaginaEntityDto> ObterComissoesColaborador(string colaboradorReferencia, SituacaoComissao situacao, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, short pagina, short tamanho)
        {
            // Specifications are nested from the inside out: company from the user identity, then
            // collaborator reference, then date range, then situation. The page number and size
            // are passed unchanged to the repository's Find.
            var page = await _repositoryRead.Find(ComissaoSpecification.PorSituacao(ComissaoSpecification.PorData(ComissaoSpecification.PorPessoaReferencia(EntityBaseEmpresaSpecification<Comissao>.PorEmpresa(usuarioIdentity.IdEmpresa), colaboradorReferencia), dataInicial, dataFinal), situacao), string.Empty, pagina, tamanho);
            // The page metadata and the projected list are combined into a single paged DTO.
            return PaginaProjection.ProjectedAsDto(page, ComissaoProjection.ProjectedAsCollection(page.Lista));
        }

        public async Task SetarParaQuitado(IEnumerable<string> ids)
        {
            // Every id is parsed with ObjectId.Parse, so a malformed string makes the call throw.
            var comissoes = _repositoryRead.GetIn(x => x.Id, ids.Select(ObjectId.Parse));
            foreach (var comissao in comissoes)
            {
                // Each loaded commission is changed only through SetarGeradoParcelaPagar. The
                // whole set is then saved in one UpdateAsync call.
                comissao.SetarGeradoParcelaPagar();
            }
            await _repositoryWrite.UpdateAsync(comissoes);
        }

        public IEnumerable<ComissaoAgrupadaDto> ObterComissoesPorParcelas(IEnumerable<string> parcelasReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // Only active commissions of the caller's company that reference one of the given
            // installments are matched.
            var specificationComissoes = ComissaoSpecification.PorParcelasReferencias(
                EntityEmpresaSpecification<Comissao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                HelperObjectId.ConverterStringParaObjectIds(parcelasReferencia));
            // Projected commissions with Valor of zero or less are dropped. The rest are grouped
            // by collaborator Id, keeping the last item's Colaborador and summing Valor. For
            // example, values 10, 0 and 25 for one collaborator give a single DTO with Valor 35.
            // ToList runs the query here, so the result is not re-evaluated later.
            return _repositoryRead.Find(specificationComissoes)
                                  .ProjectedAsCollection()
                                  .Where(x => x.Valor > 0)
                                  .GroupBy(x => new { x.Colaborador.Id })
                                  .Select(g => new ComissaoAgrupadaDto
                                  {
                                      Colaborador = g.Last().Colaborador,
                                      Valor = g.Sum(e => e.Valor)
                                  })
                                  .ToList();
        }

        public IEnumerable<ComissaoAgrupadaDto> AdicionarComissoesRenegociadas(IEnumerable<ComissaoAgrupadaDto> comissoesAgrupadas, IUsuarioIdentity usuarioIdentity)
        {
            // Each new entity is passed to Add individually. The input collection is returned
            // unchanged.
            foreach (var comissao in CriarComissaoParcela(comissoesAgrupadas))
            {
                _repositoryWrite.Add(comissao);
            }
            return comissoesAgrupadas;
        }

        private IEnumerable<Comissao> CriarComissaoParcela(IEnumerable<ComissaoAgrupadaDto> comissoesAgrupadas)
        {
            var comissoes = new Lista<Comissao>();
            foreach (var comissaoAgrupada in comissoesAgrupadas)
            {
                // One commission is created per receipt in each group, so a group with no
                // Recebimentos produces none.
                foreach (var itemRecebimento in comissaoAgrupada.Recebimentos)
                {
                    var comissao = FluentFactory<ComissaoFactory>
                        .Init()
                        .SetarTipoComissao(new ParcelaRecebida())
                        .SetarBaseCalculo(itemRecebimento.Valor)
                        .SetarColaborador(comissaoAgrupada.Colaborador.MorfarPessoaHistorico())
                        .SetarReceberReferencia(HelperObjectId.TryParseReferencia(itemRecebimento.Id))
                        .SetarPercentual(HelperDecimal.ArredondarParaDuasCasasDecimais(comissaoAgrupada.Valor / comissaoAgrupada.Recebimentos.Count() / itemRecebimento.Valor * 100))
                        .SetarAbatimentoComissao(false);
                    // New entities start as Lancado. The document text joins the receipt's
                    // document and order, for example "NF123 - 2".
                    var entity = comissao
                        .SetarSituacao(SituacaoComissao.Lancado)
                        .SetarPessoa(itemRecebimento.Pessoa.MorfarPessoaHistorico())
                        .SetarDocumento($"{itemRecebimento.Documento} - {itemRecebimento.Ordem}")
                        .SetarEmpresa(itemRecebimento.Empresa.MorfarPessoaHistorico())
                        .Criar();
                    comissoes.Adicionar(entity);
                }
            }
            // The accumulated entities are exposed through Itens for the caller to persist.
            return comissoes.Itens;
        }
    }
}
