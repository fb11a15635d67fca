/*
 * Turns one CTRC movement into a Registro23E accounting record. Criar starts an empty builder, and
 * ComCtrc stores the movement and returns a new builder that carries it. CriarRegistro23 then
 * reads the movement's Percentual as three optional tax views and fills the record from them and
 * from the movement's totals.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro23MovimentacaoCtrcBuilder
    {
        #region Propriedades

        /// <summary>
        /// Null on a builder from Criar until ComCtrc assigns it.
        /// </summary>
        public virtual MovimentacaoCtrc Ctrc { get; protected set; }

        #endregion

        #region Construtores

        private Registro23MovimentacaoCtrcBuilder()
        {
        }

        private Registro23MovimentacaoCtrcBuilder(MovimentacaoCtrc ctrc)
        {
            Ctrc = ctrc;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Copies only Ctrc into a fresh instance; ComCtrc has already set it on the current
        /// builder too, so both carry the same movement.
        /// </summary>
        protected virtual Registro23MovimentacaoCtrcBuilder Build()
        {
            return new Registro23MovimentacaoCtrcBuilder(Ctrc);
        }

        public static Registro23MovimentacaoCtrcBuilder Criar()
        {
            return new Registro23MovimentacaoCtrcBuilder();
        }

        public virtual Registro23MovimentacaoCtrcBuilder ComCtrc(MovimentacaoCtrc ctrc)
        {
            Ctrc = ctrc;
            return Build();
        }

        /// <summary>
        /// Requires ComCtrc first: with Ctrc still null, reading Ctrc.Percentual throws
        /// NullReferenceException.
        /// </summary>
        public virtual Registro23E CriarRegistro23()
        {
            // Each conversion is tried on its own, so any mix of the three views may be present;
            // an absent one (null) turns its fields into zero.
            var percentualTributado = HelperObject.To<IPercentualTributado>(Ctrc.Percentual);
            var percentualReducaoBaseCalculo = HelperObject.To<IPercentualReducaoBaseCalculo>(Ctrc.Percentual);
            var percentualInterestadual = HelperObject.To<IPercentualInterestadual>(Ctrc.Percentual);

            // Isento and outras come straight from the movement's totals, while the
            // rate-difference, DCIP and type fields are fixed at zero or an empty string.
            var registro23 = Registro23E.Criar()

            .ComBaseCalculo1(percentualTributado == null ? decimal.Zero : percentualTributado.ValorBaseCalculo)
            .ComAliquota1(percentualTributado == null ? decimal.Zero : percentualTributado.PercentualIcms)
            .ComValorIcms1(percentualTributado == null ? decimal.Zero : percentualTributado.Valor)
            .ComIsenta(Ctrc.TotalIsento)
            .ComOutras(Ctrc.TotalOutras)
            .ComBaseDiferencaAliquotaIcmsImobilizado(decimal.Zero)
            .ComAliquotaDiferencialAliquotaIcms(decimal.Zero)
            .ComValorDiferencialAliquotaIcms(decimal.Zero)
            .ComTipoDiferencialAliquotaIcms(string.Empty)
            .ComTipoLancamento(string.Empty)
            .ComBaseIcmsDcip(decimal.Zero)
            .ComAliquotaDcip(decimal.Zero)

            .ComReducaoBaseIcms(percentualReducaoBaseCalculo == null ? decimal.Zero : percentualReducaoBaseCalculo.PercentualReducaoBaseCalculo)

            .ComTotalFcpDestino(percentualInterestadual == null ? decimal.Zero : percentualInterestadual.ValorICMSFundoCombatePobreza)

            .ComTotalIcmsInternoDestino(percentualInterestadual == null ? decimal.Zero : percentualInterestadual.ValorICMSUFDestinatario)
            .ComTotalIcmsInternoRemetente(percentualInterestadual == null ? decimal.Zero : percentualInterestadual.ValorICMSUFRemetente);

            return registro23;
        }

        #endregion
    }
}
