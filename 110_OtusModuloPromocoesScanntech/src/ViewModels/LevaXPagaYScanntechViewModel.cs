/*
 * Shows a stored "leva X paga Y" promotion as read-only text. BeneficioToText turns
 * Dto.Detalhe.Paga into a sentence.
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class LevaXPagaYScanntechViewModel : TipoPromocaoScanntechViewModel
    {
        public LevaXPagaYScanntechViewModel(PromocaoScanntechDto promocaoScanntechDto)
            : base(promocaoScanntechDto.TipoToText)
        {
            Dto = promocaoScanntechDto;   
        }

        #region Propriedades

        public PromocaoScanntechDto Dto { get; set; }

        public string BeneficioToText
        {
            get
            {
                // Only values above 1 use the plural. A Paga of 3 gives "paga 3 unidades", while
                // 1, or even 0, gives the singular "unidade".
                if (Dto.Detalhe.Paga > 1)
                    return string.Format("O cliente paga {0} unidades", Dto.Detalhe.Paga);

                return string.Format("O cliente paga {0} unidade", Dto.Detalhe.Paga);
            }
        }

        #endregion
    }
}
