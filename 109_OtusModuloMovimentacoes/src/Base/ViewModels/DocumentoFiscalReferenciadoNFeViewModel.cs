/*
 * Lets the user type or pick an NF-e access key and hand it to the combo. NFeCommandParameter
 * opens the outgoing movement list, accepts only NFeB2B movements with situation code 2, and
 * copies the chosen key into ChaveAcesso. AdicionarDocumentoChaveAcessoCommand is enabled only
 * while a key is present. On execute it passes a new DTO to the callback given at construction and
 * then resets both fields.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class DocumentoFiscalReferenciadoNFeViewModel : DocumentoFiscalReferenciadoViewModel
    {
        /// <summary>
        /// Supplied by the combo and appends the DTO to its shared referenced-document list.
        /// </summary>
        private readonly Action<DocumentoFiscalReferenciadoDto> _adicionarAction;

        public DocumentoFiscalReferenciadoNFeViewModel(Action<DocumentoFiscalReferenciadoDto> adicionarAction)
        {
            _adicionarAction = adicionarAction;
            AdicionarDocumentoChaveAcessoCommand = new DelegateCommand(AdicionarDocumentoChaveAcesso, PodeAdicionarDocumentoChaveAcesso);
        }

        public ISelecaoCommandParameter NFeCommandParameter
        {
            // A new parameter is built on every read. A selection that fails the type and
            // situation check shows the message instead of setting ChaveAcesso.
            get { return new SelecaoValidacaoCommandParameter<MovimentacaoBaseDto>("MovimentacaoSaidaListaView", nfe => { ChaveAcesso = nfe.ChaveAcesso; }, new ValidateParameter<MovimentacaoBaseDto>(x => x.Tipo.Equals(TipoMovimentacao.NFeB2B) && x.Situacao.Codigo.Equals(2), "Informe uma NF-e concluída!", HorizontalAlignment.Center)); }
        }

        public ICommand AdicionarDocumentoChaveAcessoCommand { get; set; }

        public override int Codigo
        {
            // Fixed code that distinguishes this option from the others in the combo.
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Nota fiscal eletrônica"; }
        }

        public string ChaveAcesso
        {
            get { return GetProperty(() => ChaveAcesso); }
            set { SetProperty(() => ChaveAcesso, value); }
        }

        public bool ChaveAcessoSigilosa
        {
            get { return GetProperty(() => ChaveAcessoSigilosa); }
            set { SetProperty(() => ChaveAcessoSigilosa, value); }
        }

        private bool PodeAdicionarDocumentoChaveAcesso()
        {
            // An empty or null key disables the add command.
            return !string.IsNullOrEmpty(ChaveAcesso);
        }

        private void AdicionarDocumentoChaveAcesso()
        {
            // Key and secrecy flag are captured into the DTO before the fields are cleared, ready
            // for the next entry.
            _adicionarAction.Invoke(new DocumentoFiscalReferenciadoDto {ChaveAcesso = ChaveAcesso, ChaveAcessoSigilosa = ChaveAcessoSigilosa});
            ChaveAcesso = string.Empty;
            ChaveAcessoSigilosa = false;
        }
    }
}
