/*
 * A read-only view model for a fixed-value discount hands the type text to the base. It builds a
 * sentence around the stored discount, formatted by HelperDecimal.FormatarCampoValor with the
 * arguments 2, 0 and false.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class DescontoValorScanntechViewModel : TipoPromocaoScanntechViewModel
    {
        public DescontoValorScanntechViewModel(PromocaoScanntechDto promocaoScanntechDto) :
            base(promocaoScanntechDto.TipoToText)
        {
            Dto = promocaoScanntechDto;
        }

        public PromocaoScanntechDto Dto { get; set; }
        public string BeneficioToText => $"O cliente recebe um desconto de R$ {HelperDecimal.FormatarCampoValor(Dto.Detalhe.Desconto, 2, 0, false)} no valor";
    }
}
