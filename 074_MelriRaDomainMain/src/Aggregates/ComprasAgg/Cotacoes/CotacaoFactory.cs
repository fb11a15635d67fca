/*
 * Builds Cotacao instances through a fluent chain. Each Setar method stores one value in a private
 * field and returns the same factory, so calls can be strung together in any order before Criar.
 * Criar reads the fields as they stand at that moment and passes them to the Cotacao constructor.
 * It also adds the Versao and Id held by the base class and always marks the result active. Fields
 * that were never set keep their type defaults.
 */
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    public class CotacaoFactory : FactoryEntityBase<CotacaoFactory>
    {
        #region [ Variáveis Locais ]

        /// <summary>
        /// Backing fields for the chain. They start at type defaults (zero, null, default DateTime
        /// and default ObjectId) and nothing here resets them, so a reused factory carries earlier
        /// values into later Criar calls.
        /// </summary>
        private long numero;
        private string descricao;
        private DateTime dataHoraEmissao;
        private DateTime dataLimiteResposta;
        private ObjectId empresaReferencia;
        private string cpfCnpjEmitente;
        private string nomeUsuario;
        private string observacao;
        private SituacaoCotacao situacao;
        /// <summary>
        /// The collection fields keep the reference passed in rather than a copy, and Criar
        /// forwards that same reference. A null sequence is stored without any check.
        /// </summary>
        private IEnumerable<ItemCotacao> itens;
        private IEnumerable<ParticipanteCotacao> participantes;
        private IEnumerable<ApuracaoItem> apuracoes;
        private IEnumerable<HistoricoCotacao> historicos;
        private IEnumerable<PedidoCompraGerado> pedidosCompraGerados;

        #endregion

        #region [ Métodos com comportamento polimórfico ]

        /// <summary>
        /// Every setter has this shape: virtual so a subclass can override it, NoInlining so the
        /// JIT keeps it as a separate call, a plain assignment with no validation, then return this
        /// for chaining.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarNumero(long numero)
        {
            this.numero = numero;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarDescricao(string descricao)
        {
            this.descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            this.dataHoraEmissao = dataHoraEmissao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarDataLimiteResposta(DateTime dataLimiteResposta)
        {
            this.dataLimiteResposta = dataLimiteResposta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            this.empresaReferencia = empresaReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarCpfCnpjEmitente(string cpfCnpjEmitente)
        {
            this.cpfCnpjEmitente = cpfCnpjEmitente;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarNomeUsuario(string nomeUsuario)
        {
            this.nomeUsuario = nomeUsuario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarObservacao(string observacao)
        {
            this.observacao = observacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarSituacao(SituacaoCotacao situacao)
        {
            this.situacao = situacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarItens(IEnumerable<ItemCotacao> itens)
        {
            this.itens = itens;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarParticipantes(IEnumerable<ParticipanteCotacao> participantes)
        {
            this.participantes = participantes;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarApuracoes(IEnumerable<ApuracaoItem> apuracoes)
        {
            this.apuracoes = apuracoes;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarHistoricos(IEnumerable<HistoricoCotacao> historicos)
        {
            this.historicos = historicos;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CotacaoFactory SetarPedidosCompraGerados(IEnumerable<PedidoCompraGerado> pedidosCompraGerados)
        {
            this.pedidosCompraGerados = pedidosCompraGerados;
            return this;
        }

        /// <summary>
        /// Criar does not check that required values were set. A factory on which only
        /// SetarNumero(5) was called yields a Cotacao with numero 5, null descricao, observacao and
        /// collections, and default dates and company reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Cotacao Criar()
        {
            // Ativo is fixed to true here, so no chain of setters can produce an inactive quote.
            // Versao and Id are not set by this class; they come from the inherited
            // FactoryEntityBase members.
            return new Cotacao(
                    numero: this.numero,
                    descricao: this.descricao,
                    dataHoraEmissao: this.dataHoraEmissao,
                    dataLimiteResposta: this.dataLimiteResposta,
                    empresaReferencia: this.empresaReferencia,
                    cpfCnpjEmitente: this.cpfCnpjEmitente,
                    nomeUsuario: this.nomeUsuario,
                    itens: this.itens,
                    participantes: this.participantes,
                    situacao: this.situacao,
                    apuracoes: this.apuracoes,
                    historicos: this.historicos,
                    observacao: this.observacao,
                    pedidosCompraGerados: this.pedidosCompraGerados,
                    ativo: true,
                    _Versao: this.Versao,
                    _Id: this.Id);
        }

        #endregion
    }
}
