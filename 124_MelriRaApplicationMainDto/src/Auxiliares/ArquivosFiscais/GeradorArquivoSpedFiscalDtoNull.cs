/*
 * A Null subclass of GeradorArquivoSpedFiscalDto that supplies SPED Fiscal generation settings
 * through two kinds of override. Getter-only overrides return fixed values such as empty strings,
 * false, DateTime.MinValue, 0.00M and set enum members. Get/set auto-property overrides each keep
 * their own backing field, start at their type default (false, null string, DateTime.MinValue, the
 * enum zero value) and return whatever is assigned. A caller can therefore still fill the period,
 * profile, purpose and block flags on a Null instance while the other settings stay fixed.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    public class GeradorArquivoSpedFiscalDtoNull : GeradorArquivoSpedFiscalDto
    {
        /// <summary>
        /// Id reads empty, not null, unlike the settable string overrides below.
        /// </summary>
        public override String Id { get { return String.Empty; } }
        public override ValorEscriturarInventario ValorEscriturarInventario { get { return ValorEscriturarInventario.ValorDeCompra; } }
        public override DateTime DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria { get { return DateTime.MinValue; } }
        public override DateTime DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria { get { return DateTime.MinValue; } }
        /// <summary>
        /// From here through ContribuinteIpi, the overrides are settable auto-properties with
        /// backing fields separate from any in the base class, so values assigned here are kept and
        /// read back.
        /// </summary>
        public override VersaoSpedFiscal VersaoSpedFiscal { get; set; }
        /// <summary>
        /// Starts null, as does CodigoReceita, while the getter-only strings further down read as
        /// empty.
        /// </summary>
        public override String ContabilistaReferencia { get; set; }
        public override DateTime DataInicial { get; set; }
        public override DateTime DataFinal { get; set; }
        public override FinalidadeSpedFiscal FinalidadeArquivoSpedFiscal { get; set; }
        public override PerfilSpedFiscal PerfilArquivoSpedFiscal { get; set; }
        public override ModalidadeSpedFiscal ModalidadeSpedFiscal { get; set; }
        public override AtividadePreponderanteSpedFiscal AtividadeSpedFiscal { get; set; }
        public override Boolean EscriturarBlocoC { get; set; }
        public override Boolean EscriturarBlocoD { get; set; }
        public override Boolean EscriturarBlocoE { get; set; }
        public override Boolean EscriturarBlocoG { get; set; }
        public override String CodigoReceita { get; set; }
        public override Boolean EscriturarBloco1 { get; set; }
        public override RegistroC100eC170 RegistroC100C170 { get; set; }
        public override Boolean EscriturarRegistroC176 { get; set; }
        public override Boolean EscriturarBlocoH { get; set; }
        public override DateTime DataInventario { get; set; }
        public override MotivoInventarioSpedFiscal MotivoInventarioSpedFiscal { get; set; }
        public override Boolean ContribuinteIpi { get; set; }
        /// <summary>
        /// From here to the end, the overrides are getter-only again, so each value is fixed
        /// whatever a caller assigns.
        /// </summary>
        public override Boolean ZerarValoresIcmsEntradas { get { return false; } }
        public override Boolean EscriturarRegistro1400 { get { return false; } }
        public override Boolean EscriturarRegistro0221 { get { return false; } }
        public override Boolean EscriturarRegistro1900 { get { return false; } }
        public override IndicadorOutraOperacaoICMS IndicadorOutraOperacaoIcmsRegistro1900 { get { return IndicadorOutraOperacaoICMS.Outros; } }
        public override String DescricaoComplementarOutraOperacaoIcmsRegistro1900 { get { return String.Empty; } }
        public override String CodigoAjustaSubApuracaoCreditoRegistro1921 { get { return String.Empty; } }
        public override String CodigoAjustaSubApuracaoDebitoRegistro1921 { get { return String.Empty; } }
        public override ClassificacaoContribuintesIPISpedFiscal ClassificacaoContribuintesIPISpedFiscal { get { return ClassificacaoContribuintesIPISpedFiscal.Outros; } }
        public override IndicadorTipoLayoutAdotadoBlocoK IndicadorTipoLayoutAdotadoBlocoK { get { return IndicadorTipoLayoutAdotadoBlocoK.LeiauteCompleto; } }
        public override Decimal ValorSaldoCredorAnterior { get { return 0.00M; } }
        public override Boolean EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria { get { return false; }}
        public override Boolean EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado { get { return false; }}
        /// <summary>
        /// The only getter in this class that returns true.
        /// </summary>
        public override Boolean EscriturarIcmsStNotaEmissaoPropria { get { return true; }}
        /// <summary>
        /// A new empty List is built on each read, so items added to the returned list are gone on
        /// the next read.
        /// </summary>
        public override IEnumerable<int> CstCsosnNaoEscriturarIcms { get { return new List<int>(); } }
        public override Boolean EscriturarRegistroC130 { get { return false; } }
    }
}
