/*
 * Holds the options for building a SPED Fiscal file. It groups the version and period, the
 * purpose, profile and activity, flags that turn blocks and individual registers on or off,
 * inventory settings, adjustment settings for registers 1900 and 1921, and a list of CST/CSOSN
 * codes. Every member is virtual so that GeradorArquivoSpedFiscalDtoNull can override it. Unlike
 * the Sintegra settings, the dates here default to DateTime.MinValue, so a period that was never
 * filled in reads as MinValue instead of the current time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    /// <summary>
    /// Lets data-contract serialization accept a GeradorArquivoSpedFiscalDtoNull wherever this type
    /// is declared.
    /// </summary>
    [KnownType(typeof(GeradorArquivoSpedFiscalDtoNull))]
    public class GeradorArquivoSpedFiscalDto
    {
        public virtual string Id { get; set; } = string.Empty;
        public virtual VersaoSpedFiscal VersaoSpedFiscal { get; set; } = VersaoSpedFiscal.Versao010;
        public virtual DateTime DataInicial { get; set; } = DateTime.MinValue;
        public virtual DateTime DataFinal { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Has no initializer, so it starts as the enum member whose value is 0.
        /// PerfilArquivoSpedFiscal and ClassificacaoContribuintesIPISpedFiscal below start the same
        /// way.
        /// </summary>
        public virtual FinalidadeSpedFiscal FinalidadeArquivoSpedFiscal { get;set;}
        public virtual ModalidadeSpedFiscal ModalidadeSpedFiscal { get; set; } = ModalidadeSpedFiscal.Comercio;
        public virtual AtividadePreponderanteSpedFiscal AtividadeSpedFiscal { get; set; } = AtividadePreponderanteSpedFiscal.IndustrialOuEquiparadoAIndustria;
        public virtual string ContabilistaReferencia { get; set; } = string.Empty;
        public virtual PerfilSpedFiscal PerfilArquivoSpedFiscal { get; set; }
        /// <summary>
        /// Every block flag (C, D, E, G, 1, H) defaults to false, so a fresh instance has no block
        /// selected until a caller turns one on.
        /// </summary>
        public virtual bool EscriturarBlocoC { get; set; } = false;
        public virtual bool EscriturarBlocoD { get; set; } = false;
        public virtual bool EscriturarBlocoE { get; set; } = false;
        public virtual bool EscriturarBlocoG { get; set; } = false;
        public virtual RegistroC100eC170 RegistroC100C170 { get; set; } = RegistroC100eC170.PorObservacaoCobranca;
        public virtual string CodigoReceita { get; set; } = string.Empty;
        public virtual bool EscriturarBloco1 { get; set; } = false;
        public virtual bool EscriturarRegistroC176 { get; set; } = false;
        public virtual bool EscriturarBlocoH { get; set; } = false;
        /// <summary>
        /// Defaults to MinValue like the period dates, so an inventory date that was never set can
        /// be told apart from a real one.
        /// </summary>
        public virtual DateTime DataInventario { get; set; } = DateTime.MinValue;
        public virtual MotivoInventarioSpedFiscal MotivoInventarioSpedFiscal { get; set; } = MotivoInventarioSpedFiscal.FinalPeriodo;
        public virtual ValorEscriturarInventario ValorEscriturarInventario { get; set; } = ValorEscriturarInventario.Liquido;
        public virtual bool ContribuinteIpi { get; set; } = false;
        public virtual bool ZerarValoresIcmsEntradas { get; set; } = false;
        public virtual bool EscriturarRegistro1400 { get; set; } = false;
        public virtual bool EscriturarRegistro0221 { get; set; } = false;
        /// <summary>
        /// This start date and the end date on the next line both default to MinValue, so the range
        /// is empty until both are assigned.
        /// </summary>
        public virtual DateTime DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria { get;set;} = DateTime.MinValue;
        public virtual DateTime DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria { get; set; } = DateTime.MinValue;
        public virtual bool EscriturarRegistro1900 { get; set; } = false;
        public virtual IndicadorOutraOperacaoICMS IndicadorOutraOperacaoIcmsRegistro1900 { get; set; } = IndicadorOutraOperacaoICMS.ConsolidacaoRegistro1900;
        public virtual string DescricaoComplementarOutraOperacaoIcmsRegistro1900 { get; set; } = string.Empty;
        public virtual string CodigoAjustaSubApuracaoCreditoRegistro1921 { get; set; } = string.Empty;
        public virtual string CodigoAjustaSubApuracaoDebitoRegistro1921 { get; set; } = string.Empty;
        public virtual IndicadorTipoLayoutAdotadoBlocoK IndicadorTipoLayoutAdotadoBlocoK { get; set; } = IndicadorTipoLayoutAdotadoBlocoK.LayoutIgualArquivoSPEDFiscal;
        /// <summary>
        /// This is the only flag in the class that defaults to true; every other bool starts false.
        /// </summary>
        public virtual bool EscriturarIcmsStNotaEmissaoPropria { get; set; } = true;
        public virtual ClassificacaoContribuintesIPISpedFiscal ClassificacaoContribuintesIPISpedFiscal { get; set; }
        /// <summary>
        /// Has no initializer, so it starts at decimal zero.
        /// </summary>
        public virtual decimal ValorSaldoCredorAnterior { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null, so the codes can be enumerated without a null
        /// check. Because the property is typed as IEnumerable&lt;int&gt;, a caller has to assign a
        /// new sequence to change the codes; it cannot add to this one through the property.
        /// </summary>
        public virtual IEnumerable<int> CstCsosnNaoEscriturarIcms { get; set; } = new List<int>(); 
        public virtual bool EscriturarRegistroC130 { get; set; } = false;
        /// <summary>
        /// This flag and the next both default to false and sit beside the DataInicial/DataFinal
        /// range for the change in taxation form, which also defaults to MinValue.
        /// </summary>
        public virtual bool EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria { get; set; } = false;
        public virtual bool EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado { get; set; } = false;

    }
}
