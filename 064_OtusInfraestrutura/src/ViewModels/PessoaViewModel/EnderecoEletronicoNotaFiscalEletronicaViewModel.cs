/*
 * View model for a person's NF-e e-mail addresses. The constructor copies the given
 * EnderecoEletronicoDto items into a new Lista that this class owns, and Dispose releases that
 * list before the base class is disposed.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public class EnderecoEletronicoNotaFiscalEletronicaViewModel : ViewModelValidationBase
    {
        public EnderecoEletronicoNotaFiscalEletronicaViewModel(IEnumerable<EnderecoEletronicoDto> emailsNfe)
        {
            EmailsNfe = new Lista<EnderecoEletronicoDto>();
            EmailsNfe.Adicionar(emailsNfe);
        }

        public Lista<EnderecoEletronicoDto> EmailsNfe
        {
            get { return GetProperty(() => EmailsNfe); }
            set { SetProperty(() => EmailsNfe, value); }
        }

        public override void Dispose()
        {
            EmailsNfe.Dispose();
            base.Dispose();
        }
    }
}
