/*
 * Models one reduced-rate IBS/CBS tax entry of a transport document, holding nominal rates,
 * reduction percentages, presumed-credit percentages and a regular-rate reference. The tax and
 * presumed-credit amounts are computed on each read rather than stored. Each rate is first scaled
 * down by its reduction percentage, and CalculoService applies the resulting effective rate to the
 * inherited calculation base. Presumed-credit amounts build on those values, but are zero unless
 * their percentage is positive and the tax classification, looked up from the inherited situation
 * and classification codes, allows them. Regular amounts use the unreduced rates from
 * PercentualRegular instead.
 */
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Percentuais = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ImpostoAliquotaReduzidaReformaTributaria : ImpostoReformaTributariaCte, IImpostoTributadoReformaTributaria, IImpostoPercentualCreditoPresumido, IImpostoPercentualRegular, IImpostoReducaoBaseCalculoIbsCbs
    {
        #region Atributos

        private CodigoCreditoPresumidoIbsCbs codigoCreditoPresumidoIbsCbs;
        private decimal aliquotaIbs;
        private decimal aliquotaIbsMunicipio;
        private decimal aliquotaCbs;
        private decimal percentualCreditoPresumidoIbs;
        private decimal percentualCreditoPresumidoCbs;
        private decimal valorCreditoPresumidoIbsCondicaoSuspensiva;
        private decimal valorCreditoPresumidoCbsCondicaoSuspensiva;
        private decimal valorCreditoPresumidoIbsMunicipioCondicaoSuspensiva;
        private Percentuais.PercentualRegular percentualRegular;
        /// <summary>
        /// Reduction percentages are on a 0–100 scale: 0 leaves the rate unchanged, 100 makes the
        /// effective rate zero, and values above 100 would make it negative, since the setters do
        /// not limit them.
        /// </summary>
        private decimal percentualReducaoAliquotaIbs;
        private decimal percentualReducaoAliquotaIbsMunicipio;
        private decimal percentualReducaoAliquotaCbs;

        /// <summary>
        /// Example: AliquotaIbs 10 with PercentualReducaoAliquotaIbs 60 gives 10 × (1 − 0.6) = 4.
        /// Because these rates are computed on every read, they follow any later change to a rate
        /// or a reduction.
        /// </summary>
        public virtual decimal PercentualEfetivoIbs => aliquotaIbs * (1 - (percentualReducaoAliquotaIbs / 100));
        public virtual decimal PercentualEfetivoIbsMunicipio => aliquotaIbsMunicipio * (1 - (percentualReducaoAliquotaIbsMunicipio / 100));
        public virtual decimal PercentualEfetivoCbs => aliquotaCbs * (1 - (percentualReducaoAliquotaCbs / 100));

        #region Crédito presumido

        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get => codigoCreditoPresumidoIbsCbs; set => codigoCreditoPresumidoIbsCbs = value; }
        /// <summary>
        /// The base is applied to the effective (reduced) rate, not the nominal one; any rounding
        /// or scaling of the amount is left to CalculoService.
        /// </summary>
        public virtual decimal ValorIbsUf => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoIbs);
        public virtual decimal ValorIbsMunicipio => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoIbsMunicipio);
        public virtual decimal ValorCbs => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoCbs);
        /// <summary>
        /// Total IBS is the state share plus the municipal share.
        /// </summary>
        public virtual decimal ValorIbs => ValorIbsUf + ValorIbsMunicipio;
        public virtual decimal AliquotaIbs { get => aliquotaIbs; set => aliquotaIbs = value; }
        public virtual decimal AliquotaIbsMunicipio { get => aliquotaIbsMunicipio; set => aliquotaIbsMunicipio = value; }
        public virtual decimal AliquotaCbs { get => aliquotaCbs; set => aliquotaCbs = value; }
        public virtual decimal PercentualCreditoPresumidoIbs { get => percentualCreditoPresumidoIbs; set => percentualCreditoPresumidoIbs = value; }
        public virtual decimal PercentualCreditoPresumidoCbs { get => percentualCreditoPresumidoCbs; set => percentualCreditoPresumidoCbs = value; }
        /// <summary>
        /// When the percentage is zero or negative, the short-circuit returns zero without touching
        /// the repository. Otherwise a new repository is created on every read and the
        /// classification is fetched by the inherited CodigoSituacaoTributariaIbsCbs and
        /// ClassificacaoTributaria.Codigo. The credit scales its base by the complement of the
        /// percentage, so 20 keeps 80% of it.
        /// </summary>
        public virtual decimal ValorCreditoPresumidoIbs =>
            PercentualCreditoPresumidoIbs <= 0 || !new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(CodigoSituacaoTributariaIbsCbs, ClassificacaoTributaria.Codigo).ObterPercentuaisCreditoPresumidoVisivel
                ? 0
                : (ValorIbs + ValorIbsMunicipio) * (1 - (PercentualCreditoPresumidoIbs / 100));

        /// <summary>
        /// Same gate as the IBS credit, applied to ValorCbs alone; for example, ValorCbs 50 with a
        /// percentage of 20 gives 50 × 0.8 = 40.
        /// </summary>
        public virtual decimal ValorCreditoPresumidoCbs =>
            PercentualCreditoPresumidoCbs <= 0 || !new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(CodigoSituacaoTributariaIbsCbs, ClassificacaoTributaria.Codigo).ObterPercentuaisCreditoPresumidoVisivel
                ? 0
                : ValorCbs * (1 - (PercentualCreditoPresumidoCbs / 100));

        /// <summary>
        /// Suspensive-condition credit amounts are stored as they are set and are not derived from
        /// the rates or the base.
        /// </summary>
        public virtual decimal ValorCreditoPresumidoIbsCondicaoSuspensiva { get => valorCreditoPresumidoIbsCondicaoSuspensiva; set => valorCreditoPresumidoIbsCondicaoSuspensiva = value; }
        public virtual decimal ValorCreditoPresumidoCbsCondicaoSuspensiva { get => valorCreditoPresumidoCbsCondicaoSuspensiva; set => valorCreditoPresumidoCbsCondicaoSuspensiva = value; }
        public virtual decimal ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva { get => valorCreditoPresumidoIbsMunicipioCondicaoSuspensiva; set => valorCreditoPresumidoIbsMunicipioCondicaoSuspensiva = value; }

        #endregion

        #region IbsCbs Regular

        public virtual Percentuais.PercentualRegular PercentualRegular { get => percentualRegular; set => percentualRegular = value; }
        /// <summary>
        /// A null PercentualRegular gives a zero rate for all three regular amounts. These amounts
        /// use the regular table's rates and ignore this entry's reduction percentages.
        /// </summary>
        public virtual decimal ValorIbsRegular => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular?.AliquotaIbsUf ?? 0);
        public virtual decimal ValorIbsRegularMunicipio => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular?.AliquotaIbsMunicipio ?? 0);
        public virtual decimal ValorCbsRegular => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular?.AliquotaCbs ?? 0);


        #endregion

        #region IbsCbs Redução base de cálculo
        public virtual decimal PercentualReducaoAliquotaIbs { get => percentualReducaoAliquotaIbs; set => percentualReducaoAliquotaIbs = value; }
        public virtual decimal PercentualReducaoAliquotaIbsMunicipio { get => percentualReducaoAliquotaIbsMunicipio; set => percentualReducaoAliquotaIbsMunicipio = value; }
        public virtual decimal PercentualReducaoAliquotaCbs { get => percentualReducaoAliquotaCbs; set => percentualReducaoAliquotaCbs = value; }
        #endregion

        #endregion

        #region Construtores e Métodos

        public ImpostoAliquotaReduzidaReformaTributaria()
        {
            // Called in the constructor, so the inherited repository setup runs before any
            // property can be read.
            this.PopularRepositoriosValueObject();
        }

        #endregion
    }
}
