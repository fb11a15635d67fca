/*
 * Builds two purchase reports scoped to usuarioIdentity.IdEmpresa, reading through the
 * _movimentacaoRepositoryRead and _produtoServicoEmpresaRepositoryRead fields. The first lists
 * purchase orders whose expected date lies in the period and that are not concluded, one summary
 * row per order. The second finds products by NCM code, loads concluded entry documents issued in
 * the period that reference those products, and flattens their matching product items into rows
 * carrying ICMS-ST values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoEntradaRelatorioAppService : IMovimentacaoEntradaRelatorioAppService
    {
        public DocumentosAuxiliaresPorPeriodoDto PedidosCompraPendentePorVencimento(DateTime dataInicial,
            DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Filters are nested from the inside out: company, then the PedidoCompra type, then
            // the expected-date range, and finally the exclusion of the Concluido situation.
            var spec =
                MovimentacaoSpecification.PorDataPrevisao(
                        MovimentacaoSpecification.PorTipo<PedidoCompra>(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa)),
                        dataInicial, dataFinal)
                    .PorSituacaoDiferente<Concluido>();


            // DataPrevisao falls back to the emission date when the cast to PedidoCompra yields
            // null. Pagamento joins distinct payment species with "/", so installments paid as
            // Dinheiro, Boleto and Boleto give "Dinheiro/Boleto". It is empty when the movement
            // does not implement IMovimentacaoPagamentoRecebimento.
            var movimentacoes = _movimentacaoRepositoryRead.Find(spec)
                .Select(movimentacao =>
                    new DocumentoAuxiliarPeriodoMovimentacaoDto
                    {
                        Numero = movimentacao.Numero,
                        Cliente = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                        Data = movimentacao.DataHoraEmissao,
                        DataPrevisao = movimentacao.To<PedidoCompra>()?.DataHoraPrevisao ??
                                       movimentacao.DataHoraEmissao,
                        TotalProdutos = movimentacao.TotalProdutos,
                        Situacao = movimentacao.Situacao.Descricao,
                        Pagamento = movimentacao.Is<IMovimentacaoPagamentoRecebimento>() ? string.Join("/",
                            movimentacao.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.Select(
                                parcela => parcela.EspeciePagamento.Descricao).Distinct()) : string.Empty,
                        Total = movimentacao.Total,
                        TipoMovimentacao = movimentacao.Tipo.RetornarDescricao(),
                        MovimentacaoReferencia = movimentacao.Id.ToString()

                    }).ToListEmptyWhenNull();

            var documentosAuxiliaresPorPeriodoDto = new DocumentosAuxiliaresPorPeriodoDto
            {
                Movimentacoes = movimentacoes
            };

            return documentosAuxiliaresPorPeriodoDto;
        }

        public IEnumerable<DevolucaoIcmsStSimplesNacionalItemDto> ProdutosCompradosPorNcms(DateTime dataInicial,
            DateTime dataFinal, IEnumerable<string> ncms, IUsuarioIdentity usuarioIdentity)
        {
            // The product ids collected here are used twice: as the reference filter in the
            // movement query and again to pick items inside each document.
            var produtosServicos = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorCodigoNcmNbs(ncms));
            var produtosServicosEmpresa = produtosServicos.Select(x => x.Id).ToListEmptyWhenNull();

            // A document qualifies when it is active for the company, concluded, issued in the
            // period and references one of the product ids. It must also be an electronic entry
            // note or a purchase note whose operation nature is not a return.
            var specCompra = MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                    MovimentacaoSpecification.PorDataEmissao(
                        MovimentacaoSpecification.PorSituacaoConcluido(
                            EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                        dataInicial, dataFinal),
                    produtosServicosEmpresa),
                MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                    MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>(
                        MovimentacaoSpecification.PorTipo<NotaFiscalCompra>())));

            var compras = _movimentacaoRepositoryRead.Find(specCompra);

            var dto = new List<DevolucaoIcmsStSimplesNacionalItemDto>();

            // Ordering by Id keeps each document's items together in the output, with documents in
            // ascending id order.
            foreach (var compra in compras.OrderBy(x => x.Id))
            {
                // The query matches whole documents, which may also hold items for other products,
                // so items are filtered again by product reference. Cancelled items are dropped.
                var itens =
                    compra.Itens
                        .OfType<IItemProduto>()
                        .Where(
                            x =>
                                x.ProdutoServicoEmpresaReferencia.In(produtosServicosEmpresa.ToArray()) &&
                                !x.Cancelado);

                // When the purchase is not a DocumentoFiscal, the null-conditional chain
                // short-circuits and ChaveAcesso stays null rather than empty. IcmsStTotal first
                // takes ValorSt from a substitution percentage, then ValorIcmsStRetido from a
                // previously charged substitution percentage, and otherwise 0.
                dto.AddRange(itens.Select(item => new DevolucaoIcmsStSimplesNacionalItemDto
                {
                    Cnpj = compra.Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                    RazaoSocial = compra.Pessoa.Nome.ToStringEmptyWhenNull(),
                    ChaveAcesso = compra.To<DocumentoFiscal>()?.ObterChaveAcesso().ToStringEmptyWhenNull(),
                    DataEmissao = compra.DataHoraEmissao,
                    Numero = compra.Numero,
                    NumeroItem = item.Numero,
                    DescricaoItem = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                    Ncm = item.NCMNBS.Codigo.ToStringEmptyWhenNull(),
                    Quantidade = item.Quantidade,
                    IcmsStTotal = item.To<IItemDocumentoFiscalProduto>()?.Percentual?.To<IPercentualSubstituicaoTributaria>()?.ValorSt ??
                                  item.To<IItemDocumentoFiscalProduto>()?.Percentual?.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.ValorIcmsStRetido ??
                                  0,
                    Custo = item.PrecoUnitario,
                    ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault()
                }).ToListEmptyWhenNull());
            }

            // Returns an empty list when no purchase matches, for example when no product has one
            // of the given NCM codes.
            return dto;
        }
    }
}
