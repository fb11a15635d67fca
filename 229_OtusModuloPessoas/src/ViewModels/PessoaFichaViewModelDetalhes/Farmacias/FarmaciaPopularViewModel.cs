/*
 * Holds the login, password and environment of a FarmaciaDto's Farmácia Popular user, loading them
 * in ProjectedAsViewModel and writing them back in AtualizarDto. The Senha setter copies each new
 * password into the DTO and into the static _senha field, which VerificarSenha reads to validate
 * SenhaConfirmada. TiposAmbiente is built only in ProjectedAsViewModel, so AtualizarDto expects
 * that call to have run first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.TiposAmbiente;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Farmacias
{
    public class FarmaciaPopularViewModel : ViewModelDtoBase<FarmaciaDto>
    {
        /// <summary>
        /// Static because the static VerificarSenha has no instance from which to read Senha.
        /// </summary>
        private static string _senha;
        public FarmaciaPopularViewModel(FarmaciaDto dto) : base(dto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Login' é obrigatório.")]
        public string Login
        {
            get { return GetProperty(() => Login); }
            set { SetProperty(() => Login, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Senha' é obrigatório.")]
        public string Senha
        {
            get { return GetProperty(() => Senha); }
            set
            {
                // Runs with the new value, keeping the DTO user and _senha in step with the
                // property.
                SetProperty(() => Senha, value, () =>
                {
                    Dto.UsuarioFarmaciaPopular.Senha = Senha;
                    _senha = Senha;
                });
            }
        }

       [Required(ErrorMessage = "Confirme a senha.")]
        [CustomValidation(typeof(FarmaciaPopularViewModel), "VerificarSenha", ErrorMessage = "A senha não é igual a confirmação.")]
        public string SenhaConfirmada
        {
            get { return GetProperty(() => SenhaConfirmada); }
            set { SetProperty(() => SenhaConfirmada, value); }
        }

        /// <summary>
        /// A null confirmation passes here and is left to Required; any other value must equal
        /// _senha as a string, so _senha "abc" with value "abd" fails.
        /// </summary>
        public static ValidationResult VerificarSenha(object value, ValidationContext context)
        {
            if (value != null && value.ToString() != _senha)
            {
                return new ValidationResult(string.Empty);
            }
            return ValidationResult.Success;
        }

        public Lista<TipoAmbiente> TiposAmbiente
        {
            get { return GetProperty(() => TiposAmbiente); }
            set { SetProperty(() => TiposAmbiente, value); }
        }
       
        public override void ProjectedAsViewModel()
        {
            Login = Dto.UsuarioFarmaciaPopular.Login;
            // Going through the setter also stores the password in _senha.
            Senha = Dto.UsuarioFarmaciaPopular.Senha;
            // Starts equal to the stored password so an unchanged record passes validation.
            SenhaConfirmada = Dto.UsuarioFarmaciaPopular.Senha;
            
            TiposAmbiente = new Lista<TipoAmbiente>();
            TiposAmbiente.Adicionar(MelriRa.Infrastructure.Crosscutting.Model.TiposAmbiente.TiposAmbiente.Dados);
            // Selects the environment whose Codigo equals the DTO's AmbienteCodigo.
            TiposAmbiente.Posicionar(x=> x.Codigo.Equals(Dto.AmbienteCodigo));
        }
        
        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other DTO type is left untouched.
            var farmaciaDto = dto as FarmaciaDto;
            if (farmaciaDto == null)
            {
                return;
            }
            farmaciaDto.AmbienteCodigo = ((CodigoDescricao)TiposAmbiente.ItemSelecionado).Codigo;
            // Replaces the user object instead of editing the existing one.
            farmaciaDto.UsuarioFarmaciaPopular = new UsuarioFarmaciaPopularDto
            {
                Senha = Senha,
                Login = Login
            };
        }
        public override void Dispose()
        {
            TiposAmbiente?.Dispose();
            TiposAmbiente = null;
            base.Dispose();
        }
    }
}
