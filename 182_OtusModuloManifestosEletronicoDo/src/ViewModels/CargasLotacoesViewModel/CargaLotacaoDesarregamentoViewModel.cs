/*
 * Does the same mapping as the Carregamento view model, but over Dto.Descarregamento:
 * ProjectedAsViewModel loads Cep, Latitude and Longitude from it, and AtualizarDto writes them
 * back before calling the base. In CargaLotacaoFormulario it sits behind the auxiliary
 * descarregamento tab.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.CargasLotacoesViewModel
{
    /// <summary>
    /// View para cargas de lotacoes nos desarregamentos.
    /// </summary>
    public class CargaLotacaoDesarregamentoViewModel : CargaLotacaoBaseViewModel
    {
        public CargaLotacaoDesarregamentoViewModel()
        {

        }

        public CargaLotacaoDesarregamentoViewModel(CargaLotacaoDto dto) : base(dto)
        {

        }

        #region Implementacao abstrata

        public override void ProjectedAsViewModel()
        {
            Cep = Dto.Descarregamento.Cep;
            Latitude = Dto.Descarregamento.Latitude;
            Longitude = Dto.Descarregamento.Longitude;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // T must be CargaLotacaoDto, or this cast throws.
            var dtoCargaLotacao = (CargaLotacaoDto)(object)dto;
            dtoCargaLotacao.Descarregamento.Cep = Cep;
            dtoCargaLotacao.Descarregamento.Latitude = Latitude;
            dtoCargaLotacao.Descarregamento.Longitude = Longitude;

            base.AtualizarDto(ref dtoCargaLotacao);

        }

        #endregion
    }
}
