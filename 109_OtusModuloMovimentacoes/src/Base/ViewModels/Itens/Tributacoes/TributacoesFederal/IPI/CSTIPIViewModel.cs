/*
 * Holds the IPI tax-situation code and framing code chosen for an item, along with a child
 * calculation view model that matches the code. Picking a code sets Cst, and its change handler
 * rebuilds the child. The handler copies the current child's values into a working IPI record,
 * stamps the new code on it, and asks CSTIPIFactory for a fresh child built from that record.
 * ProjectedAsViewModel must run before any code change, because it fills the working record.
 * AtualizarDto writes both codes, then the child's values, into a target IPI record.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    public abstract class CSTIPIViewModel : ViewModelDtoBase<IPIDto>
    {
        /// <summary>
        /// Working record shared by projection and code changes. Each new child is built from it,
        /// so values entered in the outgoing child carry over to the next one.
        /// </summary>
        private IPIDto _dto;
        /// <summary>
        /// Supplied by each subclass, so the entry and output variants open different code lists.
        /// </summary>
        public abstract string CstListaView { get; }

        protected CSTIPIViewModel(IPIDto dto): 
            base(dto)
        {
        }

        public ISelecaoCommandParameter CstCommandParameter
        {
            get
            {
                // A new parameter is built on every read. Its callback assigns the picked code to
                // Cst, which triggers the child swap.
                return new SelecaoCommandParameter<CSTIPIDto>(CstListaView, cst => Cst = cst, true);
            }
        }

        public CSTIPIDto Cst
        {
            get { return GetProperty(() => Cst); }
            set { SetProperty(() => Cst, value, OnAlterouCst); }
        }

        /// <summary>
        /// Order matters here. Saving first keeps the old child's values, stamping the code lets
        /// the factory see it, and projecting loads the new child. On the first change no child
        /// exists yet, so the save step is skipped.
        /// </summary>
        private void OnAlterouCst()
        {
            ViewModel?.AtualizarDto(ref _dto);
            _dto.CstIPI = Cst;
            ViewModel = FluentFactory<CSTIPIFactory>.Init()
                .Criar(_dto);
            // Loads the new child's fields from the record it was just built with.
            ViewModel.ProjectedAsViewModel();
        }

        public virtual ISelecaoCommandParameter CodigoEnquadramentoCommandParameter
        {
            get
            {
                // The callback sets CodigoEnquadramento, which has no change handler, so choosing
                // a framing code leaves the child untouched.
                return new SelecaoCommandParameter<CodigoEnquadramentoIPIDto>("CodigoEnquadramentoIPIListaView", codigoEnquadramentoIPI => CodigoEnquadramento = codigoEnquadramentoIPI, true);
            }
        }

        public CodigoEnquadramentoIPIDto CodigoEnquadramento
        {
            get { return GetProperty(() => CodigoEnquadramento); }
            set { SetProperty(() => CodigoEnquadramento, value); }
        }

        public IIPIViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A target that is not an IPIDto is ignored and left unchanged.
            var ipi = dto as IPIDto;
            if (HelperObject.IsNull(ipi))
                return;

            ipi.CstIPI = Cst;
            ipi.CodigoEnquadramentoIPI = CodigoEnquadramento;
            // Runs after the codes are written, so the child sees the current codes. The base
            // class writes last.
            ViewModel.AtualizarDto(ref ipi);
            base.AtualizarDto(ref ipi);
        }

        public override void ProjectedAsViewModel()
        {
            // Must precede the Cst assignment, because setting Cst runs OnAlterouCst, which writes
            // into _dto.
            _dto = Dto;
            Cst = Dto.CstIPI;
            CodigoEnquadramento = Dto.CodigoEnquadramentoIPI;
        }
    }
}
