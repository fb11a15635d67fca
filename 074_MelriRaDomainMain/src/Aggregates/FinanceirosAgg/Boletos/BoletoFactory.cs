/*
 * Collects the values for a new Boleto through chained setter calls and then builds it in one step
 * with Criar. Each Setar method stores its argument in a private field and returns the same
 * factory, so the calls can be written as one chain in any order. A later call for the same field
 * overwrites the earlier value. Criar reads every field at the moment it runs, plus the inherited
 * Ativo, Versao and Id, and passes them to the Boleto constructor, so every setter meant to apply
 * must run before it.
 */
using MelriRa.Domain.Core;
using System;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using Aggregates = MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos
{
    public class BoletoFactory : FactoryEntityBase<BoletoFactory>
    {
        /// <summary>
        /// Fields that are never set keep their C# defaults when Criar runs: null for the strings,
        /// DateTime.MinValue for the dates, false for the flags, 0 for the counters and the default
        /// ObjectId for the references. Nothing here rejects such values.
        /// </summary>
        private string _nossoNumero;
        private SituacaoBoleto _situacao;
        private DateTime _dataProcessamento;
        private DateTime _dataRemessa;
        private ObjectId _parcelaReceberReferencia;
        private ObjectId _empresaReferencia;
        private Int32 _numeroSequencialArquivoRemessa;
        private ObjectId _contaReferencia;
        private string _nossoNumeroFormatado;
        private Int32 _numeroSequencialArquivo;
        private string _documento;
        private Boolean _solicitacaoDeBaixa;
        private Boolean _alteracaoVencimento;
        private Boolean _antecipado;
        private DateTime _dataAntecipacao;
        private string _parcelaPagamentoAntecipacaoReferencia;

        /// <summary>
        /// Like every setter below, this assigns the value without checking it, so null or empty
        /// strings pass through to the Boleto. It returns this so the next setter can follow in the
        /// same expression.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarNossoNumero(string nossoNumero)
        {
            _nossoNumero = nossoNumero;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarDocumento(string documento)
        {
            _documento = documento;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarSituacao(SituacaoBoleto situacao)
        {
            _situacao = situacao;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarDataProcessamento(DateTime dataProcessamento)
        {
            _dataProcessamento = dataProcessamento;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarDataRemessa(DateTime dataRemessa)
        {
            _dataRemessa = dataRemessa;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarParcelaReceberReferencia(ObjectId parcelaReceberReferencia)
        {
            _parcelaReceberReferencia = parcelaReceberReferencia;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;

            return this;
        }

        /// <summary>
        /// This counter and the one set by SetarNumeroSequencialArquivo are separate Int32 fields
        /// passed side by side to the Boleto constructor; setting one does not set the other.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarNumeroSequencialArquivoRemessa(Int32 numeroSequencialArquivoRemessa)
        {
            _numeroSequencialArquivoRemessa = numeroSequencialArquivoRemessa;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarNumeroSequencialArquivo(Int32 numeroSequencialArquivo)
        {
            _numeroSequencialArquivo = numeroSequencialArquivo;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarContaReferencia(ObjectId contaReferencia)
        {
            _contaReferencia = contaReferencia;

            return this;
        }

        /// <summary>
        /// Stored separately from _nossoNumero, and nothing here derives one from the other, so
        /// callers set both when both are wanted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarNossoNumeroFormatado(string nossoNumeroFormatado)
        {
            _nossoNumeroFormatado = nossoNumeroFormatado;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarSolicitacaoDeBaixa(Boolean solicitacaoDeBaixa)
        {
            _solicitacaoDeBaixa = solicitacaoDeBaixa;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarAlteracaoVencimento(Boolean alteracaoVencimento)
        {
            _alteracaoVencimento = alteracaoVencimento;

            return this;
        }

        /// <summary>
        /// This flag and the date from SetarDataAntecipacao are independent fields: marking a
        /// boleto antecipado does not fill in a date, which stays DateTime.MinValue unless it is
        /// set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarAntecipado(Boolean antecipado)
        {
            _antecipado = antecipado;

            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarDataAntecipacao(DateTime dataAntecipacao)
        {
            _dataAntecipacao = dataAntecipacao;

            return this;
        }

        /// <summary>
        /// Unlike the other references, which are ObjectId, this one is kept as a string and passed
        /// to the Boleto as given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BoletoFactory SetarParcelaPagamentoAntecipacaoReferencia(string parcelaPagamentoAntecipacaoReferencia)
        {
            _parcelaPagamentoAntecipacaoReferencia = parcelaPagamentoAntecipacaoReferencia;

            return this;
        }

        /// <summary>
        /// The factory is not cleared after building, so calling Criar again, or after changing a
        /// few setters, yields another Boleto carrying the same remaining values and the same
        /// inherited Ativo, Versao and Id unless those change in between.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Boleto Criar()
        {
            // Arguments are positional, and their order differs from the field declarations. The
            // two Int32 sequence numbers sit next to each other, as do the strings
            // _nossoNumeroFormatado and _documento, so swapping either pair would still compile
            // and silently store the values in the wrong places.
            return new Boleto(
                _contaReferencia,
                _empresaReferencia,
                _nossoNumero,
                _situacao,
                _dataProcessamento,
                _dataRemessa,
                _numeroSequencialArquivoRemessa,
                _numeroSequencialArquivo,
                _parcelaReceberReferencia,
                _nossoNumeroFormatado,
                _documento,
                _solicitacaoDeBaixa,
                _alteracaoVencimento,
                _antecipado,
                _dataAntecipacao,
                _parcelaPagamentoAntecipacaoReferencia,
                Ativo,
                Versao,
                Id);
        }
    }
}
