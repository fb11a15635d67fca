/*
 * Edits a person's name, CPF or CNPJ, phone and delivery address for a delivery, handing the phone
 * and the address to child view models. Projection picks the document type, the phone to show and
 * the list of delivery addresses, then selects the first address; changing the selected address
 * pushes it into the address child. Changes inside either child are raised again as a change of
 * the child property, so bindings to nested fields refresh. AtualizarDto writes the fields back
 * and then lets each child write its own part, and Dispose unhooks events before disposing the
 * children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Deliveries.ViewModels.Base.Documentos;

namespace Otus.Modulo.Deliveries.ViewModels.Base
{
    public class DadosPessoaViewModel : ViewModelPartialBase<PessoaDto>
    {
        public string Id { get; set; }
        public TimeSpan Versao { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'nome' é obrigatório")]
        public string Nome
        {
            get => GetProperty(() => Nome);
            set => SetProperty(() => Nome, value);
        }

        public string Documento 
        {
            get => GetProperty(() => Documento);
            set => SetProperty(() => Documento, value);
        }

        public Lista<TipoDocumento> TiposDocumento
        {
            get => GetProperty(() => TiposDocumento);
            set => SetProperty(() => TiposDocumento, value);
        }

        [Valid]
        public DadosTelefoneViewModel DadosTelefoneViewModel
        {
            get => GetProperty(() => DadosTelefoneViewModel);
            set => SetProperty(() => DadosTelefoneViewModel, value);
        }

        [Valid]
        public DadosEnderecoViewModel DadosEnderecoViewModel
        {
            get => GetProperty(() => DadosEnderecoViewModel);
            set => SetProperty(() => DadosEnderecoViewModel, value);
        }

        public DadosPessoaViewModel(PessoaDto dto) : base(dto)
        {
        }

        protected override void ProjectedAsPartialViewModel()
        {
            Nome = Dto.Nome;
            Id = Dto.Id;
            Versao = Dto.Versao;
            TiposDocumento = new Lista<TipoDocumento>();
            TiposDocumento.Adicionar(new CPF());
            TiposDocumento.Adicionar(new CNPJ());
            // Selects the document type by length: a 14-character CpfCnpj selects CNPJ, and any
            // other length, such as an 11-digit CPF, selects CPF.
            TiposDocumento.Posicionar(x => x.GetType() == (Dto.CpfCnpj.Length == 14 ? typeof(CNPJ) : typeof(CPF)));
            Documento = Dto.CpfCnpj;
            // Prefers the first mobile number. With no mobiles it uses the WhatsApp phone, or the
            // main phone when the WhatsApp phone is the null object TelefoneDtoNull.
            DadosTelefoneViewModel = new DadosTelefoneViewModel(Dto.Celulares.Any() ? Dto.Celulares.FirstOrDefault() : (HelperObject.Is<TelefoneDtoNull>(Dto.TelefoneWhatsApp) ? Dto.TelefonePrincipal : Dto.TelefoneWhatsApp));
            // Must run before the next line, because EnderecoEntregaSelecionado reads the list
            // built here.
            MontarEnderecosEntrega();
            DadosEnderecoViewModel = new DadosEnderecoViewModel(EnderecoEntregaSelecionado);
            DadosTelefoneViewModel.PropertyChanged += DadosTelefoneViewModelOnPropertyChanged;
            DadosEnderecoViewModel.PropertyChanged += DadosEnderecoViewModelOnPropertyChanged;
        }

        private void MontarEnderecosEntrega()
        {
            // Drops EnderecoDtoNull null-object entries; a null list counts as empty.
            var enderecosEntregaValidos =
                Dto.EnderecosEntrega.ToListEmptyWhenNull().Where( x => !HelperObject.Is<EnderecoDtoNull>(x)).ToList();
            // Unhooks and disposes any previous list so that its selection event no longer reaches
            // this instance.
            DisposeEnderecosEntrega();
            EnderecosEntrega = new Lista<EnderecoDto>();
            // With no valid delivery address, the main delivery address becomes the only entry.
            EnderecosEntrega.AdicionarSemPosicionar(!enderecosEntregaValidos.Any()
                ? new List<EnderecoDto> {Dto.EnderecoEntregaPrincipal}
                : enderecosEntregaValidos);
            EnderecosEntrega.PosicionarNoPrimeiro();
            EnderecosEntrega.AlterouItemSelecionadoEvent += EnderecosEntregaOnAlterouItemSelecionadoEvent;
        }

        /// <summary>
        /// Ignores events raised before the address child exists or without an address; otherwise
        /// it copies the chosen address into the child.
        /// </summary>
        private void EnderecosEntregaOnAlterouItemSelecionadoEvent(object? sender, EnderecoDto enderecoDto) {
            if (HelperObject.IsNull(DadosEnderecoViewModel) || HelperObject.IsNull(enderecoDto)) {
                return;
            }
            DadosEnderecoViewModel.AtualizarInformacoes(enderecoDto);
            RaisePropertyChanged(() => DadosEnderecoViewModel);
        }

        private void DisposeEnderecosEntrega() {
            if (HelperObject.IsNull(EnderecosEntrega)) {
                return;
            }
            EnderecosEntrega.AlterouItemSelecionadoEvent -= EnderecosEntregaOnAlterouItemSelecionadoEvent;
            EnderecosEntrega.Dispose();
        }

        /// <summary>
        /// Falls back to the main delivery address when there is no list or no selected item.
        /// </summary>
        private EnderecoDto EnderecoEntregaSelecionado => this.EnderecosEntrega?.ItemSelecionado ?? Dto.EnderecoEntregaPrincipal;

        public Lista<EnderecoDto> EnderecosEntrega
        {
            get => GetProperty(() => EnderecosEntrega);
            set => SetProperty(() => EnderecosEntrega, value);
        }
        /// <summary>
        /// The address picker is shown only when Numero is greater than 1.
        /// </summary>
        public Visibility MostrarEnderecosEntrega => HelperObject.IsNotNull(EnderecosEntrega) && EnderecosEntrega!.Numero > 1
            ? Visibility.Visible
            : Visibility.Collapsed;

        private void DadosEnderecoViewModelOnPropertyChanged(object? sender, PropertyChangedEventArgs propertyChangedEventArgs) {
            RaisePropertyChanged(() => DadosEnderecoViewModel);
        }

        private void DadosTelefoneViewModelOnPropertyChanged(object? sender, PropertyChangedEventArgs propertyChangedEventArgs) {
            RaisePropertyChanged((Expression<Func<DadosTelefoneViewModel>>) (() => this.DadosTelefoneViewModel));
        }

        public override void AtualizarDto<T>(ref T dto) {
            var dtoPessoa = dto as PessoaDto;
            dtoPessoa!.Nome = Nome;
            dtoPessoa.Id = Id;
            if (!string.IsNullOrWhiteSpace(Documento)) {
                // A CPF goes straight to Cpf. A CNPJ creates the legal-entity record when that
                // record is the null object, or otherwise updates Cnpj and NomeFantasia in the
                // existing one.
                if (TiposDocumento!.ItemSelecionado.GetType() == typeof(CPF)) {
                    dtoPessoa.Cpf = Documento;
                }else if (HelperObject.Is<JuridicaDtoNull>(dtoPessoa.Juridica)) {
                    dtoPessoa.Juridica = new JuridicaDto {Cnpj = Documento, NomeFantasia = Nome};
                }
                else {
                    dtoPessoa.Juridica.Cnpj = Documento;
                    dtoPessoa.Juridica.NomeFantasia = Nome;
                }
            }

            // Keeps an existing classification and copies the source DTO's only when the target's
            // is the null object; Ie and EmailPrincipal always come from the source DTO.
            if (HelperObject.Is<MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes.ClassificacaoDtoNull>(dtoPessoa.Classificacao)) dtoPessoa.Classificacao = Dto.Classificacao;
            dtoPessoa.Ie = Dto.Ie;
            dtoPessoa.EmailPrincipal = Dto.EmailPrincipal;
            // Each child then writes its own fields into the same person DTO.
            DadosEnderecoViewModel.AtualizarDto(ref dtoPessoa);
            DadosTelefoneViewModel.AtualizarDto(ref dtoPessoa);
        }

        /// <summary>
        /// The child properties are set to null after they are disposed, so the instance cannot be
        /// used again after Dispose.
        /// </summary>
        public override void Dispose() {
            DisposeEnderecosEntrega();
            DadosTelefoneViewModel.PropertyChanged -= DadosTelefoneViewModelOnPropertyChanged;
            base.Dispose();
            DadosTelefoneViewModel.Dispose();
            DadosTelefoneViewModel = null;
            DadosEnderecoViewModel.Dispose();
            DadosEnderecoViewModel = null;
        }
    }
}
