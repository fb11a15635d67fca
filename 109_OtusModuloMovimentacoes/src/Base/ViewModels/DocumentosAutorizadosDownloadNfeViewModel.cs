/*
 * Lets the user keep a list of CPF/CNPJ numbers authorized to get the NF-e XML.
 * ProjectedAsViewModel copies the DTO's list into an observable list. The add and remove commands
 * edit that list, and AtualizarDto writes its items back. A number is added only if it is not
 * empty, not already in the list, and passes ValidadorCPFCNPJ; otherwise a dialog is shown.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class DocumentosAutorizadosDownloadNfeViewModel : ViewModelDtoBase<MovimentacaoDto>
    {
        public DocumentosAutorizadosDownloadNfeViewModel(
            MovimentacaoDto dto)
            : base(dto)
        {
            RemoverDocumentoCommand = new DelegateCommand<string>(RemoverDocumento);
            AdicionarDocumentoCommand = new DelegateCommand(AdicionarDocumento, PodeAdicionarDocumento);
        }

        /// <summary>
        /// Removes the string given as the command parameter.
        /// </summary>
        void RemoverDocumento(string obj)
        {
            this.ListaCpfCnpjAutorizacaoObterXmlNfe.Remover(obj);
        }

        /// <summary>
        /// Guards the add command: it needs input text, a list that exists, and no entry equal to
        /// the text. Comparison is exact string equality, so differently formatted forms of the
        /// same number are both accepted.
        /// </summary>
        bool PodeAdicionarDocumento()
        {
            return !String.IsNullOrEmpty(this.DocumentoAutorizado) &&
                   this.ListaCpfCnpjAutorizacaoObterXmlNfe != null &&
                   !this.ListaCpfCnpjAutorizacaoObterXmlNfe.Existe(x => x.Equals(DocumentoAutorizado));
        }

        void AdicionarDocumento()
        {
            if (ValidadorCPFCNPJ.ValidarCpfCnpj(this.DocumentoAutorizado))
            {
                // Clears the input only on success, so an invalid number stays on screen for
                // correction.
                this.ListaCpfCnpjAutorizacaoObterXmlNfe.Adicionar(this.DocumentoAutorizado);
                this.DocumentoAutorizado = String.Empty;
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma("Documento inválido.");
            }
        }

        public Lista<string> ListaCpfCnpjAutorizacaoObterXmlNfe
        {
            get { return GetProperty(() => ListaCpfCnpjAutorizacaoObterXmlNfe); }
            set { SetProperty(() => ListaCpfCnpjAutorizacaoObterXmlNfe, value); }
        }

        public string DocumentoAutorizado
        {
            get { return GetProperty(() => DocumentoAutorizado); }
            set { SetProperty(() => DocumentoAutorizado, value); }
        }

        public ICommand<string> RemoverDocumentoCommand { get; set; }
        public ICommand AdicionarDocumentoCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
            ListaCpfCnpjAutorizacaoObterXmlNfe = new Lista<string>();
            ListaCpfCnpjAutorizacaoObterXmlNfe.Adicionar(Dto.ListaCpfCnpjAutorizacaoObterXmlNfe);
        }


        public override void AtualizarDto<T>(ref T dto)
        {
            var opDto = dto as MovimentacaoDto;

            if (opDto.IsNull())
                return;

            // Replaces the DTO's list with the current items; non-MovimentacaoDto arguments are
            // ignored.
            opDto.ListaCpfCnpjAutorizacaoObterXmlNfe = ListaCpfCnpjAutorizacaoObterXmlNfe.Itens;
        }


        public override void Dispose()
        {
            this.ListaCpfCnpjAutorizacaoObterXmlNfe.Dispose();
            base.Dispose();
        }
    }
}
