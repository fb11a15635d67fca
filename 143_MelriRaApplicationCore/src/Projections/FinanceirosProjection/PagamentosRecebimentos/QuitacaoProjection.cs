/*
 * Builds domain quittance objects from quittance DTOs through fluent factories. One method settles
 * a batch of installments, and the other settles a single installment from a boleto return file.
 * The batch version first mutates the given Parcela objects, zeroing interest and penalty
 * percentages when the DTO asks, and then passes those same instances to the factory. Both methods
 * return null when the DTO is the QuitacaoDtoNull null object. Both build a nested TipoOperacao
 * from discount, surcharge, installment total and amount paid.
 */
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos
{
    public static class QuitacaoProjection
    {
        /// <summary>
        /// The loop runs before the QuitacaoDtoNull check. The supplied Parcela objects are
        /// therefore modified even when the method returns null.
        /// </summary>
        public static QuitacaoParcelas Morfar(this QuitacaoDto quitacaoDto, IEnumerable<Parcela> parcelas, Pessoa empresa, string nomeUsuario, bool comExtratoBancario = false, bool comGeracaoParcelasCartaoECarteiraDigital = false)
        {
            // The sequence is materialized once, so the loop, the Sum and AdicionarParcelas all
            // work on the same instances. A lazily re-evaluated enumerable could otherwise yield
            // fresh objects that lack the zeroed rates.
            var parcelas_ = parcelas.ToListEmptyWhenNull();

            foreach (var parcela in parcelas_)
            {
                // AbaterJuro is applied here per installment and is also passed to the factory
                // through SetarAbaterJuro.
                if (quitacaoDto.AbaterJuro)
                {
                    // The ?. chain skips installments where To<ParcelaRecebimento>() yields null
                    // or Juro is absent. Only matching installments get their interest percentage
                    // set to 0.
                    parcela.To<Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento>()?.Juro?.DefinirPercentual(0);
                }

                if (quitacaoDto.AbaterMulta)
                {
                    // Same pattern as the interest case, applied to the penalty percentage.
                    parcela.To<Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento>()?.Multa?.DefinirPercentual(0);
                }
            }

            // The total passed to SetarTotalParcelas is the sum of the installments' ValorTotal.
            // For example, installments of 100 and 50 give 150, which sits beside ValorQuitado in
            // TipoOperacao. The same DTO flags reach the factory through SetarAbaterJuro and
            // SetarAbaterMulta.
            return 
                quitacaoDto.Is<QuitacaoDtoNull>()
                ? null
                : FluentFactory<QuitacaoFactory>.Init()
                                                .SetarComExtratoBancario(comExtratoBancario)
                                                .SetarComGeracaoParcelasCartaoECarteiraDigital(comGeracaoParcelasCartaoECarteiraDigital)
                                                .AdicionarParcelas(parcelas_)
                                                .SetarConta(quitacaoDto.Conta.Morfar())
                                                .SetarData(quitacaoDto.DataHora)
                                                .SetarTipoOperacao(FluentFactory<TipoOperacaoFactory>.Init()
                                                                                                     .SetarDesconto(quitacaoDto.Desconto)
                                                                                                     .SetarAcrescimo(quitacaoDto.Acrescimo)
                                                                                                     .SetarTotalParcelas(parcelas_.Sum(x => x.ValorTotal))
                                                                                                     .SetarValorQuitado(quitacaoDto.ValorQuitado)
                                                                                                     .Criar())
                                                .SetarEmpresa(empresa)
                                                .SetarEspeciePagamento(quitacaoDto.EspeciePagamento.Morfar(empresa, nomeUsuario))
                                                .SetarVencimentoProximaParcela(quitacaoDto.DataVencimentoNovaParcela)
                                                .SetarNomeUsuario(nomeUsuario)
                                                .SetarValor(quitacaoDto.ValorQuitado)
                                                .SetarAbaterJuro(quitacaoDto.AbaterJuro)
                                                .SetarAbaterMulta(quitacaoDto.AbaterMulta)
                                                .Criar();
        }

        /// <summary>
        /// Single-installment variant for a boleto return file. It sets
        /// SetarQuitarParcelaBoletoArquivoRetorno(true) and uses SetarParcela instead of
        /// AdicionarParcelas. It applies no interest or penalty adjustment, sets no next due date
        /// and sets no bank-statement or card flags.
        /// </summary>
        public static QuitacaoParcelaRecebimentoBoletoArquivoRetorno Morfar(this QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto quitacaoDto, Parcela parcela, Pessoa empresa, string nomeUsuario)
        {
            // TotalParcelas here is just this installment's ValorTotal. A QuitacaoDtoNull DTO
            // yields null, as in the batch overload.
            return
                quitacaoDto.Is<QuitacaoDtoNull>()
                ? null
                : FluentFactory<QuitacaoFactory>.Init()
                                                .SetarQuitarParcelaBoletoArquivoRetorno(true)
                                                .SetarParcela(parcela)
                                                .SetarConta(quitacaoDto.Conta.Morfar())
                                                .SetarData(quitacaoDto.DataHora)
                                                .SetarTipoOperacao(FluentFactory<TipoOperacaoFactory>.Init()
                                                                                                     .SetarDesconto(quitacaoDto.Desconto)
                                                                                                     .SetarAcrescimo(quitacaoDto.Acrescimo)
                                                                                                     .SetarTotalParcelas(parcela.ValorTotal)
                                                                                                     .SetarValorQuitado(quitacaoDto.ValorQuitado)
                                                                                                     .Criar())
                                                .SetarEmpresa(empresa)
                                                .SetarEspeciePagamento(quitacaoDto.EspeciePagamento.Morfar(empresa, nomeUsuario))
                                                .SetarNomeUsuario(nomeUsuario)
                                                .SetarValor(quitacaoDto.ValorQuitado)
                                                .Criar();
        }
    }
}
