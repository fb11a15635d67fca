/*
 * Abstract base for the address view models, holding the fields every address shares: complement,
 * street, number, neighbourhood and description. ProjectedAsViewModel copies them from the DTO
 * into bindable properties, and AtualizarDto copies them back. Subclasses call the base projection
 * first and then load their own fields. On update they write their own fields first and then call
 * the base. Street, number and neighbourhood carry required-field rules, while complement and
 * description may stay empty.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.EnderecosViewModel
{
    public abstract class EnderecoViewModelBase : ViewModelDtoBase<EnderecoDto>
    {
        protected EnderecoViewModelBase(EnderecoDto enderecoDto) : base(enderecoDto)
        {
        }

        public string Complemento
        {
            get { return GetProperty(() => Complemento); }
            set { SetProperty(() => Complemento, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Logradouro' é obrigatório.")]
        public string Logradouro
        {
            get { return GetProperty(() => Logradouro); }
            set { SetProperty(() => Logradouro, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número' é obrigatório.")]
        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Bairro' é obrigatório.")]
        public string Bairro
        {
            get { return GetProperty(() => Bairro); }
            set { SetProperty(() => Bairro, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Each shared field is copied straight from the DTO the view model was built with.
            Complemento = Dto.Complemento;
            Logradouro = Dto.Logradouro;
            Numero = Dto.Numero;
            Bairro = Dto.Bairro;
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If the argument is not an EnderecoDto, it is left untouched and the base is not
            // called.
            var enderecoDto = dto as EnderecoDto;
            if (enderecoDto == null)
            {
                return;
            }

            enderecoDto.Complemento = Complemento;
            enderecoDto.Logradouro = Logradouro;
            enderecoDto.Numero = Numero;
            enderecoDto.Bairro = Bairro;
            enderecoDto.Descricao = Descricao;

            // The cast reference is passed on so ViewModelDtoBase's own update runs on the same
            // DTO.
            base.AtualizarDto(ref enderecoDto);
        }
    }
}
