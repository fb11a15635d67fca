/*
 * Holds a person's document view-model, address view-model, phone and e-mail. Any change inside
 * either sub-view-model is re-raised as a change of the owning property, so listeners of this
 * object see it. MontarEnderecos builds an optional list of other addresses; choosing one raises
 * AlterouEnderecoEvent and swaps in a new EnderecoViewModel built from that address. AtualizarDto
 * writes everything back into a PessoaDto, and Dispose unhooks and disposes the sub-view-models
 * and the list.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public class PessoaHistoricoViewModel : ViewModelValidationBase
    {
        #region Constructor

        /// <summary>
        /// The handlers attached here are removed in Dispose and DisposeEnderecoViewModel.
        /// ProjectedAsViewModel runs after the address handler is attached, so any PropertyChanged
        /// it raises is already forwarded.
        /// </summary>
        public PessoaHistoricoViewModel(DocumentoViewModel documentoViewModel, EnderecoViewModel enderecoViewModel, string telefone, string email)
        {
            DocumentoViewModel = documentoViewModel;
            DocumentoViewModel.PropertyChanged += DocumentoViewModelOnPropertyChanged;
            EnderecoViewModel = enderecoViewModel;
            EnderecoViewModel.PropertyChanged += EnderecoViewModelOnPropertyChanged;
            EnderecoViewModel.ProjectedAsViewModel();
            Telefone = telefone;
            Email = email;
        }

        /// <summary>
        /// Forwards every property change of the address sub-view-model as a change of
        /// EnderecoViewModel, whatever the property name.
        /// </summary>
        private void EnderecoViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => EnderecoViewModel);
        }

        private void DocumentoViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(() => DocumentoViewModel);
        }

        #endregion

        #region Properties

        #region DocumentoViewModel

        [Valid]
        public DocumentoViewModel DocumentoViewModel
        {
            get { return GetProperty(() => DocumentoViewModel); }
            set { SetProperty(() => DocumentoViewModel, value); }
        }

        #endregion

        #region EnderecoViewModel

        [Valid]
        public EnderecoViewModel EnderecoViewModel
        {
            get { return GetProperty(() => EnderecoViewModel); }
            set { SetProperty(() => EnderecoViewModel, value); }
        }

        #endregion

        #region Enderecos

        /// <summary>
        /// Stays unset until MontarEnderecos finds at least one address that is not an
        /// EnderecoDtoNull; DisposeEnderecos sets it back to null.
        /// </summary>
        public Lista<EnderecoDto> Enderecos
        {
            get { return GetProperty(() => Enderecos); }
            set { SetProperty(() => Enderecos, value); }
        }

        #endregion

        #region MostrarEnderecos

        /// <summary>
        /// Visible only when there are two or more addresses to choose from. Because the value is
        /// derived, MontarEnderecos raises its change explicitly.
        /// </summary>
        public Visibility MostrarEnderecos
        {
            get
            {
                if (HelperObject.IsNotNull(Enderecos) && Enderecos.Numero > 1)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Endereco

        /// <summary>
        /// Rebuilds the list from scratch, disposing the previous list and detaching its selection
        /// handler first. Null input becomes an empty sequence, and EnderecoDtoNull placeholders
        /// are dropped: three inputs with one placeholder give two items, which makes
        /// MostrarEnderecos Visible.
        /// </summary>
        public void MontarEnderecos(IEnumerable<EnderecoDto> enderecos)
        {
            DisposeEnderecos();

            var lista = HelperIEnumerable.ToListEmptyWhenNull(enderecos)
                                         .Where(x => !HelperObject.Is<EnderecoDtoNull>(x))
                                         .ToList();

            // If nothing is left after filtering, Enderecos stays null because DisposeEnderecos
            // cleared it, and the selector collapses.
            if (lista.Any())
            {
                Enderecos = new Lista<EnderecoDto>();
                Enderecos.AdicionarSemPosicionar(lista);
                // Matches by reference, so only the exact instance behind EnderecoViewModel.Dto is
                // selected; an equal copy is not.
                Enderecos.Posicionar(x => ReferenceEquals(x, EnderecoViewModel.Dto));
                // Subscribed after positioning, so the initial selection cannot reach this
                // handler.
                Enderecos.AlterouItemSelecionadoEvent += EnderecosOnAlterouItemSelecionadoEvent;
            }

            RaisePropertyChanged(() => MostrarEnderecos);
        }

        /// <summary>
        /// Ignores a null selection. Otherwise it notifies listeners first, then replaces the
        /// address view-model with one built from the chosen DTO and re-wires it the same way the
        /// constructor does.
        /// </summary>
        private void EnderecosOnAlterouItemSelecionadoEvent(object sender, EnderecoDto enderecoDto)
        {
            if (HelperObject.IsNull(enderecoDto)) return;

            AlterouEnderecoEvent?.Invoke(this, enderecoDto);

            // Must run before the reassignment: afterwards the old instance is no longer reachable
            // to unhook and dispose.
            DisposeEnderecoViewModel();

            EnderecoViewModel = FluentFactory<EnderecoViewModelFactory>.Init()
                                             .Criar(enderecoDto);

            EnderecoViewModel.PropertyChanged += EnderecoViewModelOnPropertyChanged;
            EnderecoViewModel.ProjectedAsViewModel();
        }

        public event EventHandler<EnderecoDto> AlterouEnderecoEvent;
                
        #endregion

        #region Telefone

        public string Telefone
        {
            get { return GetProperty(() => Telefone); }
            set { SetProperty(() => Telefone, value); }
        }

        #endregion

        #region Email

        public string Email
        {
            get { return GetProperty(() => Email); }
            set { SetProperty(() => Email, value); }
        }


        public MaskType TipoMascara
        {
            get { return MaskType.RegEx; }
        }

        public string Mascara
        {
            get { return @"[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}"; }
        }
        
        #endregion

        #region AtualizarDto

        /// <summary>
        /// Mutates and returns the same PessoaDto. An empty or null phone or e-mail becomes a
        /// null-object DTO rather than null, the document view-model fills its own fields, and the
        /// principal address is rebuilt last.
        /// </summary>
        public virtual PessoaDto AtualizarDto(PessoaDto pessoaDto)
        {
            pessoaDto.EmailPrincipal = string.IsNullOrEmpty(Email)
                                           ? (EnderecoEletronicoDto)new EnderecoEletronicoDtoNull()
                                           : new EnderecoEletronicoDto { Endereco = Email };

            pessoaDto.TelefonePrincipal = string.IsNullOrEmpty(Telefone)
                                              ? (TelefoneDto)new TelefoneDtoNull()
                                              : new TelefoneDto { Numero = Telefone };

            DocumentoViewModel.AtualizarDto(pessoaDto);
            pessoaDto.EnderecoPrincipal = ObterEndereco();

            return pessoaDto;
        }

        /// <summary>
        /// The new DTO is passed by ref, so the address view-model may fill it or replace it
        /// entirely.
        /// </summary>
        public EnderecoDto ObterEndereco()
        {
            var enderecoDto = new EnderecoDto();
            EnderecoViewModel.AtualizarDto(ref enderecoDto);
            return enderecoDto;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Unhooks and disposes the document view-model, then the address view-model and the list,
        /// before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            DocumentoViewModel.PropertyChanged -= DocumentoViewModelOnPropertyChanged;
            DocumentoViewModel.Dispose();
            DisposeEnderecoViewModel();
            DisposeEnderecos();
            base.Dispose();
        }

        private void DisposeEnderecoViewModel()
        {
            if (HelperObject.IsNull(EnderecoViewModel)) return;

            EnderecoViewModel.PropertyChanged -= EnderecoViewModelOnPropertyChanged;
            EnderecoViewModel.Dispose();
        }

        private void DisposeEnderecos()
        {
            // Can run repeatedly: after the first call Enderecos is null, so later calls return at
            // the guard.
            if (HelperObject.IsNull(Enderecos)) return;

            Enderecos.AlterouItemSelecionadoEvent -= EnderecosOnAlterouItemSelecionadoEvent;

            Enderecos.Dispose();
            Enderecos = null;
        }

        #endregion

        #endregion
    }
}
