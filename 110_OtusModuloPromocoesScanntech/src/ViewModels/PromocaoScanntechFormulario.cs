/*
 * Assembles the promotion form with two tabs, main data and type details. Each tab wraps a new
 * view model over the same DTO, so edits made in either tab land on one object.
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PromocaoScanntechFormulario : FormularioEntity<PromocaoScanntechDto>
    {
        public PromocaoScanntechFormulario(PromocaoScanntechDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new PromocaoScanntechAbaViewModel(new PromocaoScanntechViewModel(Dto)),
                new PromocaoDetalheScanntechAbaViewModel(new PromocaoDetalheScanntechViewModel(Dto)));
        }
    }
}
