/*
 * Shows a stored fixed-price promotion as read-only text. BeneficioToText formats
 * Dto.Detalhe.Preco through HelperDecimal.FormatarCampoValor and places it after "R$".
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PrecoFixoScanntechViewModel : TipoPromocaoScanntechViewModel
    {
        public PrecoFixoScanntechViewModel(PromocaoScanntechDto promocaoScanntechDto)
            : base(promocaoScanntechDto.TipoToText)
        {
            Dto = promocaoScanntechDto;
        }

        #region Propriedades

        public PromocaoScanntechDto Dto { get; set; }

        public string BeneficioToText => string.Format("O cliente paga R$ {0}", HelperDecimal.FormatarCampoValor(Dto.Detalhe.Preco, 2, 0, false));

        #endregion
    }
}
