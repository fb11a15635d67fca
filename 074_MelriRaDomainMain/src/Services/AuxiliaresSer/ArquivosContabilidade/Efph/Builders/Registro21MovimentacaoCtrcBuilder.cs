/*
 * Maps one MovimentacaoCtrc onto a Registro21E accounting record. Criar yields a builder with no
 * Ctrc, ComCtrc stores the movement and returns a fresh builder carrying it through Build, and
 * ObterRegistro21 reads that movement to fill the record. ObterRegistro21 therefore needs ComCtrc
 * to run first, because on a builder from Criar alone Ctrc is null and its first member access
 * throws.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro21MovimentacaoCtrcBuilder
    {
        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro21MovimentacaoCtrcBuilder() {}


        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro21MovimentacaoCtrcBuilder(MovimentacaoCtrc ctrc)
        {
            Ctrc = ctrc;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Set only by the constructor and ComCtrc, and the protected setter keeps outside callers
        /// on the ComCtrc path.
        /// </summary>
        public virtual MovimentacaoCtrc Ctrc { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        #endregion


        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro21MovimentacaoCtrcBuilder Build()
        {
            // Passes on only the Ctrc reference, so the returned builder and this one point at the
            // same movement.
            return new Registro21MovimentacaoCtrcBuilder(Ctrc);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro21MovimentacaoCtrcBuilder Criar()
        {
            return new Registro21MovimentacaoCtrcBuilder();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro21MovimentacaoCtrcBuilder ComCtrc(MovimentacaoCtrc ctrc)
        {
            // Must be assigned before Build, which copies Ctrc from this instance into the new
            // builder.
            Ctrc = ctrc;

            return Build();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IRegistro ObterRegistro21()
        {
            // Only Total, TotalOutras, TotalDesconto, the ST-retained amounts and the PIS/COFINS
            // sum come from the movement, and every other amount is fixed at zero. PIS and COFINS
            // share one field, so TotalPis 1.65 plus TotalCofins 7.60 gives 9.25. The ST values
            // are read only when Percentual converts to
            // IPercentualCobradoAnteriormentePorSubstituicaoTributaria, and a null result falls
            // back to 0 through ??. The credit cost centre gets null and the debit one gets an
            // empty string.
            return Registro21E.Criar()
                              .ComValorContabil(Ctrc.Total)
                              .ComFrete(0M)
                              .ComSeguro(0M)
                              .ComOutrasDespesas(Ctrc.TotalOutras)
                              .ComDescontoGlobal(Ctrc.TotalDesconto)
                              .ComValorFunrural(0M)
                              .ComBaseCalculoIcmsStRetido(Ctrc.Percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.BaseCalculoStRetido ?? 0M)
                              .ComValorIcmsStRetido(Ctrc.Percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.ValorIcmsStRetido ?? 0M)
                              .ComDesmembraValorContabil1(0M)
                              .ComDesmembraValorContabil2(0M)
                              .ComDesmembraValorContabil3(0M)
                              .ComDesmembraValorContabil4(0M)
                              .ComDesmembraValorContabil5(0M)
                              .ComPisCofins(Ctrc.TotalPis + Ctrc.TotalCofins)
                              .ComApropriacaoCreditoAtivoImobilizado(0M)
                              .ComRessarcimentoSubstituicaoTributaria(0M)
                              .ComTransferenciaCredito(0M)
                              .ComComplementoValorNfIcms(0M)
                              .ComServicoNaoTributado(0M)
                              .ComAbatimentoNaoTributado(0M)
                              .ComCentroCustosCredito((string)null)
                              .ComCentroCustosDebito(string.Empty);
        } 
        
        #endregion


    }
}
