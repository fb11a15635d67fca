/*
 * Holds one tax rule returned for a product grid: its rule codes, CFOP, CST and CSOSN codes, ICMS
 * rates and base-calculation reductions, and several yes/no style flags kept as strings. Every
 * string starts empty and every number starts at zero, so an unfilled rule reads as blank rather
 * than null. The nested protocol, convention and point-of-sale objects are created with the
 * instance, so readers can reach their members without null checks unless a caller assigns null.
 * The only computed member is ZerarBaseCalculo.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    public class SaneamentoGradeCaracteristicaTributariaDto
    {
        public int Codigo { get; set; }
        public String CodigoToText { get; set; } = string.Empty;
        public String FinalidadeRegraIMendes { get; set; } = string.Empty;
        public String FinalidadeRegraIMendesToText { get; set; } = string.Empty;
        public String CodigoRegra { get; set; } = string.Empty;
        public int CodigoExcecao { get; set; }
        /// <summary>
        /// Cfop is numeric here, while the grouping CFOP object keeps its code as a string.
        /// </summary>
        public int Cfop { get; set; } = 0;
        public string Cst { get; set; } = string.Empty;
        public string Csosn { get; set; } = string.Empty;
        public decimal PercentualIcms { get; set; } = 0;
        public decimal PercentualIcmsInterestadual { get; set; } = 0;
        public decimal ReducaoBaseCalculoIcms { get; set; } = 0;
        public decimal ReducaoBaseCalculoIcmsSt { get; set; } = 0;
        public decimal ReducaoBaseCalculoIcmsInterestadual { get; set; } = 0;
        public decimal PercentualIcmsSt { get; set; } = 0;
        public decimal Iva { get; set; } = 0;
        public decimal IvaAjustado { get; set; } = 0;
        public decimal Fcp { get; set; } = 0;
        public String CodigoBeneficioFiscal { get; set; } = string.Empty;
        public decimal PercentualDiferimento { get; set; } = 0;
        public decimal PercentualIsencao { get; set; } = 0;
        public String Antecipado { get; set; } = string.Empty;
        public String Desonerado { get; set; } = string.Empty;
        public decimal IcmsDesonerado { get; set; } = 0;
        public String MotivoDesoneracaoIcms { get; set; } = string.Empty;
        public String Isento { get; set; } = string.Empty;
        /// <summary>
        /// True only when Isento is exactly "S" and Csosn is exactly "900"; string Equals is
        /// ordinal and case-sensitive, so "s" or " 900" gives false. If either property was set to
        /// null, reading this throws NullReferenceException.
        /// </summary>
        public bool ZerarBaseCalculo { get => Isento.Equals("S") && Csosn.Equals("900"); }
        public decimal PercentualIcmsEfetivo { get; set; } = 0;
        public decimal ReducaoBaseCalculoIcmsEfetivo { get; set; } = 0;
        public String IndicadorDeducaoDesoneramento { get; set; } = string.Empty;
        public int TipoCalculoDifal { get; set; } = 0;
        public String AmparoLegal { get; set; } = string.Empty;
        /// <summary>
        /// A fresh instance is built per object, so two rules never share the same nested object
        /// unless one is assigned to both.
        /// </summary>
        public virtual SaneamentoGradeProtocoloDto Protocolo { get; set; } = new SaneamentoGradeProtocoloDto();
        public virtual SaneamentoGradeConvenioDto Convenio { get; set; } = new SaneamentoGradeConvenioDto();
        public virtual SaneamentoGradeInformacaoPdvDto InformacaoPdv { get; set; } = new SaneamentoGradeInformacaoPdvDto();
        public virtual String RegraGeral { get; set; } = string.Empty;
        public virtual String RegimeEspecial { get; set; } = string.Empty;
    }
}
