/*
 * Abstract base for the IPI detail panels. It holds the chosen enquadramento code and lets a
 * selection dialog replace it. It exposes that code's description as the required field that
 * validation checks. Subclasses supply Dto() to turn their state back into an IPIDto.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public abstract class IPIViewModel : ViewModelValidationBase
    {
        public abstract IPIDto Dto();

        /// <summary>
        /// Goes through the property setter, so the initial code takes the same change-notification
        /// path as a later user selection.
        /// </summary>
        protected IPIViewModel(IPIDto ipiDto)
        {
            CodigoEnquadramentoIPI = ipiDto.CodigoEnquadramentoIPI;
        }

        public SelecaoCommandParameter<CodigoEnquadramentoIPIDto> CodigoEnquadramentoIPICommandParameter
        {
            get
            {
                // A fresh parameter is built on every read. It names the list view to open, and
                // its callback writes the picked code back through the setter.
                return new SelecaoCommandParameter<CodigoEnquadramentoIPIDto>("CodigoEnquadramentoIPIListaView",
                    codigoEnquadramentoIPI =>
                    {
                        CodigoEnquadramentoIPI = codigoEnquadramentoIPI;
                    }, true);
            }
        }

        public CodigoEnquadramentoIPIDto CodigoEnquadramentoIPI
        {
            get { return GetProperty(() => CodigoEnquadramentoIPI); }
            set
            {
                // The description is computed rather than stored, so its change must be raised
                // here whenever the code changes. Otherwise the Required rule below would keep
                // reporting the old state.
                SetProperty(() => CodigoEnquadramentoIPI, value,
                    () => { RaisePropertyChanged(() => CodigoEnquadramentoIPIDescricao); });
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Enquadramento do IPI' é obrigatório.")]
        public string CodigoEnquadramentoIPIDescricao
        {
            get
            {
                // A null code or a blank Descricao both yield null, which the Required rule treats
                // as missing. For example, a code whose Descricao is "  " still fails.
                if (!HelperObject.IsNull(CodigoEnquadramentoIPI) && !string.IsNullOrWhiteSpace(CodigoEnquadramentoIPI.Descricao))
                {
                    return CodigoEnquadramentoIPI.Descricao;
                }
                return null;
            }
        }

    }
}
