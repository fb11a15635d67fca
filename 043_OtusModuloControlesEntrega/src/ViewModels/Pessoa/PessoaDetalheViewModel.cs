/*
 * Lets the user choose a client, either from a selection list or through a name search, and keeps
 * a history view model for the chosen person. Setting Pessoa rewrites NomePessoa and replaces that
 * child view model, and clearing the name resets Pessoa to PessoaDtoNull. ObterDto lets the child
 * fill the person, and Dispose detaches and disposes it.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ControlesEntrega.Resources;

namespace Otus.Modulo.ControlesEntrega.ViewModels.Pessoa
{
    public class PessoaDetalheViewModel : ViewModelDtoBase<PessoaDto>
    {
        public PessoaDetalheViewModel(PessoaDto dto) : base(dto)
        {
            PessoaCommandParameter = new SelecaoValidacaoCommandParameter<PessoaDto>
                ("PessoaListaView", pessoaDto => Pessoa = pessoaDto, ValidacaoPessoa);
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa
        {
            get
            {
                // Accepts a person whose Cliente passes IsExactlyObject<ClienteDto> or whose
                // ConsumidorReservadoSistema is true. Otherwise the client-type message applies.
                return new ValidateParameterPessoa<PessoaDto>(
                        pessoaDto => HelperObject.IsExactlyObject<ClienteDto>(pessoaDto.Cliente) || pessoaDto.ConsumidorReservadoSistema,
                        Messages.CadastroTipoCliente,
                        TipoPessoaCadastro.Cliente,
                        HorizontalAlignment.Center);
            }
        }

        public ICommand PesquisarPessoaCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarPessoa); }
        }

        /// <summary>
        /// An async void method, so the command returns before the search ends. The search starts
        /// from the typed name, a found person goes to Pessoa, and navigation goes through
        /// navegarCommand.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomePessoa, TipoPessoaCadastro.Cliente, pessoaDto => Pessoa = pessoaDto, parametro => navegarCommand.Execute(parametro),true, ValidacaoPessoa);
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set { SetProperty(() => Pessoa, value, CallBackSetPropriedadePessoa); }
        }

        public string NomePessoa
        {
            get { return GetProperty(() => NomePessoa); }
            set { SetProperty(() => NomePessoa, value, RemoverPessoaQuandoNomeApagado); }
        }

        private string ObterNomePessoa()
        {
            return HelperObject.IsNull(Pessoa) || HelperObject.Is<PessoaDtoNull>(Pessoa) ? string.Empty : Pessoa.Nome;
        }

        private void RemoverPessoaQuandoNomeApagado()
        {
            // Clears only a real person. Once Pessoa is PessoaDtoNull, the callback sets
            // NomePessoa to "" and this check fails, which ends the chain. A real person whose
            // Nome is empty gets replaced the same way.
            if (HelperString.IsNullOrEmpty(NomePessoa) && HelperObject.IsNotNull(Pessoa) && HelperObject.IsNot<PessoaDtoNull>(Pessoa))
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        protected virtual void CallBackSetPropriedadePessoa()
        {
            // The name is refreshed, then the old child is detached and disposed, and only then is
            // a new one built and subscribed.
            NomePessoa = ObterNomePessoa();

            DisposePessoaHistorico();

            PessoaHistoricoViewModel = new PessoaHistoricoViewModel(Pessoa);
            PessoaHistoricoViewModel.ProjectedAsViewModel();

            PessoaHistoricoViewModel.PropertyChanged += PessoaHistoricoViewModelOnPropertyChanged;

            RaisePropertyChanged(() => PessoaHistoricoViewModel);
        }

        protected void PessoaHistoricoViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Re-raises any change inside the child as a change of this property.
            RaisePropertyChanged(() => PessoaHistoricoViewModel);
        }

        [ValidAttribute]
        public PessoaHistoricoViewModel PessoaHistoricoViewModel
        {
            get { return GetProperty(() => PessoaHistoricoViewModel); }
            set { SetProperty(() => PessoaHistoricoViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Pessoa = Dto;
        }

        public PessoaDto ObterDto()
        {
            var pessoaDto = Pessoa;

            // The child exists only once Pessoa has been set, for example by ProjectedAsViewModel.
            // It writes into the person and may replace the reference through ref.
            PessoaHistoricoViewModel.AtualizarDto(ref pessoaDto);

            return pessoaDto;
        }
        public ISelecaoCommandParameter PessoaCommandParameter { get; set; }

        protected void DisposePessoaHistorico()
        {
            if (HelperObject.IsNull(PessoaHistoricoViewModel))
            {
                return;
            }

            PessoaHistoricoViewModel.PropertyChanged -= PessoaHistoricoViewModelOnPropertyChanged;

            PessoaHistoricoViewModel.Dispose();
        }

        public override void Dispose()
        {
            DisposePessoaHistorico();

            base.Dispose();
        }
    }
}
