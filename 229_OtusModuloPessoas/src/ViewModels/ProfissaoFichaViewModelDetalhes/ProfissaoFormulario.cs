/*
 * Builds the form for a ProfissaoDto and the view model that edits it, shown in one main tab
 * titled "PROFISSÃO". ProfissaoViewModel mirrors Descricao both ways: the setter writes
 * Dto.Descricao immediately, ProjectedAsViewModel loads the property from the DTO, and
 * AtualizarDto copies the property into a DTO passed in. CriarFormulario lets the view model
 * produce a fresh form over its own DTO.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.Profissoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.ProfissaoFichaViewModelDetalhes
{
    public class ProfissaoFormulario : FormularioEntity<ProfissaoDto>
    {
        #region Construtores
        public ProfissaoFormulario(ProfissaoDto dto) : base(dto)
        {
            // Passes the constructor argument dto itself to the view model, rather than reading
            // the base's Dto afterwards.
            AdicionarProjetarAbas(new ProfissaoAbaViewModel(new ProfissaoViewModel(dto)));
        }
        #endregion
    }

    public class ProfissaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public ProfissaoAbaViewModel(IViewModelPrincipal viewModel) : base("PROFISSÃO", "Dados principais", viewModel)
        {
        }
    }

    public class ProfissaoViewModel : ViewModelDtoBase<ProfissaoDto> , IViewModelPrincipal
    {
        #region Construtor
        public ProfissaoViewModel() {}
        public ProfissaoViewModel(ProfissaoDto dto) : base(dto){}
        #endregion

        #region Propriedades
        /// <summary>
        /// AllowEmptyStrings false makes null, empty and whitespace-only descriptions fail
        /// validation.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // The callback copies each new value into Dto.Descricao, keeping the DTO current while
            // the user types.
            set { SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao); }
        }
        #endregion

        #region Override e IViewModel's
        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        /// <summary>
        /// A dto of any other type is ignored; otherwise Descricao is copied and the base runs on
        /// the same local, so its reassignment of projecao would not reach the caller.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var projecao = dto as ProfissaoDto;
            if (projecao == null)
                return;
            projecao.Descricao = Descricao;

            base.AtualizarDto(ref projecao);
        }
        #endregion

        #region Implementação: IViewModelTitulo
        public string ToTituloLista()
        {
            return "Profissões";
        }

        public string ToTituloFicha()
        {
            return "Profissão";
        }
        #endregion

        #region Implementação `IViewModelPrincipal`
        public IFormulario CriarFormulario()
        {
            // The new form creates its own ProfissaoViewModel over this DTO, so this instance is
            // not reused.
            return new ProfissaoFormulario(Dto);
        }
        #endregion
    }
}
