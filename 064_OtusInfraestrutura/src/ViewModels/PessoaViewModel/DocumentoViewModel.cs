/*
 * Base document view model holding the document number and the system-reserved consumer flag.
 * Subclasses override AtualizarDto, fill their own fields and then call down to this version,
 * which sets CpfCnpj and returns the same PessoaDto instance.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public class DocumentoViewModel : ViewModelValidationBase
    {
        public DocumentoViewModel(string documento, bool consumidorReservadoSistema)
        {
            Documento = documento;
            ConsumidorReservadoSistema = consumidorReservadoSistema;
        }

        /// <summary>
        /// Virtual so that subclasses can add validation attributes and setter callbacks. The
        /// assignment in the constructor already goes through the override.
        /// </summary>
        public virtual string Documento
        {
            get { return GetProperty(() => Documento); }
            set { SetProperty(() => Documento, value); }
        }

        public bool ConsumidorReservadoSistema { get; }

        public virtual PessoaDto AtualizarDto(PessoaDto pessoaDto)
        {
            pessoaDto.CpfCnpj = Documento;

            return pessoaDto;
        }
    }
}
