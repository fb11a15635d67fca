/*
 * Adds an Ie field on top of DocumentoViewModel for the document view models that need it.
 * AtualizarDto writes Ie into the PessoaDto, then lets the base class set CpfCnpj.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public abstract class DocumentoBaseViewModel : DocumentoViewModel
    {
        protected DocumentoBaseViewModel(string documento, bool consumidorReservadoSistema, string ie) : base(documento, consumidorReservadoSistema)
        {
            Ie = ie;
        }

         
        public string Ie
        {
            get { return GetProperty(() => Ie); }
            set { SetProperty(() => Ie, value); }
        }

        public override PessoaDto AtualizarDto(PessoaDto pessoaDto)
        {
            // A null, empty or whitespace Ie becomes an IEDtoNull instead of a null reference. For
            // example, "  " yields IEDtoNull, while "123" yields an IEDto whose Numero is "123".
            pessoaDto.Ie = !string.IsNullOrWhiteSpace(Ie) ? new IEDto() {Numero = Ie} : (IEDto)new IEDtoNull();

            return base.AtualizarDto(pessoaDto);
        }
    }
}
