/*
 * Holds the street, number, complement and district shared by the address view models and maps
 * them to and from EnderecoDto. Street, number and district carry Required checks. Subclasses
 * supply Tipo and extend both mapping methods, calling these versions last.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum.EnderecoPessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ControlesEntrega.ViewModels.Pessoa
{
    public abstract class EnderecoViewModel : ViewModelDtoBase<EnderecoDto>
    {
        protected EnderecoViewModel(EnderecoDto dto) : base(dto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Logradouro' é obrigatório.")]
        public string Logradouro
        {
            get { return GetProperty(() => Logradouro); }
            set { SetProperty(() => Logradouro, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Número' é obrigatório.")]
        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        /// <summary>
        /// No Required attribute, so the complement may stay empty.
        /// </summary>
        public string Complemento
        {
            get { return GetProperty(() => Complemento); }
            set { SetProperty(() => Complemento, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Bairro' é obrigatório.")]
        public string Bairro
        {
            get { return GetProperty(() => Bairro); }
            set { SetProperty(() => Bairro, value); }
        }

        public abstract string Tipo { get; }

        public string TipoToText
        {
            get
            {
                // Reads the DTO, not the edited properties. Without a Descricao it joins street
                // and number and trims spaces and commas: "Rua A" with "" gives "Rua A, ", which
                // becomes "Rua A", and two empty values give "".
                string descricao = Dto.Descricao.IsNullOrEmpty()
                ? string.Format(@"{0}, {1}", Dto.Logradouro, Dto.Numero).Trim(' ', ',')
                : Dto.Descricao;

                // An empty description leaves only Tipo. Otherwise the result looks like "Endereço
                // principal - Rua A" for the national main address.
                return descricao.IsNullOrEmpty() ? Tipo : string.Format(@"{0} - {1}", Tipo, descricao);
            }
        }

        public override void ProjectedAsViewModel()
        {
            Logradouro = Dto.Logradouro;
            Numero = Dto.Numero;
            Complemento = Dto.Complemento;
            Bairro = Dto.Bairro;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var enderecoDto = dto as EnderecoDto;

            // Targets that are not an EnderecoDto are ignored, and the base mapping is skipped.
            if (HelperObject.IsNull(enderecoDto))
            {
                return;
            }

            enderecoDto.Logradouro = Logradouro;
            enderecoDto.Numero = Numero;
            enderecoDto.Complemento = Complemento;
            enderecoDto.Bairro = Bairro;

            base.AtualizarDto(ref enderecoDto);
        }
    }
}
