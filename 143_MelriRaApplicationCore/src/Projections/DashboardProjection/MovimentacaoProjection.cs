using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class MovimentacaoProjection
    {
        /// <summary>
        /// Precondition: empresas must contain the Emitente whose Id equals EmpresaReferencia.
        /// Otherwise emitente is null, ComEmpresaId at the end throws, and the catch logs and
        /// rethrows.
        /// </summary>
        public static MovimentacaoDigiWeb Morfar(this Movimentacao movimentacao, IEnumerable<Emitente> empresas)
        {
            try
            {
                Emitente emitente = empresas.FirstOrDefault(x => x.Id.Equals(movimentacao.EmpresaReferencia));

                // Every monetary total goes through HelperDecimal.TruncarValor with 2 as the
                // second argument before it is stored.
                MovimentacaoDigiWeb result = MovimentacaoDigiWeb.Criar()
                     .Comnumero(movimentacao.Numero)
                     .Comorigem(OrigemMovimentacaoHelper.Obter(movimentacao.Tipo))
                     .Comsituacao(movimentacao.Situacao?.Descricao)
                     .Comdata_emissao(movimentacao.DataHoraEmissao)
                     .Comhora_emissao(movimentacao.DataHoraEmissao)
                     .Compessoa_id(movimentacao.Pessoa?.PessoaReferencia.ToStringEmptyWhenDefault())
                     .Comtotal_produtos(HelperDecimal.TruncarValor(movimentacao.TotalProdutos, 2))
                     .Comtotal_servicos(HelperDecimal.TruncarValor(movimentacao.TotalServicos, 2))
                     .Comtotal_desconto(HelperDecimal.TruncarValor(movimentacao.TotalDescontos, 2))
                     .Comtotal_outras_despesas(HelperDecimal.TruncarValor(movimentacao.TotalOutrasDespesas, 2))
                     .Comtotal_bruto(HelperDecimal.TruncarValor(movimentacao.TotalBruto, 2))
                     .Comtotal(HelperDecimal.TruncarValor(movimentacao.Total, 2))
                     .Comitens(movimentacao.Itens.Select(item => ItemMovimentacaoProjection.Morfar(item, movimentacao, empresas)))
                     .Comentrada(movimentacao.Tipo == TipoMovimentacao.Devolucao || movimentacao.Tipo == TipoMovimentacao.Compra || movimentacao.Tipo == TipoMovimentacao.OutrasEntradas);

                // Service-order objects are projected with the order itself and the same empresas
                // list.
                movimentacao.ToDo<DocumentoAuxiliarVendaOrdemServico>(ordemServico =>
                {
                    result = result.Comobjetos(ordemServico.Objetos.Select(objeto => ObjetoMovimentacaoProjection.Morfar(objeto, ordemServico, empresas)));
                });

                movimentacao.ToDo<DocumentoAuxiliarPrevisao>(dav => result = result.Comdata_previsao_entrega(dav.DataHoraPrevisao));

                movimentacao.ToDo<IMovimentacaoVendedor>(movimentacaoVendedor => result = result.Comvendedor_id(movimentacaoVendedor.Vendedor?.PessoaReferencia.ToStringEmptyWhenDefault()));

                movimentacao.ToDo<IMovimentacaoTabelaPreco>(movimentacaoTabelaPreco => result = result.Comtabela_preco_id(movimentacaoTabelaPreco.TabelaPreco?.Id.ToStringEmptyWhenDefault()));

                // When PagamentoRecebimento is null, the null-conditional chain makes both
                // Compagamentos and Comrecebimentos receive null rather than an empty sequence.
                // Parcels whose Situacao is Aguardando are excluded. Each projected parcel
                // receives the movimentacao Id as a string.
                movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(movimentacaoPagamentoRecebimento =>
                {
                    result = result.Comforma_pagamento(movimentacaoPagamentoRecebimento.PagamentoRecebimento?.IndicadorFormaPagamento?.Descricao)
                       .Compagamentos(movimentacaoPagamentoRecebimento.PagamentoRecebimento?.Parcelas
                           .OfType<Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos.ParcelaPagamento>()
                           .Where(parcela => parcela.Situacao.IsNot<Aguardando>())
                           .Select(parcela => PagamentoProjection.Morfar(parcela, ((Movimentacao)movimentacao).Id.ToStringEmptyWhenDefault())))
                       .Comrecebimentos(movimentacaoPagamentoRecebimento.PagamentoRecebimento?.Parcelas
                           .OfType<Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento>()
                           .Where(parcela => parcela.Situacao.IsNot<Aguardando>())
                           .Select(parcela => RecebimentoProjection.Morfar(parcela, ((Movimentacao)movimentacao).Id.ToStringEmptyWhenDefault())));
                });

                // Natureza de operação is sent as the description of its base type, and finalidade
                // as the NFe purpose description. Either becomes null when its source object is
                // null.
                movimentacao.ToDo<global::MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.NotaFiscal>(notaFiscal => result = result.Comdata_hora_entrada_saida(notaFiscal.DataHoraEntradaSaida)
                    .Comfinalidade_emissao(notaFiscal.FinalidadeEmissaoNfe?.Descricao)
                    .Comnatureza_operacao(notaFiscal.NaturezaOperacao?.TipoBaseNaturezaOperacao.RetornarDescricao()));

                // Applies freight, insurance, ICMS, IPI and ISS totals, each truncated like the
                // header totals. The observation text is passed through CopiarTexto(500).
                movimentacao.ToDo<DocumentoAuxiliar>(documentoAuxiliar => result = result.Comtotal_frete(HelperDecimal.TruncarValor(documentoAuxiliar.TotalFrete, 2))
                      .Comtotal_seguro(HelperDecimal.TruncarValor(documentoAuxiliar.TotalSeguro, 2))
                      .Comtotal_icms_desonerado(HelperDecimal.TruncarValor(documentoAuxiliar.TotalIcmsDesonerado, 2))
                      .Comtotal_icms_st(HelperDecimal.TruncarValor(documentoAuxiliar.TotalSubstituicaoTributaria, 2))
                      .Comtotal_bc_icms_st(HelperDecimal.TruncarValor(documentoAuxiliar.TotalBaseCalculoSubstituicaoTributaria, 2))
                      .Comtotal_ipi(HelperDecimal.TruncarValor(documentoAuxiliar.TotalIpi, 2))
                      .Comtotal_iss(HelperDecimal.TruncarValor(documentoAuxiliar.TotalIss, 2))
                      .Comobservacao(documentoAuxiliar.Observacao?.CopiarTexto(500)));

                // TotalIcms is read through a cast to DocumentoAuxiliar, so this block requires
                // every DocumentoFiscal to also be a DocumentoAuxiliar.
                movimentacao.ToDo<DocumentoFiscal>(documentoFiscal => result = result.Comtotal_bc_icms(HelperDecimal.TruncarValor(documentoFiscal.TotalBaseCalculoIcms, 2))
                    .Comtotal_icms(HelperDecimal.TruncarValor(((DocumentoAuxiliar)documentoFiscal).TotalIcms, 2))
                    .Comtotal_pis(HelperDecimal.TruncarValor(documentoFiscal.TotalPis, 2))
                    .Comtotal_bc_pis(HelperDecimal.TruncarValor(documentoFiscal.TotalBaseCalculoPis, 2))
                    .Comtotal_pis_st(HelperDecimal.TruncarValor(documentoFiscal.TotalPisSt, 2))
                    .Comtotal_cofins(HelperDecimal.TruncarValor(documentoFiscal.TotalCofins, 2))
                    .Comtotal_bc_cofins(HelperDecimal.TruncarValor(documentoFiscal.TotalBaseCalculoCofins, 2))
                    .Comtotal_cofins_st(HelperDecimal.TruncarValor(documentoFiscal.TotalCofinsSt, 2)));

                // Active flag, external code (the movimentacao Id as a string) and company id are
                // applied last. The company id comes from the Emitente resolved at the start.
                return result
                    .ComAtivo(movimentacao.Ativo)
                    .ComExternalCode(movimentacao.Id.ToStringEmptyWhenDefault())
                    .ComEmpresaId(emitente.DigiWebExternalCode);
            }
            catch (Exception ex)
            {
                // The second argument passed to CriarLog is true.
                DigiWebLog.CriarLog($"Movimentacao: {movimentacao.Id}: {ex.Message}", true);
                // A bare throw rethrows the original exception with its stack trace intact after
                // logging.
                throw;
            }
        }
    }
}
