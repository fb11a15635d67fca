/*
 * Person history view model for NFe. It adds an editable list of NFe email addresses and a
 * Consumidor flag that fails validation whenever the document view model marks the person as the
 * system-reserved consumer. It also writes the NFe emails back into the PessoaDto before the base
 * update runs.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Module.Pessoas.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class PessoaNotaFiscalEletronicaHistoricoViewModel : PessoaHistoricoViewModel
    {
        public PessoaNotaFiscalEletronicaHistoricoViewModel(DocumentoViewModel documentoViewModel, EnderecoViewModel enderecoViewModel,
            string telefone, string email, IEnumerable<EnderecoEletronicoDto> emailsNFe)
            : base(documentoViewModel, enderecoViewModel, telefone, email)
        {
            Consumidor = documentoViewModel.ConsumidorReservadoSistema;
            EnderecoEletronicoNotaFiscalEletronicaViewModel = new EnderecoEletronicoNotaFiscalEletronicaViewModel(emailsNFe);
        }

        public EnderecoEletronicoNotaFiscalEletronicaViewModel EnderecoEletronicoNotaFiscalEletronicaViewModel
        {
            get { return GetProperty(() => EnderecoEletronicoNotaFiscalEletronicaViewModel); }
            set { SetProperty(() => EnderecoEletronicoNotaFiscalEletronicaViewModel, value); }
        }

        /// <summary>
        /// A range from false to false accepts only false, so a true value, meaning the reserved
        /// consumer, raises this error.
        /// </summary>
        [Range(typeof(bool), "false", "false", ErrorMessage = "O 'Cliente Consumidor' não pode ser informado na NFe. Informe outra 'Pessoa'.")]
        public bool Consumidor
        {
            get { return GetProperty(() => Consumidor); }
            set { SetProperty(() => Consumidor, value); }
        }

        public override PessoaDto AtualizarDto(PessoaDto pessoaDto)
        {
            // NFe emails are copied before the base update. The method returns the same pessoaDto
            // instance it was given.
            pessoaDto.EmailsNfe = EnderecoEletronicoNotaFiscalEletronicaViewModel.EmailsNfe.Itens;
            base.AtualizarDto(pessoaDto);
            return pessoaDto;
        }

        public override void Dispose()
        {
            // Disposes the email list view model created in the constructor, then the base.
            EnderecoEletronicoNotaFiscalEletronicaViewModel.Dispose();
            base.Dispose();
        }
    }
}
