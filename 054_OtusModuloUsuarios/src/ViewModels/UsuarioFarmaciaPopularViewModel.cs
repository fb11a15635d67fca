/*
 * Binds a user's Farmacia Popular login and password for editing, validates them, and writes them
 * back. Values are read from the DTO in ProjectedAsViewModel and written back in AtualizarDto.
 * Each Senha assignment also updates a static field that is shared by every instance. The
 * confirmation check in VerificarSenha compares against that field.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Criptografia;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class UsuarioFarmaciaPopularViewModel : ViewModelDtoBase<UsuarioFarmaciaPopularDto>
    {
        /// <summary>
        /// Holds the last value assigned to Senha on any instance, and VerificarSenha compares
        /// against it.
        /// </summary>
        private static string _senha;
        public UsuarioFarmaciaPopularViewModel(UsuarioFarmaciaPopularDto dto)
            : base(dto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Login' é obrigatório.")]
        public string Login
        {
            get { return GetProperty(() => Login); }
            set
            {
                SetProperty(() => Login, value);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Senha' é obrigatório.")]
        public string Senha
        {
            get { return GetProperty(() => Senha); }
            set
            {
                // The callback copies the new password into the DTO and into the shared static
                // field, so a later confirmation check sees it.
                SetProperty(() => Senha, value, () =>
                {
                    Dto.Senha = Senha;
                    _senha = Senha;
                });
            }
        }

        [Required(ErrorMessage = "Confirme a senha.")]
        [CustomValidation(typeof(UsuarioFarmaciaPopularViewModel), "VerificarSenha", ErrorMessage = "A senha não é igual a confirmação.")]
        public string SenhaConfirmada
        {
            get { return GetProperty(() => SenhaConfirmada); }
            set
            {
                SetProperty(() => SenhaConfirmada, value);
            }
        }

        /// <summary>
        /// Passes when the value is null or its text equals the stored password, and fails
        /// otherwise.
        /// </summary>
        public static ValidationResult VerificarSenha(object value, ValidationContext context)
        {
            if (value != null && value.ToString() != _senha)
            {
                return new ValidationResult(string.Empty);
            }

            return ValidationResult.Success;
        }

        public override void ProjectedAsViewModel()
        {
            Login = Dto.Login;
            Senha = Dto.Senha;
            // The confirmation starts equal to the stored password, so an unchanged form passes
            // VerificarSenha.
            SenhaConfirmada = Dto.Senha;
        }


        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoTemp = dto as UsuarioDto;

            // Anything other than a UsuarioDto is left untouched.
            if (dtoTemp == null) return;
            // A fresh object built from the current Login and Senha replaces whatever Farmacia
            // Popular data the user DTO held.
            dtoTemp.UsuarioFarmaciaPopular = new UsuarioFarmaciaPopularDto()
            {
                Senha = Senha,
                Login = Login
            };

            base.AtualizarDto(ref dtoTemp);
        }
    }
}
