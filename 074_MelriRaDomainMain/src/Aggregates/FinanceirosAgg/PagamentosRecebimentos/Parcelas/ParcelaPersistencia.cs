/*
 * Abstract stored base for installments, keeping order, due and issue dates, description,
 * document, person, account and company references, history and situation. The full constructor
 * truncates dates to midnight and draws a reference from a sequence when given zero. It then
 * registers search terms from the document, each description word and the reference. Setters
 * adjust document, issue date, reference and order afterwards, and only the document setters add
 * new search terms.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    /// <summary>
    /// Two non-unique compound indexes are declared. The first covers queries by company, then
    /// situation code, then due date. The second covers the same without company.
    /// </summary>
    [CompoundIndex("EmpresaReferencia_1_Situacao.Codigo_1_Vencimento_1", new[] { "EmpresaReferencia", "Situacao.Codigo", "Vencimento" }, Unique = false)]
    [CompoundIndex("Situacao.Codigo_1_Vencimento_1", new[] { "Situacao.Codigo", "Vencimento" }, Unique = false)]
    public abstract class ParcelaPersistencia : Core.Entity, IEntityEmpresa
    {
        #region Construtores

        protected ParcelaPersistencia(int ordem, string descricao, string documento, ObjectId pessoaReferencia,
            DateTime vencimento, DateTime dataEmissao, string observacao, long referencia,
            bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(ativo, versao, id)
        {
            Ordem = ordem;
            Descricao = descricao;
            Documento = documento;
            PessoaReferencia = pessoaReferencia;
            // Only the date part is kept, so a time of 14:30 becomes 00:00. SetarDataEmissao later
            // stores its value without this truncation.
            Vencimento = vencimento.Date;
            DataEmissao = dataEmissao.Date;
            Observacao = observacao;
            // Zero means no reference was given, so one value is drawn from the sequence generator
            // and the first is taken. Any nonzero value is kept as is.
            Referencia = referencia == 0 ? MelriRa.Infrastructure.Crosscutting.Function.Referencia.GerarSequencia(1).FirstOrDefault() : referencia;

            AdicionarInformacaoPesquisa(Documento);
            // Split with no arguments breaks on whitespace, so each word becomes its own search
            // term. Descricao must not be null here.
            AdicionarInformacaoPesquisa(Descricao.Split());
            AdicionarInformacaoPesquisa(Referencia.ToString());
        }

        public ParcelaPersistencia()
        {
        }

        #endregion

        public virtual int Ordem { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual long Referencia { get; protected set; }

        public virtual string Documento { get; protected set; }

        [Index(nameof(PessoaReferencia))]
        public virtual ObjectId PessoaReferencia { get; protected set; }

        public virtual DateTime Vencimento { get; protected set; }

        public virtual DateTime DataEmissao { get; protected set; }

        public virtual IEnumerable<Historico> Historico { get; protected set; }

        public virtual Situacao Situacao { get; protected set; }

        public virtual ObjectId ContaReferencia { get; protected set; }

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        #region Metodos

        public virtual void SetarDocumento(string documento)
        {
            // Only fills a null, empty or "0" document, and otherwise the call is ignored.
            // SetarDocumentoForcado overwrites unconditionally.
            if (string.IsNullOrEmpty(Documento) || Documento.Equals("0"))
            {
                Documento = documento;
                AdicionarInformacaoPesquisa(Documento);
            }
        }

        public virtual void SetarDocumentoForcado(string documento)
        {
            Documento = documento;
            AdicionarInformacaoPesquisa(Documento);
        }

        public virtual void SetarDataEmissao(DateTime dataEmissao)
        {
            DataEmissao = dataEmissao;
        }

        public virtual void SetarReferencia()
        {
            // Always replaces the reference with a fresh sequence value, even when one is already
            // set. No search term is added for the new value.
            Referencia = MelriRa.Infrastructure.Crosscutting.Function.Referencia.GerarSequencia(1).FirstOrDefault();
        }

        public virtual void SetarOrdem(int ordem)
        {
            Ordem = ordem;
        }

        // Repeats the constructor's three search-term steps from the current field values.
        protected virtual void AdicionarInformacoesPesquisa()
        {
            AdicionarInformacaoPesquisa(Documento);
            AdicionarInformacaoPesquisa(Descricao.Split());
            AdicionarInformacaoPesquisa(Referencia.ToString());
        }

        #endregion
    }
}
