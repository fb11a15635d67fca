/*
 * Builds the form for a MaterialAroDto. The form wraps the DTO, creates one MaterialAroViewModel
 * over it and shows that view model in a single main tab titled "MATERIAL DO ARO". The view model
 * keeps Descricao and the DTO in step in both directions: the setter writes Dto.Descricao at once,
 * ProjectedAsViewModel loads the property from the DTO, and AtualizarDto copies the property into
 * a DTO passed in.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.MateriaisAro;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.Views.MateriaisAro;

namespace Otus.Modulo.Pessoas.ViewModels.MateriaisAro
{
    public class MaterialAroFormulario : FormularioEntity<MaterialAroDto>
    {
        #region Construtores
        public MaterialAroFormulario(MaterialAroDto dto)
            : base(dto)
        {
            // Reads Dto from the base after base(dto) has run, so the view model edits the same
            // DTO the form holds.
            var mateiralAroViewModel = new MaterialAroViewModel(Dto);
            AdicionarProjetarAbas(new MaterialAroAbaViewModel(mateiralAroViewModel));
        }
        #endregion
    }

    public class MaterialAroAbaViewModel : AbaPrincipalViewModelBase
    {
        public MaterialAroAbaViewModel(IViewModelPrincipal viewModel)
            : base("MATERIAL DO ARO", "Dados principais", viewModel)
        {
        }
    }

    public class MaterialAroViewModel : ViewModelDtoBase<MaterialAroDto>, IViewModelPrincipal
    {
        #region Construtores
        public MaterialAroViewModel()
        { }

        public MaterialAroViewModel(MaterialAroDto dto)
            : base(dto)
        { }
        #endregion

        #region Propriedades
        /// <summary>
        /// With AllowEmptyStrings false, null, empty and whitespace-only values such as "  " all
        /// fail validation.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // The callback copies the new Descricao into Dto.Descricao, so the DTO tracks each
            // edit without waiting for AtualizarDto.
            set { SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao); }
        }
        #endregion

        #region Implementação de IViewModel`s

        public IFormulario CriarFormulario()
        {
            // Creates a fresh form, which builds its own new view model over the same DTO rather
            // than reusing this instance.
            return new MaterialAroFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        /// <summary>
        /// Leaves a dto of any other type untouched; for a MaterialAroDto it sets Descricao first
        /// and then lets the base apply its own fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var projecao = dto as MaterialAroDto;
            if (projecao == null)
                return;

            var materialAroDto = projecao;
            materialAroDto.Descricao = Descricao;
            // The base receives a ref to the local copy, so a reassignment inside the base would
            // not reach the caller's variable.
            base.AtualizarDto(ref materialAroDto);
        }
        #endregion

        #region Implemetação de `IViewModelTitulo`
        public string ToTituloLista()
        {
            return "Materiais do aro";
        }

        public string ToTituloFicha()
        {
            return "Material do aro";
        }
        #endregion

    }
}
