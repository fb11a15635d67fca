/*
 * Builds a summary of one person's stock history, credit limit and receivable and payable totals.
 * An instance is made by Criar around a Pessoa and then filled through the Com methods, which each
 * return the same instance so calls can be chained. The totals keep their defaults until the
 * matching method runs. SaldoLimiteCredito subtracts ValorReceber, so ComFinanceiroRecebimentos
 * must run before that balance means anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public class PessoaOutrasInformacoes
    {
        private readonly Pessoa _pessoa;

        private PessoaOutrasInformacoes(Pessoa pessoa)
        {
            _pessoa = pessoa;
        }

        /// <summary>
        /// Leaves _pessoa unset, so Pessoa returns null on instances built this way.
        /// </summary>
        public PessoaOutrasInformacoes()
        {
        }

        public virtual Pessoa Pessoa => _pessoa;

        public static PessoaOutrasInformacoes Criar(Pessoa pessoa)
        {
            return new PessoaOutrasInformacoes(pessoa);
        }

        public virtual IEnumerable<HistoricoEstoqueAcumuladoProduto> HistoricoAcumuladoProduto { get; private set; }

        public virtual decimal ValorRecebido { get; private set; }
        public virtual decimal ValorReceberCorrigido { get; private set; }
        public virtual decimal ValorReceber { get; private set; }
        public virtual decimal ValorAtrasado { get; private set; }

        public virtual decimal LimiteCredito
        {
            get
            {
                if (Pessoa.Cliente.IsNotNull())
                    return Pessoa.Cliente.LimiteCredito;

                return decimal.Zero;
            }
        }

        /// <summary>
        /// A positive limit yields the limit minus ValorReceber and can go negative: a limit of
        /// 1000 with 1200 pending gives -200. A limit of zero or less, or no client record, gives
        /// zero.
        /// </summary>
        public virtual decimal SaldoLimiteCredito
        {
            get
            {
                if (Pessoa.Cliente.IsNotNull())
                {
                    if (Pessoa.Cliente.LimiteCredito > decimal.Zero)
                    {
                        return (Pessoa.Cliente.LimiteCredito - ValorReceber);
                    }
                    return decimal.Zero;
                }

                return decimal.Zero;
            }
        }

        public virtual decimal ValorPago { get; private set; }
        public virtual decimal ValorPagar { get; private set; }
        public virtual decimal ValorPagarAtrasado { get; private set; }

        public virtual PessoaOutrasInformacoes ComHistoricoAcumuladoProduto(IEnumerable<HistoricoEstoqueAcumuladoProduto> historicosEstoqueAcumuladoProduto)
        {
            // The Where is deferred, so entries are filtered each time the sequence is enumerated.
            // Only zero quantities are dropped, and negative ones stay.
            HistoricoAcumuladoProduto = historicosEstoqueAcumuladoProduto.Where(a => a.Quantidade != decimal.Zero);

            return this;
        }

        public virtual PessoaOutrasInformacoes ComFinanceiroRecebimentos(Func<IEnumerable<ParcelaRecebimento>> pendentes, Func<IEnumerable<ParcelaRecebimento>> quitados)
        {
            // Each delegate is invoked once here. Worked example: two pending parcels with Valor
            // 100 each and ValorTotal 110 and 105, the first overdue, give ValorReceberCorrigido
            // 215, ValorReceber 200 and ValorAtrasado 110.
            ValorRecebido = quitados.Invoke().ToListEmptyWhenNull().Select(x => x.ValorQuitacao).Sum();
            var registros = pendentes.Invoke().ToListEmptyWhenNull();
            ValorReceberCorrigido = registros.Select(x => x.ValorTotal).Sum();
            ValorReceber = registros.Select(x => x.Valor).Sum();
            ValorAtrasado = registros.Where(x => x.Atrasada).Select(x => x.ValorTotal).Sum();
            return this;
        }

        public virtual PessoaOutrasInformacoes ComFinanceiroPagamentos(Func<IEnumerable<ParcelaPagamento>> pendentes, Func<IEnumerable<ParcelaPagamento>> quitados)
        {
            // Works like the receivables method, but the pending total uses ValorTotal only, with
            // no separate sum of Valor.
            ValorPago = quitados.Invoke().ToListEmptyWhenNull().Select(x => x.ValorQuitacao).Sum();
            var registros = pendentes.Invoke().ToListEmptyWhenNull();
            ValorPagar = registros.Select(x => x.ValorTotal).Sum();
            ValorPagarAtrasado = registros.Where(x => x.Atrasada).Select(x => x.ValorTotal).Sum();
            return this;
        }
    }
}
