/*
 * Entity holding a company reference, a start and end date, a state, document references, person
 * and product/service references, prices and a history list. The full constructor validates only
 * the company reference, converts the person and product/service strings to ObjectIds and stores
 * every other argument as given. LocacaoFactory builds instances by collecting these values and
 * calling this constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Locacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Locacoes
{
    [CollectionName("Locacoes")]
    public class Locacao : Core.Entity, IEntityEmpresa
    {
        #region [ Constructors ]
        public Locacao(ObjectId empresaReferencia,
                       DateTime dataInicialLocacao,
                       DateTime dataFinalLocacao,
                       string observacao,
                       SituacaoLocacao situacaoLocacao,
                       long davOsGerado,
                       string davOsReferencia,
                       string usuario,
                       IEnumerable<HistoricoLocacao> historicos,
                       string produtoServicoReferencia,
                       string pessoaReferencia,
                       string objetoReferencia,
                       decimal precoUnitario,
                       decimal totalPrePagamento,
                       decimal totalDescontoJaAplicado,
                       long numeroLocacao,
                       bool ativo = true,
                       TimeSpan versao = new TimeSpan(),
                       ObjectId id = new ObjectId())
           : base(ativo, versao, id)
        {
            // The company reference is the only argument validated: an ObjectId for which
            // IsDefaultOrEmpty holds throws with exception_NaoPodeSerNulo before any property is
            // assigned.
            AssertionConcern.AssertArgumentFalse(Core.HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Resources.Messages.exception_NaoPodeSerNulo, "EmpresaReferencia", GetType().Name));
            EmpresaReferencia = empresaReferencia;
            // No ordering between DataInicialLocacao and DataFinalLocacao is checked here, and
            // both stay publicly settable afterwards.
            DataInicialLocacao = dataInicialLocacao;
            DataFinalLocacao = dataFinalLocacao;
            Observacao = observacao;
            SituacaoLocacao = situacaoLocacao;
            DavOsGerado = davOsGerado;
            DavOsReferencia = davOsReferencia;
            Usuario = usuario;
            // These two references arrive as strings and are parsed here with TryParseReferencia,
            // whereas EmpresaReferencia must already be passed in as an ObjectId.
            ProdutoServicoEmpresaReferencia = Core.HelperObjectId.TryParseReferencia(produtoServicoReferencia);
            PessoaReferencia = Core.HelperObjectId.TryParseReferencia(pessoaReferencia);
            // Historicos receives the result of ToListEmptyWhenNull rather than the argument
            // itself; its public setter can still replace it later.
            var listaHistoricos = historicos.ToListEmptyWhenNull();
            Historicos = listaHistoricos;
            ObjetoReferencia = objetoReferencia;
            PrecoUnitario = precoUnitario;
            TotalPrePagamento = totalPrePagamento;
            TotalDescontoJaAplicado = totalDescontoJaAplicado;
            NumeroLocacao = numeroLocacao;
        }

        /// <summary>
        /// Sets no properties and runs no assertion, so an instance built this way can carry a
        /// default EmpresaReferencia.
        /// </summary>
        public Locacao()
        {
        }
        #endregion

        #region [ Properties ]
        /// <summary>
        /// Properties with public setters (dates, Observacao, Usuario, the DavOs fields,
        /// SituacaoLocacao, Historicos) can change after construction, bypassing the constructor;
        /// the references, number and monetary values are set only by the constructor or
        /// subclasses.
        /// </summary>
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual ObjectId PessoaReferencia { get; protected set; }
        public virtual DateTime DataInicialLocacao { get; set; }
        public virtual DateTime DataFinalLocacao { get; set; }
        public virtual string Observacao { get; set; }
        public virtual long NumeroLocacao { get; protected set; }
        public virtual string Usuario { get; set; }
        public virtual long DavOsGerado { get; set; }
        public virtual string DavOsReferencia { get; set; }
        public virtual SituacaoLocacao SituacaoLocacao { get; set; }
        public virtual IEnumerable<HistoricoLocacao> Historicos { get; set; }
        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }
        public virtual string ObjetoReferencia { get; protected set; }
        public virtual decimal PrecoUnitario { get; protected set; }
        public virtual decimal TotalPrePagamento { get; protected set; }
        public virtual decimal TotalDescontoJaAplicado { get; protected set; }
        #endregion
    }
}
