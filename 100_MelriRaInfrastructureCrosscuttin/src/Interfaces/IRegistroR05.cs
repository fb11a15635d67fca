/*
 * Declares the property contract for an R05 record, an item line keyed by the same user number,
 * COO and CCFOuCVCOuCBP fields that IRegistroR04 uses. It adds product, quantity, price, item
 * discount and surcharge, cancellation and ECF identification fields.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroR05 : IRegistroPafEcf, IRegistro
    {
        int NumeroDoUsuario { get; set; }
        int COO { get; set; }
        long CCFOuCVCOuCBP { get; set; }
        int NumeroDoItem { get; set; }
        string CodigoDoProdutoOuServico { get; set; }
        string Descricao { get; set; }
        decimal Quantidade { get; set; }
        string Unidade { get; set; }
        decimal ValorUnitario { get; set; }
        decimal DescontoSobreItem { get; set; }
        decimal AcrescimoSobreItem { get; set; }
        decimal ValorTotalLiquido { get; set; }
        string TotalizadorParcial { get; set; }
        IndicadorDeCancelamento IndicadorDeCancelamento { get; set; }
        decimal QuantidadeCancelada { get; set; }
        decimal ValorCancelado { get; set; }
        decimal CancelamentoDeAcrescimoNoItem { get; set; }
        string Iat { get; set; }
        string Ippt { get; set; }
        /// <summary>
        /// These decimal-place counts are kept as separate int fields next to the decimal
        /// Quantidade and ValorUnitario values.
        /// </summary>
        int CasasDecimaisDaQuantidade { get; set; }
        int CasasDecimaisDoValorUnitario { get; set; }
        string IdProdutoServicoEmpresa { get; set; }
        string MfAdicional { get; set; }
        string ModeloDoEcf { get; set; }
        string NumeroDeFabricacao { get; set; }
    }
}
