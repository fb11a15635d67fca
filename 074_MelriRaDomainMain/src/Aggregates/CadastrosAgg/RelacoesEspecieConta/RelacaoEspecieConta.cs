/*
 * Stores, per company, which account, chart-of-accounts plan and cost center a payment species
 * code maps to, plus an optional card administrator person. The constructor rejects a default or
 * empty company reference and keeps the administrator only as an id. It also adds the words of the
 * species description and of the account description as search terms. The resolved Pessoa is kept
 * in a private field: PreencherAdministradoraCartao reloads it from a list by that id, and
 * GetPessoa returns whatever was last stored.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta
{
    [CollectionName("RelacoesEspecieConta")]
    public class RelacaoEspecieConta : Entity, IEntityEmpresa
    {
        public RelacaoEspecieConta(ObjectId empresaReferencia, int codigoEspeciePagamento,
            string descricaoEspeciePagamento, Conta conta, PlanoConta planoConta, CentroCusto centroCusto, Pessoa pessoa,
            bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(),
                string.Format(Messages.exception_NaoPodeSerNulo, nameof(EmpresaReferencia), GetType().Name));

            EmpresaReferencia = empresaReferencia;
            CodigoEspeciePagamento = codigoEspeciePagamento;

            Conta = conta;
            PlanoConta = planoConta;
            CentroCusto = centroCusto;
            // A null person stores ObjectId.Empty, so a later PreencherAdministradoraCartao call
            // can match only a Pessoa whose Id equals ObjectId.Empty.
            AdministradoraCartaoReferencia = pessoa != null ? pessoa.Id : ObjectId.Empty;
            _pessoa = pessoa;

            // The null-conditional call passes null instead of throwing when the description is
            // null, while the account description below is split without such a guard.
            AdicionarInformacaoPesquisa(descricaoEspeciePagamento?.Split());
            AdicionarInformacaoPesquisa(conta.Descricao.Split());
        }


        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual int CodigoEspeciePagamento { get; protected set; }

        public virtual Conta Conta { get; protected set; }

        public virtual PlanoConta PlanoConta { get; protected set; }
        public virtual CentroCusto CentroCusto { get; protected set; }

        public virtual ObjectId AdministradoraCartaoReferencia { get; protected set; }
        

        public virtual void PreencherPlanoConta(PlanoConta planoConta)
        {
            PlanoConta = planoConta;
        }

        public virtual void PreencherCentroCusto(CentroCusto centroCusto)
        {
            CentroCusto = centroCusto;
        }

        /// <summary>
        /// Holds the resolved administrator object, while AdministradoraCartaoReferencia holds only
        /// its id; the two are tied together by the constructor and by
        /// PreencherAdministradoraCartao.
        /// </summary>
        private Pessoa _pessoa;

        public virtual void PreencherAdministradoraCartao(IEnumerable<Pessoa> pessoas)
        {
            // A null list, or a list with no Pessoa whose Id equals the stored reference, sets the
            // field to null and discards any person given to the constructor.
            _pessoa = pessoas != null ? pessoas.FirstOrDefault(a => a.Id.Equals(AdministradoraCartaoReferencia)) : null;
        }

        public virtual Pessoa GetPessoa()
        {
            return _pessoa;
        }


        /// <summary>
        /// Runs none of the constructor's assertions and leaves every property at its default
        /// value.
        /// </summary>
        public RelacaoEspecieConta()
        {
        }      
    }
}
