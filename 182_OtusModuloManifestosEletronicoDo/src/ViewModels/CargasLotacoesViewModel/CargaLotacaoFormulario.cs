/*
 * Form over a CargaLotacaoDto that registers two tabs, Carregamento first and then
 * Descarregamento. Each tab wraps a view model built from the form's Dto, so that both sections
 * are read from and written to that DTO.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.CargasLotacoesViewModel
{
    public class CargaLotacaoFormulario : FormularioEntity<CargaLotacaoDto>
    {
        public CargaLotacaoFormulario(CargaLotacaoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(
                new CargaLotacaoCarregamentoAbaViewModel(new CargaLotacaoCarregamentoViewModel(Dto)),
                new CargaLotacaoDescarregamentoAbaViewModel(new CargaLotacaoDesarregamentoViewModel(Dto))
                );
        }
    }
}
