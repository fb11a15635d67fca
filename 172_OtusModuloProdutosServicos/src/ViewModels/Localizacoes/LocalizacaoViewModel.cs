/*
 * View model that keeps one bindable field, Descricao, in step with a LocalizacaoDto:
 * ProjectedAsViewModel copies from the DTO, AtualizarDto writes back and then defers to the base,
 * and CriarFormulario opens a form over the same Dto.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Localizacoes
{
    public class LocalizacaoViewModel : ViewModelDtoBase<LocalizacaoDto>, IViewModelPrincipal
    {
        public LocalizacaoViewModel()
        {
        }

        public LocalizacaoViewModel(LocalizacaoDto dto)
            : base(dto)
        {
        }

        #region "ViewModels Properties"

        /// <summary>
        /// Carries no validation attribute, so an empty description is not rejected here.
        /// </summary>
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        #endregion

        #region "Overrides"

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Does nothing unless dto is a LocalizacaoDto; otherwise Descricao is written before
            // the base runs.
            var localizacao = dto as LocalizacaoDto;
            if (HelperObject.IsNull((object) localizacao))
                return;

            localizacao.Descricao = Descricao;

            base.AtualizarDto(ref localizacao);
        }

        #endregion

        #region "Métodos Interface"

        public IFormulario CriarFormulario()
        {
            // Returns a new form on every call, built from the current Dto.
            return new LocalizacaoFormulario(Dto);
        }

        #endregion

        #region "Métodos públicos"

        public string ToTituloLista()
        {
            return "Localizações";
        }

        public string ToTituloFicha()
        {
            return "Localização";
        }

        #endregion
    }
}
