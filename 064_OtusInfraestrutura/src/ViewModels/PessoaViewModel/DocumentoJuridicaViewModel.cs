/*
 * Document view model for a legal entity. The CNPJ held in Documento is checked by the Cnpj
 * attribute and copied into pessoaDto.Juridica.Cnpj, before DocumentoBaseViewModel writes Ie and
 * DocumentoViewModel writes CpfCnpj.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public class DocumentoJuridicaViewModel : DocumentoBaseViewModel
    {
        /// <summary>
        /// Always passes false for consumidorReservadoSistema.
        /// </summary>
        public DocumentoJuridicaViewModel(string documento, string ie) : base(documento, false, ie)
        {
        }

        [Cnpj(ErrorMessage = "O campo 'CNPJ' é obrigatório.")]
        public override string Documento
        {
            get { return GetProperty(() => Documento); }
            set { SetProperty(() => Documento, value); }
        }

        public override PessoaDto AtualizarDto(PessoaDto pessoaDto)
        {
            pessoaDto.Juridica.Cnpj = Documento;

            return base.AtualizarDto(pessoaDto);
        }
    }
}
