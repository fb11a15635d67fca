/*
 * Builds the form for a TipoTratamentoDto and the view model that edits it, shown in one main tab
 * titled "TIPOS DE TRATAMENTO". Unlike the other view models here, TipoTratamentoViewModel also
 * carries Ativo, read and written through an EntityDto cast, and a Selecionado flag for list
 * selection. Its setters do not write to the DTO: values enter the properties only through
 * ProjectedAsViewModel and reach a DTO only when AtualizarDto is called, so edits made after
 * projection stay in the view model until then.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TiposTratamento;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.TiposTratamento
{
    public class TipoTratamentoFormulario : FormularioEntity<TipoTratamentoDto>
    {
        #region Construtores
        public TipoTratamentoFormulario(TipoTratamentoDto dto) : base(dto)
        {
            // Uses the base's Dto after base(dto) has run, so the tab's view model and the form
            // share one DTO.
            var tipoTratamento = new TipoTratamentoViewModel(Dto);

            AdicionarProjetarAbas(new TipoTratamentoAbaViewModel(tipoTratamento));
        }
        #endregion
    }

    public class TipoTratamentoAbaViewModel : AbaPrincipalViewModelBase
    {
        public TipoTratamentoAbaViewModel(IViewModelPrincipal viewModel) : base("TIPOS DE TRATAMENTO", "Dados principais", viewModel)
        {
        }
    }

    public class TipoTratamentoViewModel : ViewModelDtoBase<TipoTratamentoDto>, IViewModelPrincipal, IViewModelSelecao
    {
        #region Construtores
        public TipoTratamentoViewModel()
        { }

        public TipoTratamentoViewModel(TipoTratamentoDto dto)
            : base(dto)
        { }
        #endregion

        #region Implementação `IViewModelSelecao`
        public bool Ativo
        {
            get { return GetProperty(() => Ativo); }
            // No DTO callback is given, so a change to Ativo stays in the view model until
            // AtualizarDto copies it.
            set { SetProperty(() => Ativo, value); }
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Null, empty and whitespace-only values fail validation because AllowEmptyStrings is
        /// false.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // Unlike the MaterialAro and Profissão view models, this setter does not update
            // Dto.Descricao.
            set { SetProperty(() => Descricao, value); }
        }
        #endregion

        public override void ProjectedAsViewModel()
        {
            // Ativo is read through the EntityDto type, so the member declared on EntityDto is the
            // one used.
            Ativo = ((EntityDto)Dto).Ativo;
            Descricao = Dto.Descricao;
        }

        #region Implementação de IViewModel`s
        /// <summary>
        /// Returns without change for a dto that is not a TipoTratamentoDto; otherwise writes Ativo
        /// and Descricao before the base applies its own fields to the same local.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var projecao = dto as TipoTratamentoDto;
            if (projecao == null)
                return;

            ((EntityDto)projecao).Ativo = Ativo;
            projecao.Descricao = Descricao;
            base.AtualizarDto(ref projecao);
        }
        #endregion

        #region Implementação `IViewModelPrincipal`
        public IFormulario CriarFormulario()
        {
            // The new form builds its own view model over this DTO, so unsaved values held only in
            // this instance's properties are not carried over.
            return new TipoTratamentoFormulario(Dto);
        }
        #endregion


        #region Implemetação de `IViewModelTitulo`
        public string ToTituloLista()
        {
            return "Tipos de tratamento";
        }

        public string ToTituloFicha()
        {
            return "Tipo de tratamento";
        }
        #endregion

        #region Selecao
        /// <summary>
        /// Pure view state: Selecionado is never copied to or from the DTO.
        /// </summary>
        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Selecionar()
        {
            // Toggles the flag, so two calls restore the starting value, for example false to true
            // and back to false.
            Selecionado = !Selecionado;
        } 
        #endregion
    }
}
