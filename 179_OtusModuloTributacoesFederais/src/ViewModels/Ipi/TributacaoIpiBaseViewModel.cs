/*
 * Shared logic for the per-operation IPI sections: entrada, saída and the two remessa variants.
 * Picking a CST through CSTIPICommandParameter, or projecting the DTO, rebuilds the detail view
 * model as a taxed or untaxed one depending on the CST. That child is watched so its edits
 * re-raise IPIViewModel. The "code - description" text is the required field that shows whether a
 * CST was chosen. Subclasses name the CST list view and copy the child's DTO back in AtualizarDto.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public abstract class TributacaoIpiBaseViewModel : ViewModelDtoBase<IPIDto>
    {
        protected TributacaoIpiBaseViewModel(IPIDto dto) : base(dto)
        {
        }

        public SelecaoCommandParameter<CSTIPIDto> CSTIPICommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CSTIPIDto>(CSTIPIView, CriarIPIViewModel, true);
            }
        }

        /// <summary>
        /// Name of the list view that the selection dialog opens. The entrada and saída subclasses
        /// return different names.
        /// </summary>
        protected abstract string CSTIPIView { get; }

        private void CriarIPIViewModel(CSTIPIDto cstIpi)
        {
            // The old child is unhooked before it is replaced, so it stops re-raising IPIViewModel
            // on this object.
            if (!HelperObject.IsNull(IPIViewModel))
            {
                IPIViewModel.PropertyChanged -= IPIViewModelOnPropertyChanged;
            }

            if (cstIpi.IsCSTIPITributado)
            {
                // Both kinds of child receive this section's current Dto together with the chosen
                // CST.
                IPIViewModel = new IPITributadoViewModel(Dto, cstIpi);
            }
            else
            {
                IPIViewModel = new IPINaoTributadoViewModel(Dto, cstIpi);
            }

            IPIViewModel.PropertyChanged += IPIViewModelOnPropertyChanged;

            // For the CSTIPIDtoNull object the text is left as it was. Otherwise, a CST with
            // Codigo 50 and Descricao "Tributada" yields "50 - Tributada".
            if (!HelperObject.Is<CSTIPIDtoNull>(cstIpi))
            {
                CstIPICodigoDescricao = string.Format("{0} - {1}", cstIpi.Codigo, cstIpi.Descricao);
            }

            // Valido is raised explicitly because swapping the child changes the outcome of nested
            // validation.
            RaisePropertyChanged(() => Valido);
        }

        /// <summary>
        /// Any edit inside the child is surfaced as a change of IPIViewModel, so the parent's
        /// validation and bindings refresh.
        /// </summary>
        private void IPIViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => IPIViewModel);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CST do IPI' é obrigatório.")]
        public string CstIPICodigoDescricao
        {
            get { return GetProperty(() => CstIPICodigoDescricao); }
            set { SetProperty(() => CstIPICodigoDescricao, value); }
        }

        [Valid]
        public IPIViewModel IPIViewModel
        {
            get { return GetProperty(() => IPIViewModel); }
            set { SetProperty(() => IPIViewModel, value); }
        }

        /// <summary>
        /// Projection rebuilds the child from the DTO's stored CST, through the same path as a user
        /// selection.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            CriarIPIViewModel(Dto.CstIPI);
        }

        /// <summary>
        /// The child is unhooked and disposed before the base, since this view model created it.
        /// </summary>
        public override void Dispose()
        {
            if (HelperObject.IsNotNull(IPIViewModel))
            {
                IPIViewModel.PropertyChanged -= IPIViewModelOnPropertyChanged;
                IPIViewModel.Dispose();
            }

            base.Dispose();
        }
    }
}
