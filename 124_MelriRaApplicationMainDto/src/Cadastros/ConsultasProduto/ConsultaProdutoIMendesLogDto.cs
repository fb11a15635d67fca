/*
 * Holds one product tax lookup as a flat log row. Each tax attribute appears twice, as the value
 * with suffix Base beside the value with suffix Api, together with the product codes, state and
 * user name. The type has no behaviour. Every string starts empty and every number starts at zero,
 * so an unfilled field reads as blank rather than null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto
{
	public class ConsultaProdutoIMendesLogDto
	{
		public string CodigoInterno { get; set; } = string.Empty;
		public string CodigoBarras { get; set; } = string.Empty;
		/// <summary>
		/// Stays DateTime.MinValue until assigned, so that value means no inclusion date was filled
		/// in.
		/// </summary>
		public DateTime DataInclusao { get; set; } = DateTime.MinValue;
		public string Descricao { get; set; } = string.Empty;
		public string ProdutoEmpresaReferencia { get; set; } = string.Empty;
		public string Uf { get; set; } = string.Empty;
		public string NcmBase { get; set; } = string.Empty;
		public string NcmApi { get; set; } = string.Empty;
		/// <summary>
		/// CFOP is an int on both sides, so an unset value and a real zero both read as 0.
		/// </summary>
		public int CfopBase { get; set; }
		public int CfopApi { get; set; }
		public string CestBase { get; set; } = string.Empty;
		public string CestApi { get; set; } = string.Empty;
		/// <summary>
		/// The Base CST is an int while the Api CST is a string, so comparing the pair needs a
		/// conversion. Leading zeros in the string form cannot survive in the int.
		/// </summary>
		public int CstIcmsBase { get; set; }
		public string CstIcmsApi { get; set; } = string.Empty;
		/// <summary>
		/// Rates default to 0, so an absent rate cannot be told apart from a true zero rate.
		/// </summary>
		public decimal AliquotaIcmsBase { get; set; } = 0;
		public decimal AliquotaIcmsApi { get; set; } = 0;
		public decimal AliquotaIcmsStBase { get; set; } = 0;
		public decimal AliquotaIcmsStApi { get; set; } = 0;
		public decimal AliquotaReducaoBaseCalculoIcmsBase { get; set; } = 0;
		public decimal AliquotaReducaoBaseCalculoIcmsApi { get; set; } = 0;
		public decimal AliquotaReducaoBaseCalculoIcmsStBase { get; set; } = 0;
		public decimal AliquotaReducaoBaseCalculoIcmsStApi { get; set; } = 0;
		public decimal AliquotaMvaBase { get; set; } = 0;
		public decimal AliquotaMvaApi { get; set; } = 0;
		public decimal AliquotaIcmsEcfBase { get; set; } = 0;
		public decimal AliquotaIcmsEcfApi { get; set; } = 0;
		public decimal AliquotaFcpBase { get; set; } = 0;
		public decimal AliquotaFcpApi { get; set; } = 0;
		public string TributacaoEcfBase { get; set; } = string.Empty;
		public string TributacaoEcfApi { get; set; } = string.Empty;
		/// <summary>
		/// Same int-versus-string split as the ICMS CST pair.
		/// </summary>
		public int CstPisBase { get; set; }
		public string CstPisApi { get; set; } = string.Empty;
		public decimal AliquotaPisBase { get; set; } = 0;
		public decimal AliquotaPisApi { get; set; } = 0;
		public int CstCofinsBase { get; set; }
		public string CstCofinsApi { get; set; } = string.Empty;
		public decimal AliquotaCofinsBase { get; set; } = 0;
		public decimal AliquotaCofinsApi { get; set; } = 0;
		public decimal AliquotaIpiBase { get; set; } = 0;
		public decimal AliquotaIpiApi { get; set; } = 0;
		/// <summary>
		/// The enquadramento code follows the CST pattern: an int on the Base side and a string on
		/// the Api side.
		/// </summary>
		public int CodigoEnquadramentoIpiBase { get; set; }
		public string CodigoEnquadramentoIpiApi { get; set; } = string.Empty;
		/// <summary>
		/// The user name is a single field, not paired Base/Api like the tax fields.
		/// </summary>
		public string NomeUsuario { get; set; } = string.Empty;
		public string CodigoBeneficioFiscalUfBase { get; set; } = string.Empty;
		public string CodigoBeneficioFiscalUfApi { get; set; } = string.Empty;
		public decimal PercentualIcmsEfetivoBase { get; set; } = 0;
		public decimal PercentualIcmsEfetivoApi { get; set; } = 0;
		public decimal ReducaoBaseCalculoIcmsEfetivoBase { get; set; } = 0;
		public decimal ReducaoBaseCalculoIcmsEfetivoApi { get; set; } = 0;
		/// <summary>
		/// From here the CBS, IBS and IS groups keep CST and classification codes as strings on
		/// both sides, unlike the int-typed CST pairs above.
		/// </summary>
		public string CstCbsBase { get; set; } = string.Empty;
		public string CstCbsApi { get; set; } = string.Empty;
		public string ClassificacaoTributariaCbsBase { get; set; } = string.Empty;
		public string ClassificacaoTributariaCbsApi { get; set; } = string.Empty;
		public decimal AliquotaCbsBase { get; set; } = 0;
		public decimal AliquotaCbsApi { get; set; } = 0;
		public decimal ReducaoCbsBase { get; set; } = 0;
		public decimal ReducaoCbsApi { get; set; } = 0;
		public string CstIbsBase { get; set; } = string.Empty;
		public string CstIbsApi { get; set; } = string.Empty;
		public string ClassificacaoTributariaIbsBase { get; set; } = string.Empty;
		public string ClassificacaoTributariaIbsApi { get; set; } = string.Empty;
		public decimal AliquotaIbsBase { get; set; } = 0;
		public decimal AliquotaIbsApi { get; set; } = 0;
		public decimal ReducaoIbsBase { get; set; } = 0;
		public decimal ReducaoIbsApi { get; set; } = 0;
		public decimal AliquotaIsBase { get; set; } = 0;
		public decimal AliquotaIsApi { get; set; } = 0;
		public decimal ReducaoIsBase { get; set; } = 0;
		public decimal ReducaoIsApi { get; set; } = 0;
		/// <summary>
		/// The municipal IBS rate is paired like the other rates and also defaults to 0.
		/// </summary>
		public decimal AliquotaIbsMunicipalBase { get; set; } = 0;
		public decimal AliquotaIbsMunicipalApi { get; set; } = 0;
	}
}
