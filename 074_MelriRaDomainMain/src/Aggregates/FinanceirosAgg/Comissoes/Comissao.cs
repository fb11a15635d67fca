/*
 * Models a commission owed to a collaborator for a company and a client, stored in the Comissoes
 * collection with a compound index on company, collaborator and situation. The constructor checks
 * the required parties and positive amounts, and Valor derives the amount from them. Situacao
 * carries the life cycle: Efetivar turns a Pendente commission into Efetivado under a new Id,
 * SetarGeradoParcelaPagar moves Efetivado to Gerado, and Cancelar cancels and deactivates anything
 * not yet Cancelado or Gerado.
 */
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes
{
    /// <summary>
    /// Comissão
    /// </summary>
    [CollectionName("Comissoes")]
    [CompoundIndex("EmpresaReferencia_1_Colaborador.PessoaReferencia_1_Situacao_1", new[] { "EmpresaReferencia", "Colaborador.PessoaReferencia", "Situacao" }, Unique = false)]
    public abstract class Comissao : Entity, IEntityEmpresa
    {
        #region Construtores

        // Derived types build a commission through this constructor; any failed assertion stops
        // construction before a property is assigned.
        protected Comissao(PessoaHistorico empresa, PessoaHistorico colaborador,
            decimal baseCalculo, decimal percentualComissao,
            SituacaoComissao situacao, PessoaHistorico pessoa,
            bool abatimentoComissao, bool ativo = true,
            System.TimeSpan versao = default(System.TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            AssertionConcern.AssertArgumentNotNull(pessoa, string.Format(Messages.exception_NaoPodeSerNulo, "Pessoa", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(situacao, string.Format(Messages.exception_NaoPodeSerNulo, "Situacao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(colaborador, string.Format(Messages.exception_NaoPodeSerNulo, "Colaborador", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(empresa, string.Format(Messages.exception_NaoPodeSerNulo,"Empresa", GetType().Name));
            // Zero and negative values both fail, so BaseCalculo and PercentualComissao are always
            // strictly positive after this constructor.
            AssertionConcern.AssertArgumentTrue(baseCalculo > 0, string.Format(Messages.exception_Invalido, "BaseCalculo", GetType().Name));
            AssertionConcern.AssertArgumentTrue(percentualComissao > 0, string.Format(Messages.exception_Invalido, "PercentualComissao", GetType().Name));

            EmpresaReferencia = empresa.PessoaReferencia;
            // Empresa is set only when the given history is an EmpresaHistorico; otherwise it
            // stays null, while EmpresaReferencia is still copied from the same object.
            Empresa = empresa as EmpresaHistorico;
            Colaborador = colaborador;
            BaseCalculo = baseCalculo;
            PercentualComissao = percentualComissao;
            Situacao = situacao;
            Pessoa = pessoa;
            AbatimentoComissao = abatimentoComissao;
        }

        // Skips every assertion and leaves all properties at their defaults.
        public Comissao()
        {
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Abatimento da comissão
        /// </summary>
        public virtual bool AbatimentoComissao { get; protected set; }

        /// <summary>
        /// Referência da empresa no qual a comissão pertence
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Empresa no qual a comissão pertence
        /// </summary>
        public virtual EmpresaHistorico Empresa { get; protected set; }

        /// <summary>
        /// Colaborador no qual a comissão pertence
        /// </summary>
        public virtual PessoaHistorico Colaborador { get; protected set; }

        /// <summary>
        /// Valor da base do cáluclo da comissão
        /// </summary>
        public virtual decimal BaseCalculo { get; protected set; }

        /// <summary>
        /// Percentual a ser comissionado
        /// </summary>
        public virtual decimal PercentualComissao { get; protected set; }

        /// <summary>
        /// Situação no qual a comissão se encontra
        /// </summary>
        public virtual SituacaoComissao Situacao { get; protected set; }

        /// <summary>
        /// Cliente no qual a comissão pertence
        /// </summary>
        public virtual PessoaHistorico Pessoa { get; protected set; }

        // Percentage of the base, rounded to two places and negated for a deduction; for example a
        // base of 1000 at 5 gives 50, or -50 when AbatimentoComissao is true.
        public virtual decimal Valor => AbatimentoComissao
            ? HelperDecimal.ArredondarParaDuasCasasDecimais(BaseCalculo * ((PercentualComissao * -1) / 100))
            : HelperDecimal.ArredondarParaDuasCasasDecimais(BaseCalculo * (PercentualComissao / 100));

        #endregion Propriedades

        #region Métodos
        // Returns the same instance in every case so calls can be chained.
        public virtual Comissao Cancelar()
        {
            if (Situacao == SituacaoComissao.Cancelado) return this;
            // A commission already turned into a payable installment cannot be cancelled.
            if (Situacao == SituacaoComissao.Gerado) return this;
            Situacao = SituacaoComissao.Cancelado;
            
            Desativar();
            return this;
        }

        // The Id held before any change is passed to ProcessamentoComissoes as the reference to
        // the original commission. Only a Pendente commission changes: it gets a new Id whose
        // timestamp comes from parcela.DataQuitacao and becomes Efetivado. In any other state the
        // result still wraps this commission, with the reference equal to its unchanged Id.
        public virtual ProcessamentoComissoes Efetivar(Parcela parcela, Parcela parcelaParcial = null)
        {
            var comissaoReferencia = Id;
            if (Situacao == SituacaoComissao.Pendente)
            {
                Id = ObjectId.GenerateNewId(parcela.DataQuitacao);
                Situacao = SituacaoComissao.Efetivado;
            }
            return new ProcessamentoComissoes(new List<Comissao>{ this }, comissaoReferencia);
        }

        // Only Efetivado advances to Gerado, so a commission reaches Gerado only after Efetivar;
        // other states are returned unchanged.
        public virtual Comissao SetarGeradoParcelaPagar()
        {
            if (Situacao != SituacaoComissao.Efetivado) return this;
            Situacao = SituacaoComissao.Gerado;
            return this;
        }
        #endregion
    }
}
