/*
 * Turns a set of account movements into a Siescon accounting file, one entry per movement. A
 * single shared builder instance is obtained with GetInstance. ComParametros and
 * ComMovimentosConta must be called on it before Build, because Build reads both without checking
 * them. Build maps each movement to a Lancamento, with one side pointing at the bank account's
 * accounting code and the other at a supplier, customer or chart-of-accounts code. Dispose clears
 * the static state, so the next GetInstance call starts over with a newly created file.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Siescon.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MoreLinq;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Siescon
{
    public class ArquivoSiesconMovimentosContaBuilder
    {
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        public virtual IEnumerable<MovimentoConta> MovimentosConta { get; protected set; }

        /// <summary>
        /// Static, so every caller of GetInstance shares this file and builder until Dispose sets
        /// them to null.
        /// </summary>
        private static ArquivoSiescon _arquivoSiescon;
        private static ArquivoSiesconMovimentosContaBuilder _arquivoSiesconMovimentosContaBuilder;

        /// <summary>
        /// Private, so instances are made only through GetInstance; each new instance replaces the
        /// shared file with a fresh one.
        /// </summary>
        private ArquivoSiesconMovimentosContaBuilder()
        {
            _arquivoSiescon = ArquivoSiescon.Criar();
        }

        /// <summary>
        /// Lazily creates the instance on first use and returns the same object on every later
        /// call.
        /// </summary>
        public static ArquivoSiesconMovimentosContaBuilder GetInstance()
        {
            return _arquivoSiesconMovimentosContaBuilder ??
                   (_arquivoSiesconMovimentosContaBuilder = new ArquivoSiesconMovimentosContaBuilder());
        }

        public virtual ArquivoSiesconMovimentosContaBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            this.Parametros = parametros;
            return this;
        }

        public virtual ArquivoSiesconMovimentosContaBuilder ComMovimentosConta(IEnumerable<MovimentoConta> movimentosConta)
        {
            this.MovimentosConta = movimentosConta;
            return this;
        }

        /// <summary>
        /// Parametros and MovimentosConta must be set first, since both are dereferenced here.
        /// </summary>
        public virtual ArquivoSiescon Build()
        {
            // For a Debito movement, the debit side comes from the person or plan (tipo "F" or
            // "B") and the credit side is "B" with the account's CodigoContabil. Any other
            // CreditoDebito swaps the sides, so the debit side is "B" with the account code and
            // the credit side is computed with tipo "C" or "B".
            var lancamentos = this.MovimentosConta.Select(movimentoConta => Lancamento.Criar()
                .ComCodigoEstabelecimento(Parametros.Siescon.CodigoEstabelecimento)
                .ComDataLancamento(movimentoConta.DataHoraCompetencia)
                .ComTipoContaDebito(HelperObject.Is<Debito>(movimentoConta.CreditoDebito) ? this.CalcularTipoContaDebito(movimentoConta) : "B")
                .ComContaDebitoOuCnpjCpfPessoa(HelperObject.Is<Debito>(movimentoConta.CreditoDebito) ? this.CalcularIdContaDebito(movimentoConta) : ((movimentoConta.Conta as Conta).CodigoContabil))
                .ComTipoContaCredito(HelperObject.Is<Debito>(movimentoConta.CreditoDebito) ? "B" : this.CalcularTipoContaCredito(movimentoConta))
                .ComContaCreditoOuCnpjCpfPessoa(HelperObject.Is<Debito>(movimentoConta.CreditoDebito) ? (movimentoConta.Conta as Conta).CodigoContabil : this.CalcularIdContaCredito(movimentoConta))
                .ComValorLancamento(movimentoConta.CreditoDebito.Valor)
                .ComHistorico(movimentoConta.Descricao)
                .ComDocumento(movimentoConta.Documento)
                .ComLancamentoContabil(string.Empty)
                .ComLancamentoGerencial(string.Empty)
                .ComLoteSped(string.Empty)
                .ComCodigoHistorico((movimentoConta.PlanoConta as PlanoConta).CodigoHistoricoContabil));

            return _arquivoSiescon.ComLancamentos(lancamentos.ToListEmptyWhenNull());
        }

        /// <summary>
        /// Returns "F" only when the movement exposes a Pessoa that has a Fornecedor, and "B" in
        /// every other case, including movements without a person.
        /// </summary>
        private string CalcularTipoContaDebito(MovimentoConta movimentoConta)
        {
            var movimentoContaPessoaEspecie = HelperObject.To<IMovimentoContaPessoaEspecie>(movimentoConta);
            var pessoa = movimentoContaPessoaEspecie != null ? movimentoContaPessoaEspecie.Pessoa as Pessoa : null;

            if (pessoa != null && HelperObject.IsNotNull(pessoa.Fornecedor))
            {
                return "F";
            }
            return "B";
        }

        /// <summary>
        /// Returns the same choice as the tipo above: the supplier's CpfCnpj when the tipo is "F",
        /// otherwise the plan's CodigoContabil.
        /// </summary>
        private string CalcularIdContaDebito(MovimentoConta movimentoConta)
        {
            var movimentoContaPessoaEspecie = HelperObject.To<IMovimentoContaPessoaEspecie>(movimentoConta);
            var pessoa = movimentoContaPessoaEspecie != null ? movimentoContaPessoaEspecie.Pessoa as Pessoa : null;

            if (pessoa != null && HelperObject.IsNotNull(pessoa.Fornecedor))
            {
                return pessoa.CpfCnpj;
            }
            return (movimentoConta.PlanoConta as PlanoConta).CodigoContabil;
        }

        /// <summary>
        /// Mirrors the debit rule but checks Cliente, returning "C" for a customer and "B"
        /// otherwise.
        /// </summary>
        private string CalcularTipoContaCredito(MovimentoConta movimentoConta)
        {
            var movimentoContaPessoaEspecie = HelperObject.To<IMovimentoContaPessoaEspecie>(movimentoConta);
            var pessoa = movimentoContaPessoaEspecie != null ? movimentoContaPessoaEspecie.Pessoa as Pessoa : null;

            if (pessoa != null && HelperObject.IsNotNull(pessoa.Cliente))
            {
                return "C";
            }
            return "B";
        }

        /// <summary>
        /// Returns the customer's CpfCnpj when one is found, otherwise the plan's CodigoContabil,
        /// matching the tipo "C" or "B".
        /// </summary>
        private string CalcularIdContaCredito(MovimentoConta movimentoConta)
        {
            var movimentoContaPessoaEspecie = HelperObject.To<IMovimentoContaPessoaEspecie>(movimentoConta);
            var pessoa = movimentoContaPessoaEspecie != null ? movimentoContaPessoaEspecie.Pessoa as Pessoa : null;

            if (pessoa != null && HelperObject.IsNotNull(pessoa.Cliente))
            {
                return pessoa.CpfCnpj;
            }
            return (movimentoConta.PlanoConta as PlanoConta).CodigoContabil;
        }

        /// <summary>
        /// Resets both static fields, so the next GetInstance builds a new builder with an empty
        /// file.
        /// </summary>
        public virtual void Dispose()
        {
            _arquivoSiescon = null;
            _arquivoSiesconMovimentosContaBuilder = null;
        }
    }
}
