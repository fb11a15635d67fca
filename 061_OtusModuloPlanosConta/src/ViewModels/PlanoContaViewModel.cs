/*
 * Editable view model for one PlanoContaDto, used as the main view model of the form tab and as
 * the item type of the list. ProjectedAsViewModel copies DTO fields into bindable properties and
 * creates a PlanoContaPrincipal only for new or principal records. AtualizarDto writes the
 * properties back, letting that principal state override the predecessor code and the type. It
 * also supplies the list and form titles and builds the form through CriarFormulario.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PlanosConta.Views;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.PlanosConta.ViewModels
{
    public class PlanoContaViewModel :
       ViewModelAtivoBase<PlanoContaDto>,
       IViewModelPrincipal, IViewModelTitulo
    {
        public PlanoContaViewModel()
        {
        }

        public PlanoContaViewModel(PlanoContaDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// The Required attribute fails for null, empty or whitespace-only values with this
        /// message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string CodigoContabil
        {
            get { return GetProperty(() => CodigoContabil); }
            set { SetProperty(() => CodigoContabil, value); }
        }

        /// <summary>
        /// Stays null unless ProjectedAsViewModel created it, so AtualizarDto checks for null
        /// before reading it.
        /// </summary>
        public PlanoContaPrincipal PlanoContaPrincipal
        {
            get { return GetProperty(() => PlanoContaPrincipal); }
            set { SetProperty(() => PlanoContaPrincipal, value); }
        }

        public string CodigoUnico
        {
            get { return GetProperty(() => CodigoUnico); }
            set { SetProperty(() => CodigoUnico, value); }
        }

        public string CodigoUnicoAntecessor
        {
            get { return GetProperty(() => CodigoUnicoAntecessor); }
            set { SetProperty(() => CodigoUnicoAntecessor, value); }
        }

        public bool VisivelDre
        {
            get { return GetProperty(() => VisivelDre); }
            set { SetProperty(() => VisivelDre, value); }
        }

        public string CodigoHistoricoContabil
        {
            get { return GetProperty(() => CodigoHistoricoContabil); }
            set { SetProperty(() => CodigoHistoricoContabil, value); }
        }

        public string DescricaoHistoricoContabil
        {
            get { return GetProperty(() => DescricaoHistoricoContabil); }
            set { SetProperty(() => DescricaoHistoricoContabil, value); }
        }

        public bool AlertarNaoPermitidoParcelaManual
        {
            get { return GetProperty(() => AlertarNaoPermitidoParcelaManual); }
            set { SetProperty(() => AlertarNaoPermitidoParcelaManual, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            CodigoContabil = Dto.CodigoContabil;
            CodigoUnicoAntecessor = Dto.CodigoUnicoAntecessor;
            CodigoUnico = Dto.CodigoUnico;
            VisivelDre = Dto.VisivelDre;

            // Example: a DTO with an empty CodigoUnico gets a PlanoContaPrincipal; one with
            // CodigoUnico set and IsPrincipal false leaves the property as it was.
            if (string.IsNullOrEmpty(Dto.CodigoUnico) || Dto.IsPrincipal)
            {
                PlanoContaPrincipal = new PlanoContaPrincipal(Dto);
            }

            CodigoHistoricoContabil = Dto.CodigoHistoricoContabil;
            DescricaoHistoricoContabil = Dto.DescricaoHistoricoContabil;
            AlertarNaoPermitidoParcelaManual = Dto.AlertarNaoPermitidoParcelaManual;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other DTO type is left untouched, and the base AtualizarDto is not reached.
            if (!(dto is PlanoContaDto))
            {
                return;
            }

            // Because as only works on reference types, entity and dto point to the same object,
            // so the assignments below reach the caller's DTO.
            var entity = dto as PlanoContaDto;

            entity.Ativo = Ativo;
            entity.Descricao = Descricao;
            entity.CodigoContabil = CodigoContabil;
            entity.CodigoUnicoAntecessor = CodigoUnicoAntecessor;
            entity.CodigoUnico = CodigoUnico;
            entity.VisivelDre = VisivelDre;
            if (PlanoContaPrincipal != null)
            {
                // A principal record is saved with an empty predecessor; otherwise the edited
                // predecessor written above is kept.
                entity.CodigoUnicoAntecessor = PlanoContaPrincipal.Principal
                    ? string.Empty
                    : CodigoUnicoAntecessor;
                // Tipo is taken from the picker's selected item only when a picker exists, which
                // happens while Principal is true; otherwise the DTO keeps its previous Tipo.
                entity.Tipo = PlanoContaPrincipal.TipoPlanoConta != null ? PlanoContaPrincipal.TipoPlanoConta.Tipos.ItemSelecionado.Value : entity.Tipo;
            }

            entity.CodigoHistoricoContabil = CodigoHistoricoContabil;
            entity.DescricaoHistoricoContabil = DescricaoHistoricoContabil;
            entity.AlertarNaoPermitidoParcelaManual = AlertarNaoPermitidoParcelaManual;

            base.AtualizarDto(ref entity);
        }

        #region IViewModelDtoBase

        /// <summary>
        /// Fixed title used for the list.
        /// </summary>
        public string ToTituloLista()
        {
            return "Plano de contas";
        }

        #endregion

        #region IViewModelPesquisa

        /// <summary>
        /// Each call builds a new PlanoContaFormulario over this view model's current Dto.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new PlanoContaFormulario(Dto);
        }

        #endregion

        #region IViewModelFicha

        /// <summary>
        /// Fixed title used for the form.
        /// </summary>
        public string ToTituloFicha()
        {
            return "Plano de conta";
        }

        #endregion
    }
}
