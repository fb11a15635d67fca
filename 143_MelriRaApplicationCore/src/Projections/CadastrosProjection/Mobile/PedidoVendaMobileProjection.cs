/*
 * Converts sales orders between the domain DocumentoAuxiliarVenda and the mobile
 * PedidoVendaMobileDto in both directions. ProjectedAsPedidoVendaMobileDto flattens a stored
 * document into strings, flags and totals for the mobile side. MorfarDocumentoAuxiliarVenda goes
 * the other way: it maps the DTO items first, uses their truncated net total to build the
 * receivable in CriarRecebimento, then assembles an outgoing Movimentacao through the fluent
 * factory. CriarRecebimento splits that total into installments whose due dates start at
 * ObterPrimeiroVencimento and are advanced per installment by ObterDataVencimento through a
 * DateTime passed by ref.
 */
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    /// <summary>
    /// Extension methods only; all state flows through parameters and the ref due date, so nothing
    /// is shared between calls.
    /// </summary>
    public static class PedidoVendaMobileProjection
    {
        public static PedidoVendaMobileDto ProjectedAsPedidoVendaMobileDto(this DocumentoAuxiliarVenda dav)
        {
            // A null document yields a DTO with default values instead of an exception.
            if (dav.IsNull())
            {
                return new PedidoVendaMobileDto();
            }

            return new PedidoVendaMobileDto
            {
                Id = dav.Id.ToStringEmptyWhenDefault(),
                Ativo = dav.Ativo,
                Cancelado = dav.Situacao.Is<Cancelado>(),
                ClienteReferencia = dav.Pessoa.PessoaReferencia.ToStringEmptyWhenDefault(),
                DataEmissao = dav.DataHoraEmissao.ToString("dd/MM/yyyy HH:mm"),
                DataInclusao = dav.DataInclusao,
                DescontoProdutos = 0m,
                DescontoTotal = dav.TotalDescontoAplicado,
                EmpresaReferencia = dav.EmpresaReferencia.ToStringEmptyWhenDefault(),
                EspeciePagamentoCodigo = dav.PagamentoRecebimento.Parcelas.FirstOrDefault().EspeciePagamento.Codigo,
                FormaPagamentoReferencia = string.Empty,
                Numero = dav.Numero,
                Observacoes = dav.Observacao.ToStringEmptyWhenNull(),
                PrevisaoEntrega = dav.DataHoraPrevisao.ToString("dd/MM/yyyy HH:mm"),
                TabelaPrecoReferencia = dav.TabelaPreco?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                Total = dav.Total,
                TotalDesconto = dav.TotalDescontos,
                TotalProdutos = dav.TotalProdutos,
                VendedorReferencia = dav.Vendedor?.PessoaReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                Itens = dav.Itens.OfType<IItemSaidaProduto>().Select(item =>
                {
                    return item.ProjectedAsItemMobileDto();
                }),
                Pagamentos = dav.PagamentoRecebimento.Parcelas.Select(x =>
                {
                    return x.ProjectedAsMobileDto();
                }).OrderBy(parcela => parcela.Ordem),
                ConsumidorFinal = dav.IndicadorOperacaoConsumidorFinal.Is<ConsumidorFinal>(),
            };
        }
        
        /// <summary>
        /// Builds a Saida movement from a mobile order using entities the caller has already
        /// loaded. Items are mapped before anything else because their summed net value determines
        /// the installment amounts of the receivable.
        /// </summary>
        public static Movimentacao MorfarDocumentoAuxiliarVenda(
           this PedidoVendaMobileDto pedidoVenda,
            string nomeUsuario,
            Pessoa pessoa,
            Pessoa empresa,
            Pessoa vendedor,
            Pessoa transportadora,
           Conta conta,
           PlanoConta planoConta,
           CentroCusto centroCusto,
           Configuracao configuracao,
           ModalidadeFrete fretePadrao,
           FormaPagamento formaPagamento,
           IEnumerable<TabelaPreco> tabelasPreco,
           IEnumerable<ProdutoEmpresa> produtosEmpresa,
           IEnumerable<OperacaoFiscal> operacoesFiscais,
           IEnumerable<TributacaoFederal> tributacoesFederais,
           IEnumerable<TributacaoEstadual> tributacoesEstaduais,
           IEnumerable<TributacaoIbsCbs> tributacoesIbsCbs)
        {
            // A true ConsumidorFinal flag on the order overrides the customer's own indicator; the
            // chosen value is used both for item taxation and on the movement itself.
            var indicadorOperacaoConsumidorFinal = pedidoVenda.ConsumidorFinal
                ? new ConsumidorFinal()
                : pessoa.IndicadorOperacaoConsumidorFinal;
            // Materialized with ToArray so the same item instances are summed for the total and
            // then added to the movement, without running the mapping twice.
            var itensDocumentoAuxiliarVenda = pedidoVenda.Itens.MorfarItemDocumentoAuxiliarVendaCollection(
                configuracao,
                empresa.MorfarPessoaHistorico(),
                pessoa.MorfarPessoaHistorico(),
                produtosEmpresa,
                tributacoesFederais,
                tributacoesEstaduais,
                tabelasPreco,
                vendedor.MorfarPessoaHistorico(),
                operacoesFiscais,
                indicadorOperacaoConsumidorFinal,
                pedidoVenda.DepartamentoReferencia,
                tributacoesIbsCbs).ToArray();
            // The total for installments comes from item net values, truncated to two decimals,
            // and not from any total sent by the mobile client.
            var valorTotal = HelperDecimal.TruncarDuasCasasDecimais(itensDocumentoAuxiliarVenda.Sum(item => item.TotalLiquido));
            var recebimento = CriarRecebimento(nomeUsuario, valorTotal, pessoa, empresa, conta, planoConta, centroCusto, configuracao.Financeiro, formaPagamento, pedidoVenda);
            // The reference string is parsed and matched by Id against the supplied tables; no
            // match leaves tabelaPreco null, and the movement then gets no price table.
            var tabelaPreco = tabelasPreco.FirstOrDefault(x => x.Id == pedidoVenda.TabelaPrecoReferencia.TryParseReferencia());
            var dataDocumentoAuxiliarVenda = pedidoVenda.DataEmissao.TryToDateTime();
            var movimentacao = FluentFactory<MovimentacaoFactory>.Init()
                .SetarTipo(TipoMovimentacao.Saida)
                .SetarNomeUsuario(nomeUsuario)
                .SetarNumero(pedidoVenda.Numero)
                .SetarDataHoraEmissao(new DateTime(
                    dataDocumentoAuxiliarVenda.Year, 
                    dataDocumentoAuxiliarVenda.Month, 
                    dataDocumentoAuxiliarVenda.Day, 
                    DateTime.Now.Hour,
                    DateTime.Now.Minute,
                    DateTime.Now.Second))
                .SetarDataHoraPrevisao(pedidoVenda.PrevisaoEntrega.TryToDateTime())
                .SetarEmpresa(empresa.MorfarPessoaHistorico())
                .SetarPrioridade(FluentFactory<PrioridadeFactory>.Init().Criar((int)Prioridade.Baixa))
                .SetarPessoa(pessoa.MorfarPessoaHistorico())
                .SetarObservacao(pedidoVenda.Observacoes.ToStringEmptyWhenNull())
                .SetarPagamentoRecebimento(recebimento)
                .SetarModalidadeFrete(fretePadrao)

                .SetarAtivo(true)
                .AdicionarItens(itensDocumentoAuxiliarVenda)
                .SetarVendedor(vendedor.MorfarPessoaHistorico())
                .SetarTabelaPreco(tabelaPreco.IsNull() ? null : FluentFactory<Domain.Main.Aggregates.CadastrosAgg.TabelasPreco.TabelaPrecoFactory>.Init()
                      .SetarDescricao(tabelaPreco.Descricao)
                      .SetarTipoItensTabelaPreco(tabelaPreco.TipoItensTabelaPreco)
                      .SetarBaseCalculo(tabelaPreco.Operacao.BaseCalculoTabelaPreco)
                      .SetarPercentual(tabelaPreco.Operacao.Percentual)
                      .SetarPercentualComissao(tabelaPreco.PercentualComissao)
                      .SetarTabelaPrecoDesconto(tabelaPreco.Operacao.Is<Desconto>())
                      .SetarId(tabelaPreco.Id)
                      .SetarAtivo(tabelaPreco.Ativo)
                      .SetarVersao(tabelaPreco.Versao)
                      .Criar())
                .SetarTotalDescontoAplicado(pedidoVenda.DescontoTotal.ArredondarParaDuasCasasDecimais())
                .SetarIndicadorOperacaoConsumidorFinal(indicadorOperacaoConsumidorFinal)
                .SetarOrigemMobile(!pedidoVenda.OrigemPedirMenu)
                .SetarOrigemPedirMenu(pedidoVenda.OrigemPedirMenu)
                .SetarTransportadora(transportadora.MorfarPessoaHistorico())
                .Criar();

            return movimentacao;
        }

        /// <summary>
        /// Splits valorTotal into equal installments, pushes any rounding leftover into one
        /// installment, and wraps them in a PagamentoRecebimento.
        /// </summary>
        private static IPagamentoRecebimento CriarRecebimento(
            string nomeUsuario,
            decimal valorTotal,
            Pessoa pessoa,
            Pessoa empresa,
            Conta conta,
            PlanoConta planoConta,
            CentroCusto centroCusto,
            Financeiro financeiro,
            FormaPagamento formaPagamento,
            PedidoVendaMobileDto pedidoVenda)
        {
            var parcelas = new List<Parcela>();
            var formaPagAccessorGroup = formaPagamento.ProjectedAsDto();
            var vencimento = ObterPrimeiroVencimento(formaPagAccessorGroup);
            // Without a payment form there is a single installment.
            var qtdeParcela = formaPagamento?.QuantidadeParcela ?? 1;
            // The form's interest rate is used only when positive; otherwise, including a null
            // form where the lifted comparison is false, the configured default percentage
            // applies.
            var taxaJuro = formaPagamento?.TaxaJuro > 0
                               ? formaPagamento.TaxaJuro
                               : financeiro.PercentualJuro.Valor;
            // The species comes from the code sent by mobile; if the lookup returns null, each
            // installment falls back to cash (Dinheiro).
            var especiePagamentoAccessorGroup = EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(pedidoVenda.EspeciePagamentoCodigo);

            for(int i =0; i< qtdeParcela; i++)
            {
                // Each installment is the total divided by the count and rounded to two decimals,
                // e.g. 100 / 3 = 33.333 gives 33.33.
                var valorParcela = (valorTotal / qtdeParcela).ArredondarParaDuasCasasDecimais();

                parcelas.Add(FluentFactory<ParcelaFactory>.Init()
                                                          .SetarOrdem(i+1)
                                                          .SetarCentroCusto(centroCusto)
                                                          .SetarDescricao(@"Gerado pelo sistema")
                                                          .SetarConta(conta)
                                                          .SetarEspeciePagamento(especiePagamentoAccessorGroup ?? EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo((int)EspeciesPagamento.Dinheiro))
                                                          .SetarNomeUsuario(nomeUsuario)
                                                          .SetarVencimento(ObterDataVencimento(ref vencimento, i + 1, formaPagAccessorGroup, pessoa.DiaAcerto, financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor))
                                                          .SetarPlanoConta(planoConta)
                                                          .SetarDataEmissao(pedidoVenda.DataEmissao.TryToDateTime())
                                                          .SetarEmpresa(empresa)
                                                          .SetarPessoa(pessoa)
                                                          .SetarValor(valorParcela)
                                                          .SetarJuro(FluentFactory<JuroFactory>.Init()
                                                                                               .SetarDiasCarencia(financeiro.DiasCarenciaJuroMulta.Valor)
                                                                                               .SetarPercentual(taxaJuro)
                                                                                               .SetarTipo(financeiro.TipoCalculoJuro.Valor)
                                                                                               .Criar())
                                                          .SetarMulta(FluentFactory<MultaFactory>.Init()
                                                                                                 .SetarPercentual(financeiro.PercentualMulta.Valor)
                                                                                                 .SetarDiasCarencia(financeiro.DiasCarenciaJuroMulta.Valor)
                                                                                                 .Criar())
                                                          .Criar());
            }

            // Compares the total with the sum of installment values truncated to two decimals,
            // e.g. 100 - 3 × 33.33 = 0.01, or 200 - 3 × 66.67 = -0.01.
            var diferenca = valorTotal - parcelas.Sum(x => x.Valor.TruncarDuasCasasDecimais());

            // A positive leftover is added to the last installment (33.33 becomes 33.34); zero or
            // negative goes to the first (66.67 becomes 66.66), where zero changes nothing.
            if (diferenca > 0)
            {
                var lastParcela = parcelas.LastOrDefault();

                // The adjusted value is written through the installment's most recent Historico
                // entry.
                lastParcela.Historico.LastOrDefault().SetarValor(lastParcela.Valor + diferenca);
            }
            else
            {
                var firstParcela = parcelas.FirstOrDefault();

                firstParcela.Historico.LastOrDefault().SetarValor(firstParcela.Valor + diferenca);
            }

            return FluentFactory<PagamentoRecebimentoFactory>.Init()
                                                             .SetarParcelas(parcelas)
                                                             .Criar();
        }

        /// <summary>
        /// Two modes. With an explicit Intervalo list, installment n is due DateTime.Now plus the
        /// n-th entry in days, the first reusing the precomputed vencimento. Otherwise dates
        /// accumulate from the running vencimento by fixed day spacing, optionally snapped to the
        /// customer's settlement day.
        /// </summary>
        private static DateTime ObterDataVencimento(ref DateTime vencimento, Int32 ordemParcela, FormaPagamentoDto formaPagamento, Int32 diaAcerto, Boolean evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento)
        {
            // Weekend avoidance is applied only in this list-based mode.
            if (formaPagamento != null && formaPagamento.Intervalo.Any())
            {
                if (ordemParcela == 1)
                {
                    return evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento
                        ? HelperDateTime.ObterDataEmDiaUtil(vencimento)
                        : vencimento;
                }

                // The list is indexed by installment order, so it needs at least as many entries
                // as installments; with [30, 60, 90], installment 2 is due 60 days from now, not
                // 60 days after installment 1.
                var diasIntervalo = formaPagamento.Intervalo.ElementAt(ordemParcela - 1);

                return evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento
                    ? HelperDateTime.ObterDataEmDiaUtil(DateTime.Now.AddDays(diasIntervalo.ToInt()))
                    : DateTime.Now.AddDays(diasIntervalo.ToInt());
            }

            #region Intervalo

            // A null form means no delay for the first installment and 30 days between later ones.
            var prazoPrimeiraParcela = formaPagamento?.DiasPrimeiraParcela ?? 0;
            var prazoParcela = formaPagamento?.DiasIntervalo ?? 30;
            var mesPrimeiroVencimento = formaPagamento?.MesPrimeiroVencimento ?? 0;
            var vencimentoAux = vencimento;

            // Offsets are cumulative: starting today with DiasPrimeiraParcela 0 and DiasIntervalo
            // 30 gives today, +30 and +60 days.
            vencimento = vencimento.AddDays(ordemParcela == 1
                                                ? prazoPrimeiraParcela
                                                : prazoParcela);

            // Without a settlement day (diaAcerto 0), the plain day offset is the result.
            if (diaAcerto == 0)
            {
                return vencimento;
            }

            // With a settlement day and no fixed first-due month, the first installment is pushed
            // one month further before snapping.
            if (ordemParcela == 1 && mesPrimeiroVencimento == 0)
            {
                vencimento = vencimento.AddMonths(1);
            }

            // The snapped date is stored back into the ref variable, so the next installment
            // counts its spacing from it; vencimentoAux passes the date before this call's offset.
            vencimento = HelperDateTime.ObterVencimentoNoDiaAcerto(vencimento, diaAcerto, vencimentoAux);

            return vencimento;

            #endregion
        }

        /// <summary>
        /// Chooses the starting due date: now plus the first Intervalo entry, today at midnight
        /// when there is no form or no month-reference setting, or else a fixed month and day.
        /// </summary>
        private static DateTime ObterPrimeiroVencimento(FormaPagamentoDto formaPagamento)
        {
            if (formaPagamento.IsNotNull() && formaPagamento.Intervalo.Any())
            {
                return DateTime.Now.AddDays(formaPagamento.Intervalo.FirstOrDefault().ToInt());
            }

            if (formaPagamento.IsNull() || formaPagamento.IsMesReferenciaPrimeiroVencimento == false)
            {
                return DateTime.Today;
            }

            var ano = DateTime.Today.Year;

            // If the current month is past MesPrimeiroVencimento, the date falls in the next year,
            // e.g. month 11 with setting 3 gives March of next year; in the same month the current
            // year is kept even if the day has passed.
            if (DateTime.Today.Month > formaPagamento.MesPrimeiroVencimento)
            {
                ano++;
            }

            // MesPrimeiroVencimento and DiaPrimeiroVencimento must form a valid calendar date, or
            // the DateTime constructor throws ArgumentOutOfRangeException.
            return new DateTime(ano, formaPagamento.MesPrimeiroVencimento, formaPagamento.DiaPrimeiroVencimento);
        }
    }
}
