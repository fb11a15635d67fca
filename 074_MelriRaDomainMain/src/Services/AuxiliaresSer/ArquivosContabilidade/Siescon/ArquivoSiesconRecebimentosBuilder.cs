/*
 * Turns received installments into Siescon accounting entries and attaches them to a file object.
 * One shared builder is handed out by GetInstance, and the caller sets parameters and receipts
 * through the fluent methods before calling Build. Build maps each receipt to one entry and loads
 * the entries into the static file object. Dispose clears both static fields, so the next
 * GetInstance starts over with a new builder and a new file.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Siescon
{
    using System.Collections.Generic;
    using System.Linq;
    using Aggregates.AuxiliaresAgg.ArquivosContabilidade;
    using Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using Infrastructure.Crosscutting.ArquivoContabilidade.Siescon.Classes;
    using Infrastructure.Crosscutting.Helper;

    public class ArquivoSiesconRecebimentosBuilder
    {
        /// <summary>
        /// Static, so every caller shares this file object until Dispose; it is replaced only when
        /// the constructor runs.
        /// </summary>
        private static ArquivoSiescon _arquivoSiescon;
        private static ArquivoSiesconRecebimentosBuilder _arquivoSiesconRecebimentosBuilder;

        #region Construtor

        /// <summary>
        /// Private, so the only way to get a builder is GetInstance.
        /// </summary>
        private ArquivoSiesconRecebimentosBuilder()
        {
            _arquivoSiescon = ArquivoSiescon.Criar();
        }

        #endregion

        #region Propriedades

        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        #endregion

        #region GetInstance

        public static ArquivoSiesconRecebimentosBuilder GetInstance()
        {
            // Returns the cached builder, creating one only when none is cached, for example on
            // first use or after Dispose.
            return _arquivoSiesconRecebimentosBuilder ?? (_arquivoSiesconRecebimentosBuilder = new ArquivoSiesconRecebimentosBuilder());
        }

        #endregion

        #region Métodos para montar o Arquivo

        public virtual ArquivoSiesconRecebimentosBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            return this;
        }

        public virtual ArquivoSiesconRecebimentosBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;

            return this;
        }

        public virtual ArquivoSiescon Build()
        {
            // Both ComParametros and ComRecebimentos must be called first. The debit side is
            // always type "B" with the receipt account's code. When the person is a client, the
            // credit side is "C" with their CPF/CNPJ; otherwise it is "B" with the
            // chart-of-accounts code. For example, document 123 with order 2 gives "123-2".
            var lancamentos = Recebimentos.Select(a => Lancamento.Criar()
                .ComCodigoEstabelecimento(Parametros.Siescon.CodigoEstabelecimento)
                .ComDataLancamento(a.DataQuitacao)
                .ComTipoContaDebito("B")
                .ComContaDebitoOuCnpjCpfPessoa(a.Conta.CodigoContabil)
                .ComTipoContaCredito(a.Pessoa.Cliente.IsNotNull() ? "C" : "B")
                .ComContaCreditoOuCnpjCpfPessoa(a.Pessoa.Cliente.IsNotNull() ? a.Pessoa.CpfCnpj : a.PlanoConta.CodigoContabil)
                .ComValorLancamento(a.ValorTotal)
                .ComHistorico(a.Descricao)
                .ComDocumento($"{a.Documento}-{a.Ordem}")
                .ComLancamentoContabil(string.Empty)
                .ComLancamentoGerencial(string.Empty)
                .ComLoteSped(string.Empty)
                .ComCodigoHistorico(a.PlanoConta.CodigoHistoricoContabil));

            // Returns the shared file, so repeated Build calls return the same object until
            // Dispose.
            return _arquivoSiescon
                .ComLancamentos(lancamentos.ToListEmptyWhenNull());
        }

        #endregion

        #region Dispose

        public virtual void Dispose()
        {
            _arquivoSiescon = null;
            _arquivoSiesconRecebimentosBuilder = null;
        }

        #endregion

    }
}
