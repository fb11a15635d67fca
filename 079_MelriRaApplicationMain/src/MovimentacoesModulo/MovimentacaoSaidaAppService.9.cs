/*
 * Handles two workflows on outgoing movements, plus a lookup that serializes an electronic fiscal
 * coupon by access key. The first merges payments: ObterMesclarPagamentos gathers the fiscal
 * documents a DocumentoAuxiliarVendaOrdemServico references, refuses if any is not concluded, and
 * builds a DTO with totals, installments and company defaults. MesclarPagamentos receives that DTO
 * back, cancels the original installments that still belong to those documents, creates and
 * settles the new ones, and stores their ids on the DAV-OS. The second is partial import:
 * ObterMovimentacoesImportacaoParcial prepares the items, and SalvarMovimentacoesImportacaoParcial
 * records the chosen items before importing.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.ValueObjects;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        public MesclarPagamentosDto ObterMesclarPagamentos(string davOsReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacaoDavOs = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, davOsReferencia.TryParseReferencia()) as DocumentoAuxiliarVendaOrdemServico;
            // ToListEmptyWhenNull yields a list even when there are no service references, so the
            // product reference can be appended and all documents fetched in one query; two
            // service references plus the product give three ids.
            var documentosReferencia = movimentacaoDavOs.DocumentosFiscaisServicoReferencia.ToListEmptyWhenNull();
            documentosReferencia.Add(movimentacaoDavOs.DocumentoFiscalProdutoReferencia);

            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, documentosReferencia);
            // Any fetched document whose situation is not Concluido blocks the merge, whatever its
            // actual state.
            var movimentacoesCanceladas = movimentacoes.Where(x => !(x.Situacao is Concluido));
            if (movimentacoesCanceladas.Any())
            {
                var mensagem = "Não é possível mesclar os pagamentos, pois";
                // A single document gets a singular message with its number; several get a plural
                // header followed by one number per line.
                if (movimentacoesCanceladas.Count() == 1)
                    mensagem += $" o documento fiscal {movimentacoesCanceladas.First().Numero} foi cancelado";
                else
                {
                    mensagem += $" os documentos fiscais foram cancelados:";
                    foreach (var movimentacaoCancelada in movimentacoesCanceladas)
                        mensagem += $"{Environment.NewLine}{movimentacaoCancelada.Numero}";
                }

                // The exception is thrown before any configuration or account lookup, so a blocked
                // merge reads nothing else.
                throw new Exception(mensagem);
            }

            var configuracaoEmpresa = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo());
            // A missing configuration at any level collapses to an empty reference, which is
            // passed both to the lookup and to Obter.
            string referenciaPlanoContaSaida = configuracaoEmpresa?.Financeiro?.PlanoContaSaidaPadrao?.Referencia ?? string.Empty;
            var planoContaSaida = _planoContaRepositoryRead.GetByCodigoUnico(referenciaPlanoContaSaida).Obter(referenciaPlanoContaSaida);
            string referenciaCentroCustoSaida = configuracaoEmpresa?.Financeiro?.CentroCustoSaidaPadrao?.Referencia ?? string.Empty;
            var centroCustoSaida = _centroCustoRepositoryRead.GetByCodigoUnico(referenciaCentroCustoSaida).Obter(referenciaCentroCustoSaida);
            var formasPagamento = _formaPagamentoRepositoryRead.Find(EntitySpecification<FormaPagamento>.Ativo());
            
            // Installments from fiscal documents and from sales records are flattened into one
            // list of id strings; the client sends this list back as ParcelasOriginais, and
            // MesclarPagamentos filters it.
            var parcelas = new[]
                {
                    movimentacoes.OfType<DocumentoFiscal>().SelectMany(x => x.PagamentoRecebimento.Parcelas),
                    movimentacoes.OfType<RegistroVenda>().SelectMany(x => x.PagamentoRecebimento.Parcelas)
                }
                .SelectMany(x => x)
                .Select(p => p.Id.ToStringEmptyWhenDefault())
                .ToList();

            // Total sums TotalFinanceiro over the referenced documents only, not the DAV-OS
            // itself: documents of 100 and 50 give 150. Pessoa blocks synchronously on the async
            // refresh.
            return new MesclarPagamentosDto
            {
                Pessoa = _pessoaAppService.AtualizarDto(usuarioIdentity, movimentacaoDavOs.Pessoa.ProjectedPessoaHistoricoAsDto()).Result,
                Total = movimentacoes.Sum(x => x.TotalFinanceiro),
                PagamentosRecebimentos = movimentacaoDavOs.PagamentoRecebimento.Parcelas.ProjectedAsCollectionDto(),
                ParcelasOriginais = parcelas.ToListEmptyWhenNull(),
                Contas = contas.ProjectedAsCollectionDto(),
                CentroCustoPadrao = centroCustoSaida.ProjectedAsDto(),
                PlanoContaPadrao = planoContaSaida.ProjectedAsDto(),
                FormasPagamento = formasPagamento.ProjectedAsCollectionDto(),
                Especies = ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados.ProjectedAsCollectionDto(),
                NumeroDavOs = movimentacaoDavOs.Numero,
                DavOsReferencia = movimentacaoDavOs.Id.ToString()
            };
        }

        public MovimentacaoDto MesclarPagamentos(MesclarPagamentosDto mesclarPagamentosDto, IUsuarioIdentity usuarioIdentity)
        {
            // The company's own person record is loaded by IdEmpresa and used as the reference
            // party for the new installments.
            var pessoaReferencia = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());
            var configuracaoEmpresa = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var numeroDavOs = mesclarPagamentosDto.NumeroDavOs;

            // The referenced documents are reloaded from storage so the set of valid original
            // installments comes from stored data rather than from the DTO.
            var movimentacaoDavOs = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, mesclarPagamentosDto.DavOsReferencia.TryParseReferencia()) as DocumentoAuxiliarVendaOrdemServico;
            var documentosReferencia = movimentacaoDavOs.DocumentosFiscaisServicoReferencia.ToListEmptyWhenNull();
            documentosReferencia.Add(movimentacaoDavOs.DocumentoFiscalProdutoReferencia);

            var movimentacoesDavOs = _movimentacaoRepositoryRead.GetIn(x => x.Id, documentosReferencia);
            // A HashSet gives constant-time membership checks for the filter below.
            var parcelasDavOs = new HashSet<string>(new[]
                {
                    movimentacoesDavOs.OfType<DocumentoFiscal>().SelectMany(x => x.PagamentoRecebimento.Parcelas),
                    movimentacoesDavOs.OfType<RegistroVenda>().SelectMany(x => x.PagamentoRecebimento.Parcelas)
                }
                .SelectMany(x => x)
                .Select(p => p.Id.ToStringEmptyWhenDefault()));

            // Only client-supplied ids that really belong to the referenced documents survive:
            // sending a, b and x against the set {a, b} keeps a and b. The query stays lazy until
            // GetIn enumerates it.
            var parcelasOriginais = mesclarPagamentosDto.ParcelasOriginais.ToListEmptyWhenNull()
                .Where(i => parcelasDavOs.Contains(i));

            var parcelasARQuitar = _recebimentosRepositoryRead.GetIn(x => x.Id, parcelasOriginais.Select(i => i.TryParseReferencia()));
            foreach (var parcelaAR in parcelasARQuitar)
                parcelaAR.Cancelar(usuarioIdentity.NomeUsuario, $"Consolidado nas parcelas com documento '{numeroDavOs}'");
           
            // The cancelled originals are persisted before the replacement installments are built
            // and added.
            _recebimentoRepositoryWrite.Update(parcelasARQuitar);

            // The new installments are created from the DTO with the current local time, the
            // client-edited person, the company person and the company's financial settings.
            var recebimentos = mesclarPagamentosDto.PagamentosRecebimentos.MorfarParcelaRecebimentoCollection(DateTime.Now, mesclarPagamentosDto.Pessoa,
                pessoaReferencia, usuarioIdentity.NomeUsuario, configuracaoEmpresa.Financeiro);

            // Installments are made effective under the DAV-OS number first, and only then are the
            // cash installments settled; this order follows the calls as written.
            recebimentos.EfetivarParcelas(usuarioIdentity.NomeUsuario, numeroDavOs.ToString(), false);
            recebimentos.QuitarParcelasAVista(usuarioIdentity.NomeUsuario, false);

            _recebimentoRepositoryWrite.Add(recebimentos.ObterParcelas());

            // The new installment ids are written into the DAV-OS PagamentosMescladosReferencia
            // field, and the returned updated document is projected for the caller.
            var davOs = _movimentacaoRepositoryWrite.AtualizarCampo(mesclarPagamentosDto.DavOsReferencia.TryParseReferencia(),
                x => ((DocumentoAuxiliarVendaOrdemServico)x).PagamentosMescladosReferencia, recebimentos.Parcelas.Select(x => x.Id));

            return davOs.ProjectedAsDto();
        }

        public string ObterCupomFiscalEletronicoChaveAcessoJson(string chaveAcesso)
        {
            // The specification combines a filter on the CupomFiscalEletronico type with the
            // access key, so FindOne matches only a coupon with that key.
            var movimentacaoCupom = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorChaveAcesso(MovimentacaoSpecification.PorTipo<CupomFiscalEletronico>(), chaveAcesso));

            // Passing the nominal type to the MongoDB ToJson extension serializes the document as
            // a CupomFiscalEletronico.
            return movimentacaoCupom.ToJson(typeof(CupomFiscalEletronico));
        }

        public IEnumerable<MovimentacaoImportacaoParcialDto> ObterMovimentacoesImportacaoParcial(IEnumerable<string> movimentacoesReferencia)
        {
            // OfType drops any referenced movement that is not a DocumentoAuxiliarVenda, so
            // unknown or other-typed ids are silently skipped.
            var documentoAuxiliarVendaCollection = _movimentacaoRepositoryRead.GetIn(x => x.Id, movimentacoesReferencia.Select(x => x.TryParseReferencia())).OfType<DocumentoAuxiliarVenda>();

            return documentoAuxiliarVendaCollection
                .SelectMany(documentoAuxiliarVenda =>
                {
                    var itensImportacaoParcial = documentoAuxiliarVenda.ItensImportacaoParcial;
                    // Documents that have no partial-import items yet get them generated, and the
                    // document is persisted right away.
                    if (!itensImportacaoParcial.Any())
                    {
                        _movimentacaoRepositoryWrite.Update(documentoAuxiliarVenda.GerarItensImportacaoParcial());
                    }
                    return itensImportacaoParcial;
                })
                .ToList()
                .ProjectedAsCollectionDto();
        }

        public async Task<MovimentacaoDto> SalvarMovimentacoesImportacaoParcial(MovimentacaoDto dto, IEnumerable<MovimentacaoImportacaoParcialDto> movimentacoesImportacaoParcial, IUsuarioIdentity usuarioIdentity)
        {
            // Configuration is loaded by company id and read below for the stock-validation flag.
            var configuracoes = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);
            var documentoAuxiliarCollection = _movimentacaoRepositoryRead.GetIn(x => x.Id, movimentacoesImportacaoParcial.Select(x => x.Id.TryParseReferencia())).OfType<DocumentoAuxiliarVenda>();

            foreach (var documentoAuxiliarVenda in documentoAuxiliarCollection)
            {
                // Each document picks every DTO whose Id string equals its own id, so duplicate
                // entries for one document are all applied.
                var itensImportacaoParcialMorfados = movimentacoesImportacaoParcial
                    .Where(x => x.Id.Equals(documentoAuxiliarVenda.Id.ToString())).MorfarCollection().ToList();

                documentoAuxiliarVenda.AdicionarItensImportacaoParcial(itensImportacaoParcialMorfados);

                // Stock is validated only when the company enables ValidarEstoqueAoFaturar. It
                // checks the document's product items against the partial-import quantities just
                // added.
                if (configuracoes.Saida.ValidarEstoqueAoFaturar.Valor)
                    _validacaoEstoqueAppService.ValidarQuantidadeSaldoEstoque(documentoAuxiliarVenda.Itens
                        .OfType<IItemDocumentoAuxiliarProduto>().ToListEmptyWhenNull(), usuarioIdentity.NomeUsuario,
                        usuarioIdentity.IdEmpresa, documentoAuxiliarVenda.ItensImportacaoParcial);
            }

            // All modified documents are written in a single update after the loop.
            _movimentacaoRepositoryWrite.Update(documentoAuxiliarCollection);

            // The import reuses the ids from the DTOs, including any that matched no document, and
            // runs in frenteCaixa mode.
            return await ImportarMovimentacoesParaDto(dto: dto, movimentacoesReferencia: movimentacoesImportacaoParcial.Select(x => x.Id).ToArray(),
                usuarioIdentity: usuarioIdentity, frenteCaixa: true);
        }
    }
}
