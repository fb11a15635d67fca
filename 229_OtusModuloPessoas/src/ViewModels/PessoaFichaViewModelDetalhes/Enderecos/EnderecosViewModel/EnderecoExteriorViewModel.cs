/*
 * Address view model for an address outside the country: it adds a country and a postal code to
 * the shared address fields. Choosing a country through the selection parameter sets Pais, and
 * Pais's setter copies the country's name into PaisDescricao, which is the field that carries the
 * required-field check.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.EnderecosViewModel
{
    public class EnderecoExteriorViewModel : EnderecoViewModelBase
    {
        public EnderecoExteriorViewModel(EnderecoDto enderecoDto) : base(enderecoDto)
        {
        }

        public SelecaoCommandParameter<PaisDto> PaisCommandParameter
        {
            // Each read builds a new parameter that points at "PaisListaView"; its callback sends
            // the chosen country through the protected Pais setter, so the description follows.
            get { return new SelecaoCommandParameter<PaisDto>("PaisListaView", (pais) => Pais = pais, true); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'País' é obrigatório.")]
        public string PaisDescricao
        {
            get { return GetProperty(() => PaisDescricao); }
            set { SetProperty(() => PaisDescricao, value); }
        }

        public PaisDto Pais
        {
            get { return GetProperty(() => Pais); }
            // The callback given to SetProperty copies Pais.Nome into PaisDescricao after the
            // country is stored, which keeps the validated text in step with the selected object.
            protected set { SetProperty(() => Pais, value, () => PaisDescricao = Pais.Nome); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Código postal' é obrigatório.")]
        public string CodigoPostal
        {
            get { return GetProperty(() => CodigoPostal); }
            set { SetProperty(() => CodigoPostal, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // The shared fields are loaded first; assigning Pais afterwards also fills
            // PaisDescricao.
            base.ProjectedAsViewModel();
            CodigoPostal = Dto.CodigoPostal;
            Pais = Dto.Pais;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var enderecoDto = dto as EnderecoDto;
            if (enderecoDto == null)
            {
                return;
            }

            // Country and postal code are written before the base call, which then fills the
            // shared fields of the same DTO.
            enderecoDto.Pais = Pais;
            enderecoDto.CodigoPostal = CodigoPostal;

            base.AtualizarDto(ref enderecoDto);
        }
    }
}
