/*
 * Computes the IBS (state and municipal) and CBS amounts for a CT-e tax line from the inherited
 * base and the rates set on it, and derives presumed-credit values from percentages. Every tax
 * value is recomputed on each read through CalculoService, so changing the base or a rate changes
 * the results at once. Presumed credits come out as zero unless their percentage is positive and
 * the tax classification allows them. The suspensive-condition credit amounts are plain settable
 * values and are not derived.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{    
    public class ImpostoTributadoReformaTributaria : ImpostoReformaTributariaCte, IImpostoTributadoReformaTributaria, IImpostoPercentualCreditoPresumido
    {
        #region Propriedades

        public virtual decimal ValorIbsUf => CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.AliquotaIbs);

        public virtual decimal ValorIbsMunicipio => CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.AliquotaIbsMunicipio);

        public virtual decimal ValorCbs => CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.AliquotaCbs);

        /// <summary>
        /// Total IBS is the sum of the state and municipal parts, so a state part of 10.00 and a
        /// municipal part of 5.00 give 15.00.
        /// </summary>
        public virtual decimal ValorIbs => this.ValorIbsUf + this.ValorIbsMunicipio;
                
        public virtual decimal AliquotaIbs { get; set; }

        public virtual decimal AliquotaIbsMunicipio { get; set; }

        public virtual decimal AliquotaCbs { get; set; }
                
        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; set; }

        public virtual decimal PercentualCreditoPresumidoIbs { get; set; }

        public virtual decimal PercentualCreditoPresumidoCbs { get; set; }

        public virtual decimal ValorCreditoPresumidoIbs
        {
            get
            {
                // Returns zero when the percentage is zero or negative, or when the classification
                // found by situation code and classification code hides the presumed-credit
                // percentages. Because of the short-circuit, ClassificacaoTributaria is read only
                // when the percentage is positive, and a new repository is created on each read.
                if (this.PercentualCreditoPresumidoIbs <= 0 || !new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(this.CodigoSituacaoTributariaIbsCbs, this.ClassificacaoTributaria.Codigo).ObterPercentuaisCreditoPresumidoVisivel) return 0;
                return ((this.ValorIbs + this.ValorIbsMunicipio) * (1 - (this.PercentualCreditoPresumidoIbs / 100)));
            }
        }

        public virtual decimal ValorCreditoPresumidoCbs
        {
            get
            {
                if (this.PercentualCreditoPresumidoCbs <= 0 || !new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(this.CodigoSituacaoTributariaIbsCbs, this.ClassificacaoTributaria.Codigo).ObterPercentuaisCreditoPresumidoVisivel) return 0;
                return (this.ValorCbs * (1 - (this.PercentualCreditoPresumidoCbs / 100)));
            }
        }

        public virtual decimal ValorCreditoPresumidoIbsCondicaoSuspensiva { get; set; }

        public virtual decimal ValorCreditoPresumidoCbsCondicaoSuspensiva { get; set; }

        public virtual decimal ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva { get; set; }

        #endregion
    }
}
