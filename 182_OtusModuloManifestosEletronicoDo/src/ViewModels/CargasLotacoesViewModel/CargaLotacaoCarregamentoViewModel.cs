/*
 * Maps the Carregamento part of a CargaLotacaoDto to and from the inherited Cep, Latitude and
 * Longitude properties. It also serves as the principal view model that opens a
 * CargaLotacaoFormulario over its Dto. ProjectedAsViewModel copies the Dto values in, and
 * AtualizarDto writes the edited values back before handing the DTO to the base.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.CargasLotacoesViewModel
{
    /// <summary>
    /// View para cargas de lotacoes nos carregamentos.
    /// </summary>
    public class CargaLotacaoCarregamentoViewModel : CargaLotacaoBaseViewModel, IViewModelPrincipal
    {
        public CargaLotacaoCarregamentoViewModel()
        {

        }

        public CargaLotacaoCarregamentoViewModel(CargaLotacaoDto dto) : base(dto)
        {

        }

        #region Implementacao abstrata

        public override void ProjectedAsViewModel()
        {
            // Assigning Cep goes through its setter, which also raises a change notification for
            // HabilitarCoordenadas.
            Cep = Dto.Carregamento.Cep;
            Latitude = Dto.Carregamento.Latitude;
            Longitude = Dto.Carregamento.Longitude;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The cast through object lets the generic T be treated as CargaLotacaoDto; any other
            // type throws InvalidCastException.
            var dtoCargaLotacao = (CargaLotacaoDto)(object)dto;
            dtoCargaLotacao.Carregamento.Cep = Cep;
            dtoCargaLotacao.Carregamento.Latitude = Latitude;
            dtoCargaLotacao.Carregamento.Longitude = Longitude;

            base.AtualizarDto(ref dtoCargaLotacao);
        }

        #endregion

        #region Implementacao de interface

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            return new CargaLotacaoFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }

        #endregion
    }
}
