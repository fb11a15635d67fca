/*
 * Edits the trade name and the responsible person's name of a JuridicaDto, loading them in
 * ProjectedAsViewModel and writing them into a PessoaDto's Juridica in AtualizarDto.
 */
using System.ComponentModel.DataAnnotations;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Juridicas
{
    public class JuridicaViewModel : ViewModelDtoBase<JuridicaDto>
    {
        public JuridicaViewModel(JuridicaDto dto) : base(dto) { }

        /// <summary>
        /// Empty strings fail this check as well as null.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Nome fantasia' é obrigatório.")]
        public string NomeFantasia
        {
            get { return GetProperty(() => NomeFantasia); }
            set { SetProperty(() => NomeFantasia, value); }
        }

        public string NomeDoResponsavel
        {
            get { return GetProperty(() => NomeDoResponsavel); }
            set { SetProperty(() => NomeDoResponsavel, value); }
        }
       
        public override void ProjectedAsViewModel()
        {
            NomeFantasia = Dto.NomeFantasia;
            NomeDoResponsavel = Dto.NomeDoResponsavel;
        }
        
        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            // Anything other than a PessoaDto is ignored; the values go into pessoaDto.Juridica,
            // not into the JuridicaDto this view model was built from.
            if (HelperObject.IsNull(pessoaDto))
            {
                return;
            }
            pessoaDto.Juridica.NomeFantasia = NomeFantasia;
            pessoaDto.Juridica.NomeDoResponsavel = NomeDoResponsavel;
            base.AtualizarDto(ref pessoaDto);
        }
    }
}
