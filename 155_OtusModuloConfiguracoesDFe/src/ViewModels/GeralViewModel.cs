/*
 * View model for the server DF-e settings. ProjectedAsViewModel copies the NFe, CTe and MDFe
 * emission types from the DTO's NFe section into combo boxes, and AtualizarDto writes the chosen
 * values back to that same section. It also supplies the sheet title and creates
 * ConfiguracaoDFeFormulario over its DTO, which is how the edit sheet gets its form.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Common.Enums;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.ConfiguracoesDFe.ViewModels
{
    public class GeralViewModel : ViewModelAtivoBase<ConfiguracaoServidorDto>, IViewModelPrincipal
    {
        public GeralViewModel() { }

        public GeralViewModel(ConfiguracaoServidorDto dto)
            : base(dto) { }

        #region propriedades

        public ComboBoxViewModel TipoEmissaoNFe
        {
            get { return GetProperty(() => TipoEmissaoNFe); }
            set { SetProperty(() => TipoEmissaoNFe, value); }
        }

        public ComboBoxViewModel TipoEmissaoCTe
        {
            get { return GetProperty(() => TipoEmissaoCTe); }
            set { SetProperty(() => TipoEmissaoCTe, value); }
        }

        public ComboBoxViewModel TipoEmissaoMDFe
        {
            get { return GetProperty(() => TipoEmissaoMDFe); }
            set { SetProperty(() => TipoEmissaoMDFe, value); }
        }
        #endregion

        #region Sobrescritas

        public override void ProjectedAsViewModel()
        {
            // All three values are read from Dto.NFe, so both Dto and its NFe section must be
            // non-null when projection runs.
            TipoEmissaoNFe = new ComboBoxViewModel(Dto.NFe.TipoEmissaoNFe);

            TipoEmissaoCTe = new ComboBoxViewModel(Dto.NFe.TipoEmissaoCTe);

            TipoEmissaoMDFe = new ComboBoxViewModel(Dto.NFe.TipoEmissaoMDFe);
        }
        public override void AtualizarDto<T>(ref T dto)
        {
            // The as-cast yields null for any other DTO type, and the assignments below would then
            // throw. Callers must pass a ConfiguracaoServidorDto, and ProjectedAsViewModel must
            // already have created the combo boxes.
            var configDto = dto as ConfiguracaoServidorDto;

            configDto.NFe.TipoEmissaoNFe = TipoEmissaoNFe.Dto;
            configDto.NFe.TipoEmissaoCTe = TipoEmissaoCTe.Dto;
            configDto.NFe.TipoEmissaoMDFe = TipoEmissaoMDFe.Dto;
        }

        public override bool Valido => true;

        #endregion

        #region IViewModelPrincipal
        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            return new ConfiguracaoDFeFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return "Configurações DF-e";
        }
        #endregion
    }
}
