/*
 * Shows a stored "other product as gift" promotion as read-only text. BeneficioToText reads the
 * quantity from the first benefit item.
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using System.Linq;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class OutroProdutoDeBrindeScanntechViewModel : TipoPromocaoScanntechViewModel
    {
        public OutroProdutoDeBrindeScanntechViewModel(PromocaoScanntechDto promocaoScanntechDto)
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
                // If there is no benefit item, the null-conditional yields null and the lifted
                // comparison is false. The singular branch then prints an empty quantity. A
                // quantity of 3 gives "3 unidades", and 1 gives "1 unidade".
                if (Dto.Detalhe.Beneficio.Itens.FirstOrDefault()?.Quantidade > 1)
                    return string.Format("O cliente recebe de brinde {0} unidades de qualquer um dos itens", Dto.Detalhe.Beneficio.Itens.FirstOrDefault()?.Quantidade);

                return string.Format("O cliente recebe de brinde {0} unidade de qualquer um dos itens", Dto.Detalhe.Beneficio.Itens.FirstOrDefault()?.Quantidade);
            }
        }
        #endregion
    }
}
