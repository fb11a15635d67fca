/*
 * Holds the two values needed to close an MDF-e: the access key and the authorization protocol
 * number. Both are required and must not be empty strings. Nothing is read from or written back to
 * the DTO, and both titles are fixed text.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Validations.Attributes;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class EncerrarMdfeViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>, IViewModelPrincipal, IViewModelTitulo
    {
        #region Propriedades

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Chave de acesso' é obrigatório.")]
        public string ChaveAcesso
        {
            get { return GetProperty(() => ChaveAcesso); }
            set { SetProperty(() => ChaveAcesso, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número do protocolo de autorização' é obrigatório.")]
        public string NumeroProtocolo
        {
            get { return GetProperty(() => NumeroProtocolo); }
            set { SetProperty(() => NumeroProtocolo, value); }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Left empty because the values are used straight from the properties, not carried through
        /// the DTO.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
        }

        /// <summary>
        /// Builds a new closing form from this view model's Dto; that form creates its own separate
        /// EncerrarMdfeViewModel.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new EncerrarMdfeFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return "Encerrar MDF-e";
        }

        public string ToTituloLista()
        {
            return "Encerrar MDF-e";
        }

        #endregion
    }
}
