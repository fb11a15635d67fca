/*
 * Supplies a null-object version of ImpostoReformaTributariaDto for the IBS/CBS tax data. Every
 * overridden member returns a neutral value: zero for the situation code and for each decimal
 * rate, reduction, deferral, credit and amount, false for the two flags, and a new Null variant
 * for each of the three nested DTOs. Code that receives this object can read any member without
 * null checks. Because each getter returns a constant or a new object, nothing stored on the
 * instance changes what these members report.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class ImpostoReformaTributariaDtoNull : ImpostoReformaTributariaDto
    {
        public override int CodigoSituacaoTributariaIbsCbs => 0;
        /// <summary>
        /// A new Null object is built on every read, so two reads never return the same reference;
        /// compare these by content, not by identity.
        /// </summary>
        public override ClassificacaoTributariaIbsCbsDto ClassificacaoTributariaIbsCbs => new ClassificacaoTributariaIbsCbsDtoNull();
        public override CodigoCreditoPresumidoIbsCbsDto CodigoCreditoPresumidoIbsCbs => new CodigoCreditoPresumidoIbsCbsDtoNull();
        public override PercentualRegularDto PercentualRegularIbsCbs => new PercentualRegularDtoNull();
        public override bool VendaOrgaoGovernamental => false;
        /// <summary>
        /// Rates and percentages all read as zero, so any rate times base calculation gives zero;
        /// for example, a base of 100 times a zero rate yields 0.
        /// </summary>
        public override decimal AliquotaIbsUf => decimal.Zero;
        public override decimal AliquotaCbs => decimal.Zero;
        public override decimal PercentualReducaoAliquotaIbs => decimal.Zero;
        public override decimal PercentualReducaoAliquotaCbs => decimal.Zero;
        public override decimal PercentualDiferimentoIbs => decimal.Zero;
        public override decimal PercentualDiferimentoCbs => decimal.Zero;
        public override decimal PercentualReducaoBaseCalculoCbs => decimal.Zero;
        public override decimal PercentualReducaoBaseCalculoIbs => decimal.Zero;
        public override decimal PercentualCreditoPresumidoCbs => decimal.Zero;
        public override decimal PercentualCreditoPresumidoIbs => decimal.Zero;
        public override decimal PercentualReducaoBaseCalculoIbsMunicipio => decimal.Zero;
        public override decimal PercentualReducaoAliquotaIbsMunicipio => decimal.Zero;
        public override decimal AliquotaIbsMunicipio => decimal.Zero;
        public override decimal PercentualDiferimentoIbsMunicipio => decimal.Zero;
        /// <summary>
        /// Computed amounts all read as zero, so adding this object's values into a total leaves
        /// the total unchanged; for example, 10.50 plus this entry's ValorCbs stays 10.50.
        /// </summary>
        public override decimal ValorIbsUf => decimal.Zero;
        public override decimal ValorIbsMunicipio => decimal.Zero;
        public override decimal ValorCbs => decimal.Zero;
        public override decimal ValorDiferimentoIbs => decimal.Zero;
        public override decimal ValorDiferimentoCbs => decimal.Zero;
        public override decimal ValorDiferimentoIbsMunicipio => decimal.Zero;
        public override decimal ValorCreditoPresumidoIbs => decimal.Zero;
        public override decimal ValorCreditoPresumidoCbs => decimal.Zero;
        public override decimal ValorCreditoPresumidoIbsCondicaoSuspensiva => decimal.Zero;
        public override decimal ValorCreditoPresumidoCbsCondicaoSuspensiva => decimal.Zero;
        public override decimal ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva => decimal.Zero;
        public override decimal ValorDevolucaoTributoIbs => decimal.Zero;
        public override decimal ValorDevolucaoTributoIbsMunicipio => decimal.Zero;
        public override decimal ValorDevolucaoTributoCbs => decimal.Zero;
        public override decimal ValorIbsRegular => decimal.Zero;
        public override decimal ValorIbsRegularMunicipio => decimal.Zero;
        public override decimal ValorCbsRegular => decimal.Zero;
        public override decimal ValorBaseCalculo => decimal.Zero;
        /// <summary>
        /// Both boolean flags read false, so branches guarded by VendaOrgaoGovernamental or
        /// IndicadorDeDoacao are never taken for this object.
        /// </summary>
        public override bool IndicadorDeDoacao => false;
    }
}
