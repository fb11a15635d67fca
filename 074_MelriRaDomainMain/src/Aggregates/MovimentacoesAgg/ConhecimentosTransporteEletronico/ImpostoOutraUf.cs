/*
 * Holds the ICMS figures of an ImpostoCte whose situation code is fixed at 90, assembled through a
 * fluent builder. Criar returns a blank instance, each Com method stores one value and returns
 * that same instance for chaining, and Build copies the situation code and the four values into a
 * fresh object. The calling order is Criar, any Com methods, then Build; values never set stay at
 * decimal zero.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public partial class ImpostoOutraUf : ImpostoCte, IImpostoTributado, IImpostoReducaoBaseCalculo
    {
        /// <summary>
        /// Private, so outside code must start from Criar; fixes the situation code at 90 for every
        /// instance made here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ImpostoOutraUf()
            : base(90)
        {
        }

        #region Campos que Representam o Estado do Objeto
        /// <summary>
        /// Protected setters leave the Com methods as the only public way to change these values.
        /// </summary>
        public virtual decimal ValorBaseCalculoIcms { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual decimal ValorIcms { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual decimal PercentualIcms { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual decimal PercentualReducaoBaseCalculoIcms { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        #endregion

        #region Métodos de Criação do Objeto
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImpostoOutraUf Criar()
        {
            return new ImpostoOutraUf();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImpostoOutraUf ComValorBaseCalculoIcms(decimal valorBaseCalculoIcms)
        {
            ValorBaseCalculoIcms = valorBaseCalculoIcms;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImpostoOutraUf ComValorIcms(decimal valorIcms)
        {
            ValorIcms = valorIcms;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImpostoOutraUf ComPercentualIcms(decimal percentualIcms)
        {
            PercentualIcms = percentualIcms;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImpostoOutraUf ComPercentualReducaoBaseCalculoIcms(decimal percentualReducaoBaseCalculoIcms)
        {
            PercentualReducaoBaseCalculoIcms = percentualReducaoBaseCalculoIcms;
            return this;
        }

        /// <summary>
        /// Returns a separate instance, so Com calls made on the builder afterwards do not alter
        /// the object returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImpostoOutraUf Build()
        {
            return new ImpostoOutraUf(CodigoSituacaoTributaria, ValorBaseCalculoIcms, ValorIcms, PercentualIcms, PercentualReducaoBaseCalculoIcms);
        }
        #endregion
    }
}
