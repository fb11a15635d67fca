/*
 * Turns paid installments into entries of a Siescon accounting file. Callers get the one shared
 * builder from GetInstance, set parameters and payments with the chained setters, then call Build,
 * which maps each payment to one entry and hands the list to a file object kept in static state.
 * Both must be set before Build, which reads them directly. Dispose clears the static state, so
 * the next GetInstance starts with a new builder and file.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Siescon.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Siescon
{
    public class ArquivoSiesconPagamentosBuilder
    {
        #region Atributos
        /// <summary>
        /// Created by the constructor and shared through the static instance, so each Build before
        /// Dispose returns this same file object.
        /// </summary>
        private static ArquivoSiescon _arquivoSiescon;
        private static ArquivoSiesconPagamentosBuilder _instance;
        #endregion

        #region Construtor
        private ArquivoSiesconPagamentosBuilder()
        {
            _arquivoSiescon = ArquivoSiescon.Criar();
        }
        #endregion

        #region Propriedades
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }
        #endregion

        #region Metodos Estaticos
        public static ArquivoSiesconPagamentosBuilder GetInstance()
        {
            // Reuses the existing builder; only the first call, or the first after Dispose, runs
            // the constructor and creates a new file.
            return _instance ?? (_instance = new ArquivoSiesconPagamentosBuilder());
        }
        #endregion

        #region Metodos
        public virtual ArquivoSiesconPagamentosBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual ArquivoSiesconPagamentosBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;
            return this;
        }

        public virtual ArquivoSiescon Build()
        {
            // Select is deferred, so entries are built when the result is enumerated in the return
            // statement. The credit side is always type "B" with the account's accounting code.
            // The document pairs number and order, for example Documento 123 and Ordem 2 give
            // "123-2".
            var lancamentos =
                Pagamentos.Select(
                    x =>
                    Lancamento.Criar()
                              .ComCodigoEstabelecimento(Parametros.Siescon.CodigoEstabelecimento)
															.ComDataLancamento(x.DataQuitacao)
															.ComTipoContaDebito(GetTipoContaPessoaLancamento(x))
															.ComContaDebitoOuCnpjCpfPessoa(ObterContaDebito(x))
															.ComTipoContaCredito("B")
															.ComContaCreditoOuCnpjCpfPessoa(x.Conta.CodigoContabil)
															.ComValorLancamento(x.ValorTotal)
															.ComHistorico(x.Descricao)
															.ComDocumento(string.Format("{0}-{1}", x.Documento, x.Ordem))
															.ComLancamentoContabil(string.Empty)
															.ComLancamentoGerencial(string.Empty)
															.ComLoteSped(string.Empty)
                              .ComCodigoHistorico(x.PlanoConta.CodigoHistoricoContabil));

            return _arquivoSiescon.ComLancamentos(lancamentos.ToListEmptyWhenNull());
        }

        private string GetTipoContaPessoaLancamento(ParcelaPagamento parcela)
        {
            // "F" when the person has a supplier, otherwise "B"; this matches the choice of debit
            // account below.
            return !((parcela.Pessoa.Fornecedor.IsNotNull())) ? "B" : "F";
        }

        private string ObterContaDebito(ParcelaPagamento a)
        {
            // A supplier is debited by CPF/CNPJ, anyone else by the chart-of-accounts accounting
            // code.
            return !((a.Pessoa.Fornecedor.IsNotNull())) ? (a.PlanoConta.CodigoContabil) : (a.Pessoa.CpfCnpj);
        }

        public virtual void Dispose()
        {
            // Clearing both fields makes the next GetInstance rebuild the builder and its file.
            _arquivoSiescon = null;
            _instance = null;
        }
        #endregion
    }
}
