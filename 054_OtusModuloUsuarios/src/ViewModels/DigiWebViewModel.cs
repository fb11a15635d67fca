/*
 * Edits the e-mail of a user DTO's DigiWeb section. ProjectedAsViewModel copies the address in,
 * validation attributes check it, and AtualizarDto writes it back before the base update.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Net.Mail;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class DigiWebViewModel : ViewModelDtoBase<UsuarioDto>
    {
        public DigiWebViewModel(UsuarioDto dto)
            : base(dto)
        {
        }

        [Required(ErrorMessage = "O campo 'E-mail' é obrigatório.")]
        [CustomValidation(typeof(DigiWebViewModel), nameof(ValidarEmail), ErrorMessage = "O e-mail informado não é válido.")]
        public string Email
        {
            get { return GetProperty(() => Email); }
            set { SetProperty(() => Email, value); }
        }

        /// <summary>
        /// Returns Success for null or empty input so that only Required reports a missing value.
        /// Otherwise it lets MailAddress parse the text. For example, "abc" has no '@', so parsing
        /// throws and the address is rejected.
        /// </summary>
        public static ValidationResult ValidarEmail(object value, ValidationContext context)
        {
            var email = value as string;

            if (string.IsNullOrEmpty(email))
                return ValidationResult.Success;

            try
            {
                var _ = new MailAddress(email);

                return ValidationResult.Success;
            }
            catch (Exception)
            {
                // An empty message makes CustomValidationAttribute fall back to its own
                // ErrorMessage text.
                return new ValidationResult(string.Empty);
            }
        }

        public override void ProjectedAsViewModel()
        {
            Email = Dto.DigiWeb.Email;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var user = dto as UsuarioDto;

            // Any other DTO type is ignored.
            if (HelperObject.IsNull(user))
                return;

            user.DigiWeb.Email = Email;

            base.AtualizarDto(ref user);
        }
    }
}
