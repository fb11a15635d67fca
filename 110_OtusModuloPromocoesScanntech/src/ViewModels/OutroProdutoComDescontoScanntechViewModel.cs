/*
 * Shows a stored "other product with discount" promotion as read-only text. BeneficioToText places
 * Dto.Detalhe.Desconto into a percentage sentence.
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class OutroProdutoComDescontoScanntechViewModel : TipoPromocaoScanntechViewModel
    {
        public OutroProdutoComDescontoScanntechViewModel(PromocaoScanntechDto promocaoScanntechDto)
            : base(promocaoScanntechDto.TipoToText)
        {
            Dto = promocaoScanntechDto;
        }

        #region Propriedades

        public PromocaoScanntechDto Dto { get; set; }

        /// <summary>
        /// The decimal uses default string formatting, so a Desconto of 15 reads "um desconto de
        /// 15% na compra de qualquer um dos itens".
        /// </summary>
        public string BeneficioToText => string.Format("O cliente recebe um desconto de {0}% na compra de qualquer um dos itens", Dto.Detalhe.Desconto);

        #endregion
    }
}
