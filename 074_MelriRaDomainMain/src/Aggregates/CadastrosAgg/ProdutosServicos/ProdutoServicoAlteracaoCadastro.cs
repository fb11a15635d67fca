/*
 * Records a product/service registration's previous value and the start and end of its validity.
 * Two bookkeeping dates, one for SPED Fiscal and one for EFD Contribuições, can be set later
 * through separate methods. Subclasses only decide which field the stored value belongs to.
 */
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public abstract class ProdutoServicoAlteracaoCadastro
    {
        public virtual string ValorAnterior { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual DateTime DataInicio { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual DateTime DataFim { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Stays at default(DateTime), which is DateTime.MinValue, until
        /// SetarDataEscrituracaoSpedFiscal is called; DataEscrituracaoEfdContribuicoes behaves the
        /// same way with its own setter.
        /// </summary>
        public virtual DateTime DataEscrituracaoSpedFiscal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual DateTime DataEscrituracaoEfdContribuicoes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Nothing checks dataInicio against dataFim or rejects a null valorAnterior; all three
        /// values are stored as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ProdutoServicoAlteracaoCadastro(string valorAnterior, DateTime dataInicio, DateTime dataFim)
        {
            ValorAnterior = valorAnterior;
            DataInicio = dataInicio;
            DataFim = dataFim;
        }

        /// <summary>
        /// Can be called repeatedly, and each call overwrites the date set before.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarDataEscrituracaoSpedFiscal(DateTime dataEscrituracaoSpedFiscal)
        {
            DataEscrituracaoSpedFiscal = dataEscrituracaoSpedFiscal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarDataEscrituracaoEfdContribuicoes(DateTime dataEscrituracaoEfdContribuicoes)
        {
            DataEscrituracaoEfdContribuicoes = dataEscrituracaoEfdContribuicoes;
        }

        /// <summary>
        /// Because the class is abstract, this public constructor can only be reached from subclass
        /// constructors. It leaves all five properties at their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServicoAlteracaoCadastro()
        {

        }
    }
}
