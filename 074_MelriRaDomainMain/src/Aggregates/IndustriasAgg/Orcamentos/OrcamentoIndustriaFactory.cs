/*
 * Builds industry budget entities. Chained Setar calls store the number, the issue and validity
 * date-times, the person, a note, the user name, the company reference and the items. Each call
 * returns the factory, so calls can be strung together before Criar. Criar parses the company
 * reference string into an ObjectId and passes all values, plus Versao and Id from
 * EntityVersaoFactory, to the OrcamentoIndustria constructor.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Model;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos
{
    public class OrcamentoIndustriaFactory : EntityVersaoFactory<OrcamentoIndustriaFactory>
    {
        #region Atributos

        private DateTime dataHoraEmissao;
        private DateTime dataHoraValidade;
        private string empresaReferencia;
        /// <summary>
        /// The factory keeps the sequence reference exactly as passed. It is handed to the entity
        /// without being enumerated or copied here.
        /// </summary>
        private IEnumerable<ItemOrcamentoIndustria> itens;
        private string nomeUsuario;
        private long numero;
        private string observacao;
        /// <summary>
        /// A full Pessoa object, not a reference string, so no parsing happens for it in Criar.
        /// </summary>
        private Pessoa pessoa;

        #endregion

        #region Metodos

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrcamentoIndustriaFactory SetarNumero(long numero)
        {
            this.numero = numero;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrcamentoIndustriaFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            this.dataHoraEmissao = dataHoraEmissao;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrcamentoIndustriaFactory SetarDataHoraValidade(DateTime dataHoraValidade)
        {
            this.dataHoraValidade = dataHoraValidade;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrcamentoIndustriaFactory SetarPessoa(Pessoa pessoa)
        {
            this.pessoa = pessoa;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrcamentoIndustriaFactory SetarObservacao(string observacao)
        {
            this.observacao = observacao;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrcamentoIndustriaFactory SetarNomeUsuario(string nomeUsuario)
        {
            this.nomeUsuario = nomeUsuario;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrcamentoIndustriaFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            this.empresaReferencia = empresaReferencia;

            return this;
        }

        /// <summary>
        /// A null itens is stored as null; nothing here checks it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrcamentoIndustriaFactory SetarItens(IEnumerable<ItemOrcamentoIndustria> itens)
        {
            this.itens = itens;

            return this;
        }

        /// <summary>
        /// Each call creates a new OrcamentoIndustria from the factory's current state. Fields
        /// never set arrive as defaults, such as DateTime.MinValue for the dates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrcamentoIndustria Criar()
        {
            // Versao and Id are inherited from EntityVersaoFactory. Only the company reference is
            // converted before the call.
            return new OrcamentoIndustria(numero, dataHoraEmissao, dataHoraValidade, pessoa, observacao, nomeUsuario, HelperObjectId.TryParseReferencia(this.empresaReferencia), itens, Versao, Id);
        }

        #endregion
    }
}
