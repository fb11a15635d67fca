/*
 * A read-only view model for a percentage discount hands the promotion's type text to the base. It
 * turns the stored discount into a sentence: a discount of 10 gives "...desconto de 10% no valor".
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class DescontoPercentualScanntechViewModel : TipoPromocaoScanntechViewModel
    {
        public DescontoPercentualScanntechViewModel(PromocaoScanntechDto promocaoScanntechDto) :
            base(promocaoScanntechDto.TipoToText)
        {
            Dto = promocaoScanntechDto;
        }

        public PromocaoScanntechDto Dto { get; set; }
        public string BeneficioToText => $"O cliente recebe um desconto de {Dto.Detalhe.Desconto}% no valor";
    }
}
