/*
 * Extends the shared Registro21 value set with five BaseIrpj and AliquotaIrpj pairs and a
 * DeducoesSimplesMeEppUf amount, and renders the record as one text line. The protected
 * constructor forwards the shared values to the Registro21 base and stores the eleven extra values
 * itself. Each Com* method here assigns one of those values and returns a fresh copy from Build.
 * ObterLinha writes the pairs interleaved, base then rate, after the leading amounts and before
 * the DesmembraValorContabil fields.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// The base is given this class as its type argument so that its Build override returns
    /// Registro21S.
    /// </summary>
    public class Registro21S : Registro21<Registro21S>, IRegistro
    {
        #region PrivateConstructors

        public Registro21S() { }

        /// <summary>
        /// Called only from Build. With 32 mostly decimal parameters, the order here and in Build
        /// must match one for one, since swapping two decimals still compiles.
        /// </summary>
        protected Registro21S(decimal valorcontabil, decimal frete, decimal seguro, decimal outrasdespesas,
            decimal descontoglobal, decimal basecalculoicmsstretido, decimal valoricmsstretido,
            decimal desmembravalorcontabil1, decimal desmembravalorcontabil2, decimal desmembravalorcontabil3,
            decimal desmembravalorcontabil4, decimal desmembravalorcontabil5, decimal piscofins,
            decimal apropriacaocreditoativoimobilizado, decimal ressarcimentosubstituicaotributaria,
            decimal transferenciacredito, decimal complementovalornficms, decimal serviconaotributado,
            decimal abatimentonaotributado, string centrocustosdebito, string centrocustoscredito, decimal baseIrpj1,
            decimal aliquotaIrpj1, decimal baseIrpj2, decimal aliquotaIrpj2, decimal baseIrpj3, decimal aliquotaIrpj3,
            decimal baseIrpj4, decimal aliquotaIrpj4, decimal baseIrpj5, decimal aliquotaIrpj5,
            decimal deducoesSimplesMeEppUf)
            : base(valorcontabil, frete, seguro, outrasdespesas, descontoglobal, basecalculoicmsstretido,
                valoricmsstretido, desmembravalorcontabil1, desmembravalorcontabil2,
                desmembravalorcontabil3, desmembravalorcontabil4, desmembravalorcontabil5, piscofins,
                apropriacaocreditoativoimobilizado, ressarcimentosubstituicaotributaria, transferenciacredito,
                complementovalornficms, serviconaotributado,
                abatimentonaotributado, centrocustosdebito, centrocustoscredito)
        {
            // Each pair is stored independently, and nothing links a rate to its base, so a member
            // that is never set stays 0.
            BaseIrpj1 = baseIrpj1;
            AliquotaIrpj1 = aliquotaIrpj1;
            BaseIrpj2 = baseIrpj2;
            AliquotaIrpj2 = aliquotaIrpj2;
            BaseIrpj3 = baseIrpj3;
            AliquotaIrpj3 = aliquotaIrpj3;
            BaseIrpj4 = baseIrpj4;
            AliquotaIrpj4 = aliquotaIrpj4;
            BaseIrpj5 = baseIrpj5;
            AliquotaIrpj5 = aliquotaIrpj5;
            DeducoesSimplesMeEppUf = deducoesSimplesMeEppUf;
        }

        #endregion

        #region PublicProperties

        public decimal BaseIrpj1 { get; protected set; }

        public decimal AliquotaIrpj1 { get; protected set; }

        public decimal BaseIrpj2 { get; protected set; }

        public decimal AliquotaIrpj2 { get; protected set; }

        public decimal BaseIrpj3 { get; protected set; }

        public decimal AliquotaIrpj3 { get; protected set; }

        public decimal BaseIrpj4 { get; protected set; }

        public decimal AliquotaIrpj4 { get; protected set; }

        public decimal BaseIrpj5 { get; protected set; }

        public decimal AliquotaIrpj5 { get; protected set; }

        public decimal DeducoesSimplesMeEppUf { get; protected set; }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Appends the extra values after the shared ones in the constructor's order: the five
        /// Base/Aliquota pairs, then DeducoesSimplesMeEppUf.
        /// </summary>
        protected override Registro21S Build()
        {
            return new Registro21S(ValorContabil, Frete, Seguro, OutrasDespesas,
                DescontoGlobal, BaseCalculoIcmsStRetido, ValorIcmsStRetido,
                DesmembraValorContabil1, DesmembraValorContabil2, DesmembraValorContabil3,
                DesmembraValorContabil4, DesmembraValorContabil5, PisCofins,
                ApropriacaoCreditoAtivoImobilizado, RessarcimentoSubstituicaoTributaria,
                TransferenciaCredito, ComplementoValorNfIcms, ServicoNaoTributado, AbatimentoNaoTributado, CentroCustosDebito, CentroCustosCredito, BaseIrpj1, AliquotaIrpj1, BaseIrpj2, AliquotaIrpj2, BaseIrpj3, AliquotaIrpj3, BaseIrpj4, AliquotaIrpj4, BaseIrpj5, AliquotaIrpj5, DeducoesSimplesMeEppUf);
        }

        /// <summary>
        /// Like every setter here, it assigns on the current instance and returns the copy from
        /// Build, so the value is on both objects.
        /// </summary>
        public Registro21S ComBaseIrpj1(decimal baseirpj1)
        {
            BaseIrpj1 = baseirpj1;
            return Build();
        }

        public Registro21S ComAliquotaIrpj1(decimal aliquotairpj1)
        {
            AliquotaIrpj1 = aliquotairpj1;
            return Build();
        }

        public Registro21S ComBaseIrpj2(decimal baseirpj2)
        {
            BaseIrpj2 = baseirpj2;
            return Build();
        }

        public Registro21S ComAliquotaIrpj2(decimal aliquotairpj2)
        {
            AliquotaIrpj2 = aliquotairpj2;
            return Build();
        }

        public Registro21S ComBaseIrpj3(decimal baseirpj3)
        {
            BaseIrpj3 = baseirpj3;
            return Build();
        }

        public Registro21S ComAliquotaIrpj3(decimal aliquotairpj3)
        {
            AliquotaIrpj3 = aliquotairpj3;
            return Build();
        }

        public Registro21S ComBaseIrpj4(decimal baseirpj4)
        {
            BaseIrpj4 = baseirpj4;
            return Build();
        }

        public Registro21S ComAliquotaIrpj4(decimal aliquotairpj4)
        {
            AliquotaIrpj4 = aliquotairpj4;
            return Build();
        }

        public Registro21S ComBaseIrpj5(decimal baseirpj5)
        {
            BaseIrpj5 = baseirpj5;
            return Build();
        }

        public Registro21S ComAliquotaIrpj5(decimal aliquotairpj5)
        {
            AliquotaIrpj5 = aliquotairpj5;
            return Build();
        }

        /// <summary>
        /// Sets the amount that ObterLinha writes right after the fifth pair.
        /// </summary>
        public Registro21S ComDeducoesSimplesMeEppUf(decimal deducoessimplesmeeppuf)
        {
            DeducoesSimplesMeEppUf = deducoessimplesmeeppuf;
            return Build();
        }

		public string ObterLinha()
		{
			// Unlike Registro21E, this layout gives Frete, Seguro, OutrasDespesas and
			// DescontoGlobal a size argument of 9 while ValorContabil keeps 12. Each BaseIrpj
			// takes 9 and each AliquotaIrpj takes 4. Blank fillers of 6 and 10 characters complete
			// the line.
			return string.Empty +
				Tipo +
				Formatos.FormatarNumerico(ValorContabil, 2, 12) +
				Formatos.FormatarNumerico(Frete, 2, 9) +
				Formatos.FormatarNumerico(Seguro, 2, 9) +
				Formatos.FormatarNumerico(OutrasDespesas, 2, 9) +
				Formatos.FormatarNumerico(DescontoGlobal, 2, 9) +
				Formatos.FormatarNumerico(BaseIrpj1, 2, 9) +
				Formatos.FormatarNumerico(AliquotaIrpj1, 2, 4) +
				Formatos.FormatarNumerico(BaseIrpj2, 2, 9) +
				Formatos.FormatarNumerico(AliquotaIrpj2, 2, 4) +
				Formatos.FormatarNumerico(BaseIrpj3, 2, 9) +
				Formatos.FormatarNumerico(AliquotaIrpj3, 2, 4) +
				Formatos.FormatarNumerico(BaseIrpj4, 2, 9) +
				Formatos.FormatarNumerico(AliquotaIrpj4, 2, 4) +
				Formatos.FormatarNumerico(BaseIrpj5, 2, 9) +
				Formatos.FormatarNumerico(AliquotaIrpj5, 2, 4) +
				Formatos.FormatarNumerico(DeducoesSimplesMeEppUf, 2, 9) +
				Formatos.FormatarNumerico(DesmembraValorContabil1, 2, 9) +
				Formatos.FormatarNumerico(DesmembraValorContabil2, 2, 9) +
				Formatos.FormatarNumerico(DesmembraValorContabil3, 2, 9) +
				Formatos.FormatarNumerico(DesmembraValorContabil4, 2, 9) +
				Formatos.FormatarNumerico(DesmembraValorContabil5, 2, 9) +
				Formatos.FormatarNumerico(PisCofins, 2, 9) +
				Formatos.FormatarNumerico(ApropriacaoCreditoAtivoImobilizado, 2, 9) +
				Formatos.FormatarNumerico(RessarcimentoSubstituicaoTributaria, 2, 9) +
				Formatos.FormatarNumerico(TransferenciaCredito, 2, 9) +
				Formatos.FormatarNumerico(ComplementoValorNfIcms, 2, 9) +
				Formatos.FormatarNumerico(ServicoNaoTributado, 2, 9) +
				Formatos.FormatarAlfanumerico("", 6, true, ' ') +
				Formatos.FormatarNumerico(AbatimentoNaoTributado, 2, 9) +
				Formatos.FormatarAlfanumerico(CentroCustosDebito, 4, true, ' ') +
				Formatos.FormatarAlfanumerico(CentroCustosCredito, 4, true, ' ') +
				Formatos.FormatarAlfanumerico("", 10, true, ' ');
		}
		#endregion
    }
}
