/*
 * Holds one tax rule for a state (Uf): ICMS and ST rates and reductions, IVA, FCP, deferral,
 * relief, CFOPs and validity dates. From these it builds two text keys. ChaveEcf joins the ECF
 * taxation description with the PDV ICMS percentage. ObterChave joins the state with the tax
 * values, choosing CSOSN or CST according to the company's tax regime.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes
{
    public class RegraDto
    {
        public int Codigo { get; set; }
        public string Uf { get; set; } = string.Empty;
        public Tributacao TributacaoEcf { get; set; } = Tributacao.ICMS;
        public decimal PercentualIcmsPdv { get; set; }
        public string Cst { get; set; } = string.Empty;
        public string Csosn { get; set; } = string.Empty;
        public decimal PercentualIcms { get; set; }
        public decimal ReducaoBaseCalculoIcms { get; set; }
        public decimal ReducaoBaseCalculoIcmsSt { get; set; }
        public decimal PercentualIcmsSt { get; set; }
        public decimal Iva { get; set; }
        public decimal Fcp { get; set; }
        public string CodigoBeneficioFiscal { get; set; } = string.Empty;
        /// <summary>
        /// Both validity dates default to DateTime.MinValue, so an unset period reads as the
        /// minimum date rather than as null.
        /// </summary>
        public DateTime DataInicioVigencia { get; set; } = DateTime.MinValue;
        public DateTime DataFimVigencia { get; set; } = DateTime.MinValue;
        public decimal PercentualDiferimento { get; set; }
        public string Antecipado { get; set; } = string.Empty;
        public int CfopCompra { get; set; }
        public int CfopVenda { get; set; }
        public string Desonerado { get; set; } = string.Empty;
        public decimal IcmsDesonerado { get; set; }
        public int MotivoIcmsDesonarado { get; set; }
        public decimal ReducaoBaseCalculoIcmsEfetivo { get; set; }
        public decimal PercentualIcmsEfetivo { get; set; }
        public string Cest { get; set; } = string.Empty;

        /// <summary>
        /// The parts are joined with no separator. The percentage uses decimal.ToString under the
        /// current culture, so 18.5 may come out as "18,5" and the key can vary between cultures.
        /// </summary>
        public string ChaveEcf => $"{HelperEnum.RetornarDescricao(TributacaoEcf)}{PercentualIcmsPdv}";

        public decimal PercentualIsencao { get; set; }
        public string FinalidadeRegraIMendes { get; set; } = string.Empty;
        public string AmparoLegal { get; set; } = string.Empty;
        public string Excecao { get; set; } = string.Empty;
        

        /// <summary>
        /// CfopCompra, Cest, the dates, PercentualIsencao and the text fields are left out. Two
        /// rules that differ only in those fields therefore produce the same key.
        /// </summary>
        public string ObterChave(RegimeTributario regimeTributario)
        {
            if (regimeTributario == null)
                throw new ArgumentNullException(nameof(regimeTributario));

            // Csosn is used for the three Simples Nacional regime types, and Cst for any other
            // regime.
            var cstOuCson = HelperObject.Is<SimplesNacional>(regimeTributario)
                            || HelperObject.Is<SimplesNacionalMei>(regimeTributario)
                            || HelperObject.Is<SimplesNacionalMe>(regimeTributario)
                ? Csosn
                : Cst;

            // Parts are joined with no separator, and decimals keep their scale (18.00m renders
            // "18.00"). Example: Uf "SP", Cst "00", PercentualIcms 18, CfopVenda 5102 and all
            // others 0 gives "SP001800000051020000".
            return $"{Uf}"
                   + $"{cstOuCson}"
                   + $"{PercentualIcms}"
                   + $"{ReducaoBaseCalculoIcms}"
                   + $"{ReducaoBaseCalculoIcmsSt}"
                   + $"{PercentualIcmsSt}"
                   + $"{Iva}"
                   + $"{Fcp}"
                   + $"{PercentualDiferimento}"
                   + $"{CfopVenda}"
                   + $"{IcmsDesonerado}"
                   + $"{MotivoIcmsDesonarado}"
                   + $"{ReducaoBaseCalculoIcmsEfetivo}"
                   + $"{PercentualIcmsEfetivo}";
        }
    }
}
