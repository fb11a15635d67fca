/*
 * Editable view model for one e-mail template. ProjectedAsViewModel copies four text properties
 * and the Ativo flag from the DTO, and AtualizarDto writes them back. It is also the principal
 * view model for this module's screens: it builds the form and supplies the list and record
 * titles.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.EmailsModelo.ViewModels
{
    public class EmailModeloViewModel : Infraestrutura.ViewModels.ViewModelAtivoBase<EmailModeloDto>, IViewModelPrincipal
    {
        public EmailModeloViewModel()
        {
            
        }

        public EmailModeloViewModel(EmailModeloDto dto) : base(dto)
        {
        }

        /// <summary>
        /// The Required rules on Descricao, Assunto and Corpo reject null, empty or whitespace-only
        /// text.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Assunto' é obrigatório.")]
        public string Assunto
        {
            get { return GetProperty(() => Assunto); }
            set { SetProperty(() => Assunto, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Corpo' é obrigatório.")]
        public string Corpo
        {
            get { return GetProperty(() => Corpo); }
            set { SetProperty(() => Corpo, value); }
        }

        /// <summary>
        /// Unlike the three properties above, this one has no Required rule, so it may be left
        /// empty.
        /// </summary>
        public string EmailParaResposta
        {
            get { return GetProperty(() => EmailParaResposta); }
            set { SetProperty(() => EmailParaResposta, value); }
        }

        /// <summary>
        /// Copies each DTO field into its property through the setters, so each one goes through
        /// SetProperty.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Assunto = Dto.Assunto;
            Corpo = Dto.Corpo;
            EmailParaResposta = Dto.EmailParaResposta;
        }

        /// <summary>
        /// Accepts any DTO type but writes only to an EmailModeloDto; any other type is left
        /// untouched and the base is not called.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var d = dto as EmailModeloDto;
            if (d == null) return;

            d.Ativo = Ativo;
            d.Descricao = Descricao;
            d.Assunto = Assunto;
            d.Corpo = Corpo;
            d.EmailParaResposta = EmailParaResposta;
            // The base update runs only after this type's own fields are set.
            base.AtualizarDto(ref d);
        }

        /// <summary>
        /// The form is built from the Dto, not from the current property values.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new EmailModeloFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Modelos de e-mail";
        }

        public string ToTituloFicha()
        {
            return "Modelo de e-mail";
        }
    }
}
