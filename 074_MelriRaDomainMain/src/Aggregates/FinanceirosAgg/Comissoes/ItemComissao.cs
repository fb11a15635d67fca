/*
 * Builds a commission line for a staff member. The Com methods fill a mutable draft and return
 * that same draft. Build hands the values to the private constructor, which checks them and yields
 * a separate instance. Checks run only there, so a draft may hold null or non-positive values
 * until Build is called.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes
{
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Domain.Main.Resources;

    using System.Runtime.CompilerServices;

    using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
    using MelriRa.Infrastructure.Crosscutting.Validation;

    public class ItemComissao
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ItemComissao()
        {
            
        }

        /// <summary>
        /// Only reached through Build. The checks run in the order shown, so when several values
        /// are bad, the first failing one decides which message is reported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ItemComissao(PessoaHistorico colaborador, decimal baseCalculo, decimal percentual, TipoComissao tipoComissao, bool abatimentoComissao)
        {
            #region Asserts

            AssertionConcern.AssertArgumentNotNull(colaborador, Messages.exception_NaoPodeSerNulo.FormatacaoCom("Vendedor/Técnico", nameof(ItemComissao)));

            // Base and percentual must both be strictly positive: a base of 100 with a percentual
            // of 5 passes, while a base of 0 or -10 fails here unless the colaborador check failed
            // first.
            AssertionConcern.AssertArgumentTrue(baseCalculo > 0, Messages.exception_Invalido.FormatacaoCom("Base de cálculo", nameof(ItemComissao)));
            AssertionConcern.AssertArgumentNotNull(tipoComissao, Messages.exception_NaoPodeSerNulo.FormatacaoCom("Tipo da comissão", nameof(ItemComissao)));
            AssertionConcern.AssertArgumentTrue(percentual > 0, Messages.exception_Invalido.FormatacaoCom("Percentual", nameof(ItemComissao)));

            #endregion

            Colaborador = colaborador;

            BaseCalculo = baseCalculo;
            TipoComissao = tipoComissao;
            Percentual = percentual;

            // AbatimentoComissao has no check; true and false are both accepted.
            AbatimentoComissao = abatimentoComissao;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Setters are protected, so outside code changes these values only through the Com methods
        /// on a draft.
        /// </summary>
        public virtual PessoaHistorico Colaborador { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual decimal BaseCalculo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual decimal Percentual { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual TipoComissao TipoComissao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual bool AbatimentoComissao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        #endregion

        #region Static

        /// <summary>
        /// Returns an unchecked draft with a null Colaborador, zero amounts and a false
        /// AbatimentoComissao; building it straight away fails the first check, on Colaborador.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ItemComissao Criar()
        {
            return new ItemComissao();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Like each other Com method, this assigns without any check and returns this, so chained
        /// calls all act on one draft.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemComissao ComColaborador(PessoaHistorico pessoaHistorico)
        {
            Colaborador = pessoaHistorico;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemComissao ComBaseCalculo(decimal baseCalculo)
        {
            BaseCalculo = baseCalculo;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemComissao ComPercentual(decimal percentual)
        {
            Percentual = percentual;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemComissao ComTipoComissao(TipoComissao tipoComissao)
        {
            TipoComissao = tipoComissao;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemComissao ComAbatimentoComissao(bool abatimentoComissao)
        {
            AbatimentoComissao = abatimentoComissao;

            return this;
        }

        /// <summary>
        /// Each call makes a new checked instance from the draft's current values; the draft stays
        /// as it is and can be adjusted and built again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemComissao Build()
        {
            return new ItemComissao(Colaborador, BaseCalculo, Percentual, TipoComissao, AbatimentoComissao);
        }
        #endregion
    }
}
