/*
 * Holds the IBS and CBS figures of one tax calculation: situation code, fiscal operation,
 * classification, competence and assessment dates, and the rates, reductions, deferrals, presumed
 * credits and resulting values. Every reference property starts as a matching Null-object
 * instance, so a new object holds no null references; this matches the NullGuard attribute on the
 * class. PercentualReformaTributariaDtoNull derives from it and pins most members to zero or empty
 * values. The KnownType attributes let a data-contract serializer accept the listed subclasses
 * where the declared types appear.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using System;
using System.Runtime.Serialization;
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias
{
    [KnownType(typeof(CSTIBSCBSDto))]
    [KnownType(typeof(PercentualReformaTributariaDtoNull))]
    [NullGuard(ValidationFlags.All)]
    public class PercentualReformaTributariaDto : TributacaoBaseDto
    {
        /// <summary>
        /// ToText reads Codigo from this property, so the non-null default lets ToText run on an
        /// instance whose situation was never assigned.
        /// </summary>
        public virtual SituacaoTributariaReformaTributariaDto SituacaoTributaria { get; set; } = new CSTIBSCBSDtoNull();
        public virtual OperacaoFiscalDto OperacaoFiscal { get; set; } = new OperacaoFiscalDtoNull();
        public virtual ClassificacaoTributariaIbsCbsDto ClassificacaoTributariaIbsCbs { get; set; } = new ClassificacaoTributariaIbsCbsDtoNull();
        /// <summary>
        /// DateTime.Now is read once, when each instance is constructed, and keeps the full date
        /// and time, not only the year and month; the Null subclass returns DateTime.MinValue
        /// instead.
        /// </summary>
        public virtual DateTime AnoMesCompetencia { get; set; } = DateTime.Now;
        public virtual DateTime AnoMesApuracao { get; set; } = DateTime.Now;
        public virtual bool IndicadorDeDoacao { get; set; }
        public virtual CodigoCreditoPresumidoIbsCbsDto CodigoCreditoPresumidoIbsCbs { get; set; } = new CodigoCreditoPresumidoIbsCbsDtoNull();
        public virtual PercentualRegularDto PercentualRegular { get; set; } = new PercentualRegularDtoNull();
        /// <summary>
        /// The Null subclass returns false here no matter what is assigned.
        /// </summary>
        public virtual bool Gravou { get; set; }
        #region Validando o GrupoValores IBS CBS
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual decimal AliquotaIbsUf { get; set; }
        public virtual decimal AliquotaCbs { get; set; }
        public virtual decimal PercentualReducaoAliquotaIbs { get; set; }
        public virtual decimal PercentualReducaoAliquotaCbs { get; set; }
        public virtual decimal PercentualDiferimentoIbs { get; set; }
        public virtual decimal PercentualDiferimentoCbs { get; set; }
        public virtual decimal PercentualReducaoBaseCalculoCbs { get; set; }
        public virtual decimal PercentualReducaoBaseCalculoIbs { get; set; }
        public virtual decimal PercentualCreditoPresumidoCbs { get; set; }
        public virtual decimal PercentualCreditoPresumidoIbs { get; set; }
        public virtual decimal AliquotaAdRemIbs { get; set; }
        public virtual decimal AliquotaAdRemCbs { get; set; }
        public virtual decimal AliquotaAdRemIbsSujeitoRetencao { get; set; }
        public virtual decimal AliquotaAdRemCbsSujeitoRetencao { get; set; }
        public virtual decimal AliquotaAdRemIbsRetidoAnteriormente { get; set; }
        public virtual decimal AliquotaAdRemCbsRetidoAnteriormente { get; set; }
        public virtual decimal PercentualDiferimentoImpostoMonofasicoIbs { get; set; }
        public virtual decimal PercentualDiferimentoImpostoMonofasicoCbs { get; set; }
        public virtual decimal PercentualReducaoAliquotaIbsMunicipio { get; set; }
        public virtual decimal AliquotaIbsMunicipio { get; set; }
        public virtual decimal PercentualDiferimentoIbsMunicipio { get; set; }
        public virtual decimal ValorIbsUf { get; set; }
        public virtual decimal ValorIbsMunicipio { get; set; }
        public virtual decimal ValorCbsUf { get; set; }
        public virtual decimal ValorDiferimentoIbs { get; set; }
        public virtual decimal ValorDiferimentoCbs { get; set; }
        public virtual decimal ValorDiferimentoIbsMunicipio { get; set; }
        public virtual decimal ValorCreditoPresumidoIbs { get; set; }
        public virtual decimal ValorCreditoPresumidoCbs { get; set; }
        public virtual decimal ValorIbsASerEstornado { get; set; }
        public virtual decimal ValorCbsASerEstornado { get; set; }
        public virtual decimal ValorIbsASerTransferido { get; set; }
        public virtual decimal ValorCbsASerTransferido { get; set; }
        public virtual decimal ValorIbsCompetencia { get; set; }
        public virtual decimal ValorCbsCompetencia { get; set; }
        /// <summary>
        /// A read-only sum recomputed on every read from the UF IBS, UF CBS and municipal IBS
        /// values. Deferral, presumed-credit, reversal, transfer and competence values are not
        /// included. For example, 10.00 + 5.00 + 3.00 gives 18.00.
        /// </summary>
        public decimal TotalIbsCbs
        {
            get { return ValorIbsUf + ValorCbsUf + ValorIbsMunicipio;  }
        }

        #region Implementando Interface Text
        public override string ToText
        {
            // The "00" custom format pads a numeric code to two digits, so a code of 1 becomes
            // "01" and 12 stays "12".
            get { return $"{SituacaoTributaria.Codigo:00}"; }
         }
        #endregion

        // Utilizado para pegar o que foi informado 
        public virtual TipoClassificacaoCalculoCreditoPresumido TipoClassificacaoCalculoCreditoPresumido { get; set; }
        // Utilizado para pegar o valorCreditoPresumidoCalculado
        public virtual decimal ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado { get; set; }
        public virtual bool GerarGrupoOperacoesAreasIncentivadas { get; set; }        
        /// <summary>
        /// Defaults to a Null-object group, so the group can be read without a null check even when
        /// the flag above is false.
        /// </summary>
        public virtual GrupoOperacoesAreasIncentivadasDto GrupoOperacoesAreasIncentivadas { get; set; } = new GrupoOperacoesAreasIncentivadasDtoNull();
        #endregion


    }
}
