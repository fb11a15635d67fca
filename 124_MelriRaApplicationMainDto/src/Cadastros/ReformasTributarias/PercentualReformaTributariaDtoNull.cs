/*
 * Null object for PercentualReformaTributariaDto: each overridden property returns a fixed zero,
 * false, empty string, DateTime.MinValue or a freshly built Null-object value. Code that receives
 * it can read those members without null checks and gets neutral results. The overrides replace
 * only the getters. The setters inherited from the base still accept values, but they store them
 * in backing fields these getters never read, so assignments through overridden members have no
 * visible effect. Members it does not override, such as ValorIbsMunicipio and the transfer values,
 * keep the ordinary base behavior.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Enum;
using NullGuard;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias
{
    public class PercentualReformaTributariaDtoNull : PercentualReformaTributariaDto
    {       
        /// <summary>
        /// Always false, even after an assignment, because the inherited setter's value is never
        /// read back.
        /// </summary>
        public override bool Gravou => false;

        /// <summary>
        /// This override, and those for Valor, Percentual, PercentualBaseCalculo and ValorUnidade,
        /// replace members inherited from TributacaoBaseDto rather than from the direct base class.
        /// </summary>
        public override decimal ValorBaseCalculo => decimal.Zero;
        public override decimal Valor => decimal.Zero;
        /// <summary>
        /// Each read constructs a new Null instance, so two reads return different objects and a
        /// reference comparison between them is false. The same applies to every property here that
        /// returns new.
        /// </summary>
        public override SituacaoTributariaReformaTributariaDto SituacaoTributaria => new CSTIBSCBSDtoNull();
        public override OperacaoFiscalDto OperacaoFiscal => new OperacaoFiscalDtoNull();
        public override ClassificacaoTributariaIbsCbsDto ClassificacaoTributariaIbsCbs => new ClassificacaoTributariaIbsCbsDtoNull();
        public override bool IndicadorDeDoacao => false;
        public override CodigoCreditoPresumidoIbsCbsDto CodigoCreditoPresumidoIbsCbs => new CodigoCreditoPresumidoIbsCbsDtoNull();
        public override PercentualRegularDto PercentualRegular => new PercentualRegularDtoNull();
        public override string Observacao => string.Empty;
        public override decimal Percentual => decimal.Zero;
        public override decimal PercentualBaseCalculo => decimal.Zero;
        public override decimal AliquotaIbsUf => decimal.Zero;
        public override decimal AliquotaCbs => decimal.Zero;
        public override decimal PercentualReducaoAliquotaIbs => decimal.Zero;
        public override decimal PercentualReducaoAliquotaCbs => decimal.Zero;
        public override decimal PercentualDiferimentoIbs => decimal.Zero;
        public override decimal PercentualDiferimentoCbs => decimal.Zero;
        public override decimal PercentualReducaoBaseCalculoCbs => decimal.Zero;
        public override decimal PercentualReducaoBaseCalculoIbs => decimal.Zero;
        public override decimal PercentualCreditoPresumidoIbs => decimal.Zero;
        public override decimal PercentualCreditoPresumidoCbs => decimal.Zero;
        public override decimal AliquotaAdRemIbs => decimal.Zero;
        public override decimal AliquotaAdRemCbs => decimal.Zero;
        public override decimal AliquotaAdRemIbsSujeitoRetencao => decimal.Zero;
        public override decimal AliquotaAdRemCbsSujeitoRetencao => decimal.Zero;
        public override decimal AliquotaAdRemIbsRetidoAnteriormente => decimal.Zero;
        public override decimal AliquotaAdRemCbsRetidoAnteriormente => decimal.Zero;
        public override decimal PercentualDiferimentoImpostoMonofasicoIbs => decimal.Zero;
        public override decimal PercentualDiferimentoImpostoMonofasicoCbs => decimal.Zero;
        public override decimal PercentualReducaoAliquotaIbsMunicipio => decimal.Zero;
        public override decimal PercentualDiferimentoIbsMunicipio => decimal.Zero;
        public override decimal AliquotaIbsMunicipio => decimal.Zero;
        public override decimal ValorCbsUf => decimal.Zero;
        public override decimal ValorIbsUf => decimal.Zero;
        public override decimal ValorUnidade => decimal.Zero;
        public override decimal ValorDiferimentoIbs => decimal.Zero;
        public override decimal ValorDiferimentoCbs => decimal.Zero;
        public override decimal ValorDiferimentoIbsMunicipio => decimal.Zero;
        public override decimal ValorCreditoPresumidoIbs => decimal.Zero;
        public override decimal ValorCreditoPresumidoCbs => decimal.Zero;
        public override decimal ValorIbsASerEstornado => decimal.Zero;
        public override decimal ValorCbsASerEstornado => decimal.Zero;
        /// <summary>
        /// MinValue differs from the base default, which is the time of construction, so the two
        /// dates on this object never equal a real creation time.
        /// </summary>
        public override DateTime AnoMesCompetencia => DateTime.MinValue;
        public override DateTime AnoMesApuracao => DateTime.MinValue;
        public override decimal ValorIbsCompetencia => decimal.Zero;
        public override decimal ValorCbsCompetencia => decimal.Zero;
        /// <summary>
        /// Each read returns a newly default-constructed value of this type.
        /// </summary>
        public override TipoClassificacaoCalculoCreditoPresumido TipoClassificacaoCalculoCreditoPresumido => new TipoClassificacaoCalculoCreditoPresumido();
        public override decimal ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado => decimal.Zero;
        public override bool GerarGrupoOperacoesAreasIncentivadas => false;
        /// <summary>
        /// Together with the false flag above, this gives a group object that reads as empty rather
        /// than null.
        /// </summary>
        public override GrupoOperacoesAreasIncentivadasDto GrupoOperacoesAreasIncentivadas => new GrupoOperacoesAreasIncentivadasDtoNull();
    }
}
