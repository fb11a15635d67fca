/*
 * Extends the shared Registro21 value set with a Funrural amount and renders the result as one
 * text line. The protected constructor forwards the 21 shared values to the Registro21 base and
 * keeps ValorFunrural itself. Build creates a new instance from the current properties, and
 * ComValorFunrural assigns its value and then returns that copy. ObterLinha writes the base's
 * record type followed by amounts and codes in a fixed order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// The base is given this class as its type argument so that its Build override returns
    /// Registro21E.
    /// </summary>
    public class Registro21E : Registro21<Registro21E>, IRegistro
    {
        #region PrivateConstructors

        public Registro21E() { }

        /// <summary>
        /// Reached only through Build. The parameter order must match the Build call exactly,
        /// because most arguments are decimals and a swapped pair would still compile.
        /// </summary>
        protected Registro21E(decimal valorcontabil, decimal frete, decimal seguro, decimal outrasdespesas,
            decimal descontoglobal, decimal basecalculoicmsstretido, decimal valoricmsstretido,
            decimal desmembravalorcontabil1, decimal desmembravalorcontabil2, decimal desmembravalorcontabil3,
            decimal desmembravalorcontabil4, decimal desmembravalorcontabil5, decimal piscofins,
            decimal apropriacaocreditoativoimobilizado, decimal ressarcimentosubstituicaotributaria,
            decimal transferenciacredito, decimal complementovalornficms, decimal serviconaotributado,
            decimal abatimentonaotributado, string centrocustosdebito, string centrocustoscredito,
            decimal valorFunrural)
            : base(valorcontabil, frete, seguro, outrasdespesas, descontoglobal, basecalculoicmsstretido,
                valoricmsstretido, desmembravalorcontabil1, desmembravalorcontabil2,
                desmembravalorcontabil3, desmembravalorcontabil4, desmembravalorcontabil5, piscofins,
                apropriacaocreditoativoimobilizado, ressarcimentosubstituicaotributaria, transferenciacredito,
                complementovalornficms, serviconaotributado,
                abatimentonaotributado, centrocustosdebito, centrocustoscredito)
        {
            ValorFunrural = valorFunrural;
        }

        #endregion

        #region PublicProperties

        public decimal ValorFunrural { get; protected set; }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Passes the current base values first and ValorFunrural last, matching the constructor's
        /// parameter order.
        /// </summary>
        protected override Registro21E Build()
        {
            return new Registro21E(ValorContabil, Frete, Seguro, OutrasDespesas,
                DescontoGlobal, BaseCalculoIcmsStRetido, ValorIcmsStRetido,
                DesmembraValorContabil1, DesmembraValorContabil2, DesmembraValorContabil3,
                DesmembraValorContabil4, DesmembraValorContabil5, PisCofins, 
                ApropriacaoCreditoAtivoImobilizado, RessarcimentoSubstituicaoTributaria, TransferenciaCredito,
                ComplementoValorNfIcms, ServicoNaoTributado, AbatimentoNaoTributado, CentroCustosDebito, CentroCustosCredito, ValorFunrural);
        }

        /// <summary>
        /// Assigns on the current instance and returns the copy from Build, so both objects carry
        /// the new amount.
        /// </summary>
        public Registro21E ComValorFunrural(decimal valorFunrural)
        {
            ValorFunrural = valorFunrural;
            return Build();
        }

		public string ObterLinha()
		{
			// ValorFunrural is written between DescontoGlobal and BaseCalculoIcmsStRetido, not at
			// its constructor position. The first block of amounts uses 12 as the size argument
			// and the later block uses 9, and blank fillers of 6 and 19 characters pad the line.
			return string.Empty +
				Tipo +
				Formatos.FormatarNumerico(ValorContabil, 2, 12) +
				Formatos.FormatarNumerico(Frete, 2, 12) +
				Formatos.FormatarNumerico(Seguro, 2, 12) +
				Formatos.FormatarNumerico(OutrasDespesas, 2, 12) +
				Formatos.FormatarNumerico(DescontoGlobal, 2, 12) +

				Formatos.FormatarNumerico(ValorFunrural, 2, 12) +

				Formatos.FormatarNumerico(BaseCalculoIcmsStRetido, 2, 12) +
				Formatos.FormatarNumerico(ValorIcmsStRetido, 2, 12) +

				Formatos.FormatarNumerico(CodigoAntecipacaoIcms, 1, true, ' ') +
				Formatos.FormatarAlfanumerico(TipoIcmsStRetido, 1, true, ' ') +
				Formatos.FormatarNumerico(DesmembraValorContabil1, 2, 12) +
				Formatos.FormatarNumerico(DesmembraValorContabil2, 2, 12) +
				Formatos.FormatarNumerico(DesmembraValorContabil3, 2, 12) +
				Formatos.FormatarNumerico(DesmembraValorContabil4, 2, 12) +
				Formatos.FormatarNumerico(DesmembraValorContabil5, 2, 12) +
				Formatos.FormatarNumerico(PisCofins, 2, 9) +
				Formatos.FormatarNumerico(ApropriacaoCreditoAtivoImobilizado, 2, 9) +
				Formatos.FormatarNumerico(RessarcimentoSubstituicaoTributaria, 2, 9) +
				Formatos.FormatarNumerico(TransferenciaCredito, 2, 9) +
				Formatos.FormatarNumerico(ComplementoValorNfIcms, 2, 9) +
				Formatos.FormatarNumerico(ServicoNaoTributado, 2, 9) +
				Formatos.FormatarAlfanumerico("", 6, true, ' ') +
				Formatos.FormatarNumerico(AbatimentoNaoTributado, 2, 9) +
				Formatos.FormatarAlfanumerico(CentroCustosDebito,4,true, ' ') +
				Formatos.FormatarAlfanumerico(CentroCustosCredito,4,true, ' ') +
				Formatos.FormatarAlfanumerico("", 19, true, ' ');
		}

		#endregion
	}
}
