/*
 * Document view model for a foreign person. The foreign ID fills Documento, must not be empty, and
 * is copied into pessoaDto.Estrangeiro.IdEstrangeiro before the base chain sets Ie and CpfCnpj.
 * Its constructor always passes false for consumidorReservadoSistema.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public class DocumentoEstrangeiroViewModel : DocumentoBaseViewModel
    {
        public DocumentoEstrangeiroViewModel(string documento, string ie) : base(documento, false, ie)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'IdEstrangeiro' é obrigatório.")]
        public override string Documento
        {
            get { return GetProperty(() => Documento); }
            set { SetProperty(() => Documento, value); }
        }

        public override PessoaDto AtualizarDto(PessoaDto pessoaDto)
        {
            // Requires pessoaDto.Estrangeiro to be non-null. Through the base call the same ID
            // also ends up in CpfCnpj.
            pessoaDto.Estrangeiro.IdEstrangeiro = Documento;

            return base.AtualizarDto(pessoaDto);
        }
    }
}
