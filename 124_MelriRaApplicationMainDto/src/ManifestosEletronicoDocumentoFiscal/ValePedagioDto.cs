/*
 * Holds one toll voucher's supplier CNPJ, payer document, purchase receipt number, value and
 * voucher type. The type's text is derived from the enum on each read rather than stored.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class ValePedagioDto
    {
        #region Propriedades
        public string CnpjFornecedor { get; set; } = string.Empty;
        public string DocumentoResponsavelPagamento { get; set; } = string.Empty;
        public string NumeroComprovanteCompra { get; set; } = string.Empty;
        public decimal Valor { get; set; }
        public TipoValePedagio TipoValePedagio { get; set; }
        #endregion Propriedades
        #region Propriedades Calculadas
        /// <summary>
        /// Computed on each read by passing the current TipoValePedagio to
        /// HelperEnum.RetornarDescricao, so the text follows any later change to the type.
        /// </summary>
        public string TipoValePedagioToText => HelperEnum.RetornarDescricao(TipoValePedagio);
        #endregion Propriedades Calculadas
    }
}
