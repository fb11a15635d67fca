/*
 * Splits a card receivable into installments, computes each due date from a fee's receipt days,
 * and can settle an installment automatically. In installment generation, each installment's due
 * date comes from the previous one, and the first installment absorbs the rounding remainder.
 * Automatic settlement builds its request from the installment's last history entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Messages;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Log;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public partial class PagamentoRecebimento <T>: IPagamentoRecebimento where T : Parcela
    {
        public virtual IEnumerable<Parcela> Parcelas { get; protected set; }

        public PagamentoRecebimento()
        {
        }

        /// <summary>
        /// Wraps the given installments in a new instance typed over Parcela, whatever T this
        /// instance has.
        /// </summary>
        public virtual IPagamentoRecebimento Criar(IEnumerable<Parcela> parcelas)
        {
            return new PagamentoRecebimento<Parcela>(parcelas);
        }

        private void GerarParcelasRecebimentoCartaoParceladas(ParcelaRecebimentoCartao cartao, int numeroParcelaBase, Taxa taxaAdicionada, List<Parcela> listaParcelas)
        {
            // For example, a value of 100 over 3 installments gives a rounded share of 33.33.
            var valorParcela = HelperDecimal.ArredondarParaDuasCasasDecimais(cartao.Valor / numeroParcelaBase);
            var proximoVencimento = cartao.Vencimento;
            for (var i = 1; i <= numeroParcelaBase; i++)
            {
                // Reset on every pass, so only installment 1 gets the leftover cents.
                var primeiraParcelaValorRestante = 0m;
                if (i == 1)
                {
                    var valorRestante = valorParcela * numeroParcelaBase;
                    // Continuing the example, 100 minus 99.99 leaves 0.01, so the first
                    // installment is 33.34 and the total still sums to 100.
                    primeiraParcelaValorRestante = cartao.Valor - valorRestante;
                }
                // Each due date builds on the previous one, so installments are spaced
                // cumulatively from the card's original due date.
                proximoVencimento = DefinirDataDeVencimento(proximoVencimento, taxaAdicionada);
                listaParcelas.Add(cartao.ComOrdem(i).ComVencimento(proximoVencimento).ComValor(valorParcela + primeiraParcelaValorRestante).Build());
            }

        }
        
        private DateTime DefinirDataDeVencimento(DateTime data, Taxa taxa)
        {
            // With no fee, the date is returned unchanged, so every installment keeps the card's
            // original due date.
            if (HelperObject.IsNull(taxa)) return data;

            // More than 5 receipt days are added as calendar days; otherwise the business-day
            // helper computes the date.
            return taxa.DiasRecebimento > 5 ? data.AddDays(taxa.DiasRecebimento) : HelperDateTime.ObterDataEmDiaUtil(data, taxa.DiasRecebimento);
        }

        private void QuitacaoAutomatica(string nomeUsuario, Parcela parcela, DateTime data)
        {
            // Only an explicit false disables settlement; a missing configuration or value still
            // settles the installment.
            if (ConfiguracaoService.ObterConfiguracao(parcela.Empresa.Id.ToString())?.Financeiro?.QuitarParcelaAVistaAutomaticamente?.Valor != false)
            {
                // Obtém a espécie de pagamento selecionada na geração da parcela.
                var historico = parcela.Historico.LastOrDefault();
                
                FluentFactory<QuitacaoFactory>.Init()
                .AdicionarParcela(parcela)
                .SetarConta(historico.Conta)
                .SetarData(data)
                .SetarTipoOperacao(FluentFactory<TipoOperacaoFactory>.Init().SetarTotalParcelas(parcela.Valor).SetarValorQuitado(parcela.Valor).Criar())
                .SetarEmpresa(historico.Empresa)
                .SetarEspeciePagamento(historico.EspeciePagamento)
                .SetarNomeUsuario(nomeUsuario)
                .SetarValor(parcela.Valor)
                .Criar().Executar(p => 0);
            }
        }
    }
}
