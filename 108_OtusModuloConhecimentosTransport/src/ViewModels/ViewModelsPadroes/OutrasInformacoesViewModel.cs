/*
 * Covers the "other information" part of a CT-e DTO: a list of CPF/CNPJ documents authorised to
 * obtain the XML, and a child view model chosen by the CT-e type. ProjectedAsViewModel loads the
 * document list and builds the child, and CteViewModelOnAlterouTipoCTe rebuilds it when a type
 * change is reported. Validity and pending messages combine this view model's own with the
 * child's, and the child's PropertyChanged re-raises Valido here. AtualizarDto clears the
 * complement, substitution and annulment keys, lets the child write its own, then stores the
 * document list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Validation;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class OutrasInformacoesViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        #region Campo

        #endregion Campo

        #region Construtor

        public OutrasInformacoesViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
            RemoverDocumentoCommand = new DelegateCommand<string>(RemoverDocumento);
            AdicionarDocumentoCommand = new DelegateCommand(AdicionarDocumento, PodeAdicionarDocumento);
        }

        /// <summary>
        /// Removes the string passed as the command parameter from the authorised list.
        /// </summary>
        private void RemoverDocumento(string obj)
        {
            DocumentosAutorizadosObterXml.Remover(obj);
        }

        private bool PodeAdicionarDocumento()
        {
            // Enabled only for non-empty input while the list exists and does not already hold the
            // typed text exactly as entered.
            return !string.IsNullOrEmpty(DocumentoAutorizado) && DocumentosAutorizadosObterXml.IsNotNull() &&
                   !DocumentosAutorizadosObterXml.Existe(x => x.Equals(DocumentoAutorizado));
        }

        private void AdicionarDocumento()
        {
            // Input that fails the CPF/CNPJ check is rejected with a dialog and kept in the field;
            // valid input is stored after RemoveCaracteresAlfanumerico, and the field is cleared.
            if (ValidadorCPFCNPJ.ValidarCpfCnpj(DocumentoAutorizado))
            {
                DocumentosAutorizadosObterXml.Adicionar(DocumentoAutorizado.RemoveCaracteresAlfanumerico());
                DocumentoAutorizado = string.Empty;
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma("Documento inválido.", false, HorizontalAlignment.Center);
            }
        }

        #endregion Construtor

        #region Propriedade

        public Lista<string> DocumentosAutorizadosObterXml
        {
            get { return GetProperty(() => DocumentosAutorizadosObterXml); }
            set { SetProperty(() => DocumentosAutorizadosObterXml, value); }
        }

        public string DocumentoAutorizado
        {
            get { return GetProperty(() => DocumentoAutorizado); }
            set { SetProperty(() => DocumentoAutorizado, value); }
        }

        public ICommand<string> RemoverDocumentoCommand { get; set; }

        public System.Windows.Input.ICommand AdicionarDocumentoCommand { get; set; }

        /// <summary>
        /// Child view model for the current CT-e type; it stays null for types other than
        /// Complemento and Substituto.
        /// </summary>
        public ViewModelDtoBase<ConhecimentoTransporteEletronicoDto> ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        #endregion Propriedades

        #region Metodo

        /// <summary>
        /// Public handler for a type-change notification; it rebuilds the child from the current
        /// Dto.Tipo.
        /// </summary>
        public void CteViewModelOnAlterouTipoCTe(object sender, EventArgs eventArgs)
        {
            CriarViewModelTipoCte();
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valido);
        }

        private void CriarViewModelTipoCte()
        {
            // The old child is unhooked and disposed before a new one is made, so a discarded
            // child no longer raises Valido here.
            if (ViewModel.IsNotNull())
            {
                ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
                ViewModel.Dispose();
                ViewModel = null;
            }

            if (Dto.Tipo.Equals(TipoCte.Complemento))
            {
                ViewModel = new ComplementoViewModel(Dto);
            }

            if (Dto.Tipo.Equals(TipoCte.Substituto))
            {
                ViewModel = new SubstituidoViewModel(Dto);
            }

            // For any other type there is no child, and nothing more is done.
            if (ViewModel.IsNull())
            {
                return;
            }

            // The child is projected before it is hooked, so changes made while it loads are not
            // relayed; Valido is then raised once for the new child.
            ViewModel.ProjectedAsViewModel();
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            RaisePropertyChanged(() => Valido);
        }

        public override void ProjectedAsViewModel()
        {
            DocumentosAutorizadosObterXml = new Lista<string>();
            DocumentosAutorizadosObterXml.Adicionar(Dto.DocumentosAutorizadosObterXml);

            CriarViewModelTipoCte();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var cteViewModelDto = dto as ConhecimentoTransporteEletronicoDto;

            if (cteViewModelDto.IsNull())
            {
                return;
            }

            // These keys are cleared first so a value left from a previous type is dropped; the
            // child below can then set the ones it handles.
            cteViewModelDto.ChaveAcessoAnulacao = string.Empty;
            cteViewModelDto.DataAnulacao = DateTime.MinValue;
            cteViewModelDto.ChaveAcessoComplemento = string.Empty;
            cteViewModelDto.ChaveAcessoSubstituido = string.Empty;
            cteViewModelDto.ChaveAcessoSubstituidoAnulacao = String.Empty;

            ViewModel?.AtualizarDto(ref cteViewModelDto);

            cteViewModelDto.DocumentosAutorizadosObterXml = DocumentosAutorizadosObterXml.Itens;
            // Print orientation is set to portrait on every update.
            cteViewModelDto.TipoImpressao = OrientacaoFolha.Retrato;

            // The pending document input is cleared on every update.
            DocumentoAutorizado = string.Empty;

            #region AtualizarPropriedades

            base.AtualizarDto(ref cteViewModelDto);

            #endregion AtualizarPropriedades
        }

        public override bool Valido
        {
            // With no child, only the base validity counts; otherwise both must be valid.
            get { return base.Valido && (ViewModel?.Valido ?? true); }
        }

        public override string[] Pendencies
        {
            get
            {
                if (ViewModel.IsNotNull())
                {
                    // ToListEmptyWhenNull gives a list to which the child's pendencies are
                    // appended after the base ones.
                    var pendencies = base.Pendencies.ToListEmptyWhenNull();
                    pendencies.AddRange(ViewModel.Pendencies);
                    return pendencies.ToArray();
                }
                return base.Pendencies;
            }
        }

        public override void Dispose()
        {
            ViewModel?.Dispose();
            DocumentosAutorizadosObterXml.Dispose();
            base.Dispose();
        }

        #endregion Metodo
    }
}
