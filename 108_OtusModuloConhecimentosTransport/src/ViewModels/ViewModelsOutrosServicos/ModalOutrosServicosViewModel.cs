/*
 * View model for the road-transport "outros serviços" part of a transport document: fretamento
 * term (TermoAutorizacaoFretamento), state registration number, vehicle, fretamento type, trip
 * date and vehicle owner. `ProjectedAsViewModel` loads these from the Dto, with defaults from
 * `ConfiguracaoDto`. `PreencherVeiculos` fills the vehicle list and subscribes so that picking a
 * vehicle copies its term and number. `AtualizarDto` writes everything back. The term and
 * registration number are validated as a pair through two static fields. A child
 * `ProprietarioVeiculoViewModel` forwards its changes so that `Valid` and `Pendencies` include the
 * owner's state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico.Validacao.Cte;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using DevExpress.Mvvm;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos
{
    public class ModalOutrosServicosViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        /// <summary>
        /// The static validators read the most recently set term and number from these fields.
        /// Being static, they are shared by every instance of the class.
        /// </summary>
        private static string _modalTaf, _modalNre;
        /// <summary>
        /// Subscription to vehicle selection changes, created in `PreencherVeiculos` and released
        /// in `Dispose`.
        /// </summary>
        private IDisposable _veiculosDisposable;

        public Lista<VeiculoDto> Veiculos { get; set; } = new Lista<VeiculoDto>();
        
        public Lista<KeyValuePair<string, TipoFretamentoCte>> TiposFretamento { get; set; } = new Lista<KeyValuePair<string, TipoFretamentoCte>>();
        
        public ModalOutrosServicosViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
            // The command is enabled only while an owner is set.
            RemoverProprietarioCommand = new DelegateCommand(RemoverProprietario, PodeRemoverProprietario);
        }

        /// <summary>
        /// The old owner is detached and the property cleared before the old view model is
        /// disposed. Clearing the property also empties `NomeProprietario` and refreshes `Valid`
        /// and `Pendencies`.
        /// </summary>
        private void RemoverProprietario()
        {
            var vmValidacaoDispose = ProprietarioVeiculo as ViewModelValidationBase;
            DesassinarProprietarioPropertyChanged();
            ProprietarioVeiculo = null;
            vmValidacaoDispose?.Dispose();
        }

        private bool PodeRemoverProprietario() => ProprietarioVeiculo.IsNotNull();
        
        public ISelecaoCommandParameter PessoaCommandParameter
        {
            get
            {
                // Builds a new parameter on each read, pairing the person list view with the
                // selection callback and the owner rule below.
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouProprietario, ValidacaoProprietario);
            }
        }
        
        private ValidateParameterPessoa<PessoaDto> ValidacaoProprietario
        {
            // Accepts a person only if at least one of their vehicles has a term or a state
            // registration number, and only if the person is not foreign (`EstrangeiroDtoNull`).
            // Searches are limited to suppliers.
            get { return new ValidateParameterPessoa<PessoaDto>(x => x.Veiculos.Any(i => (!string.IsNullOrEmpty(i.TermoAutorizacaoFretamento)) || (!string.IsNullOrEmpty(i.NumeroRegistroEstadual))) && x.Estrangeiro.Is<EstrangeiroDtoNull>(), "Selecione uma pessoa com veículo com TAF ou Número de registro estadual!", TipoPessoaCadastro.Fornecedor); }
        }

        private void SelecionouProprietario(PessoaDto dto)
        {
            var vmValidacaoDispose = ProprietarioVeiculo as ViewModelValidationBase;
            DesassinarProprietarioPropertyChanged();
            // The new owner is subscribed before it is assigned, so later edits inside it refresh
            // this view model's `Valid` and `Pendencies`.
            var viewModel = new ProprietarioVeiculoViewModel(dto);
            viewModel.PropertyChanged += ProprietarioVeiculoOnPropertyChanged;
            ProprietarioVeiculo = viewModel;
            vmValidacaoDispose?.Dispose();
        }

        public ICommand PesquisarProprietarioCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarProprietario); }
        }

        private async void PesquisarProprietario(ICommand navegarCommand)
        {
            // Searches suppliers by the typed owner name, reusing the owner rule above.
            // `navegarCommand` carries out any navigation the search asks for.
            await PesquisaPessoa.ExecutarAsync(NomeProprietario, TipoPessoaCadastro.Fornecedor,
                SelecionouProprietario, paramNavigationCommand => navegarCommand.Execute(paramNavigationCommand), true, ValidacaoProprietario);
        }

        [CustomValidation(typeof(ModalOutrosServicosViewModel), "ValidarTermoAutorizacaoFretamento", ErrorMessage = "Informe o 'Termo de autorização de fretamento' ou o 'Número de registro estadual'.")]
        public string TermoAutorizacaoFretamento
        {
            get { return GetProperty(() => TermoAutorizacaoFretamento); }
            // Example: when both fields start empty, both are invalid. Setting the term to "X"
            // stores it in `_modalTaf` and re-raises `NumeroRegistroEstadual`, so that field's
            // validator now finds a term and succeeds.
            set { SetProperty(() => TermoAutorizacaoFretamento, value, () =>
            {
                _modalTaf = TermoAutorizacaoFretamento;
                this.RaisePropertyChanged(() => NumeroRegistroEstadual);
            }); }
        }

        public static ValidationResult ValidarTermoAutorizacaoFretamento(object value, ValidationContext context)
        {
            // Succeeds when this value or the last stored registration number is non-empty.
            return !string.IsNullOrEmpty(value as string) || !string.IsNullOrEmpty(_modalNre)
                ? ValidationResult.Success
                : new ValidationResult(string.Empty);
        }

        [CustomValidation(typeof(ModalOutrosServicosViewModel), "ValidarNumeroRegistroEstadual", ErrorMessage = "Informe o 'Número de registro estadual' ou o 'Termo de autorização de fretamento'.")]
        public string NumeroRegistroEstadual
        {
            get { return GetProperty(() => NumeroRegistroEstadual); }
            set { SetProperty(() => NumeroRegistroEstadual, value, () =>
            {
                // Mirrors the term setter so that the term field is revalidated against the new
                // number.
                _modalNre = NumeroRegistroEstadual;
                this.RaisePropertyChanged(() => TermoAutorizacaoFretamento);
            }); }
        }

        public static ValidationResult ValidarNumeroRegistroEstadual(object value, ValidationContext context)
        {
            // Succeeds when this value or the last stored term is non-empty.
            return !string.IsNullOrEmpty(value as string) || !string.IsNullOrEmpty(_modalTaf)
                ? ValidationResult.Success
                : new ValidationResult(string.Empty);
        }

        public ProprietarioVeiculoViewModel ProprietarioVeiculo
        {
            get { return GetProperty(() => ProprietarioVeiculo); }
            set { SetProperty(() => ProprietarioVeiculo, value, () =>
            {
                // Keeps the name text in step with the owner. When the owner is null, the name
                // becomes empty, and `RemoverProprietarioQuandoNomeApagado` then finds no owner to
                // remove.
                NomeProprietario = ProprietarioVeiculo.IsNull() ? string.Empty : ProprietarioVeiculo.Nome;
                RaisePropertiesChanged(() => Valid, () => Pendencies);
            }); }
        }

        public string NomeProprietario
        {
            get { return GetProperty(() => NomeProprietario); }
            set { SetProperty(() => NomeProprietario, value ,RemoverProprietarioQuandoNomeApagado); }
        }

        private void RemoverProprietarioQuandoNomeApagado()
        {
            // Erasing the owner's name in the view removes the current owner.
            if (NomeProprietario.IsNullOrEmpty() && ProprietarioVeiculo.IsNotNull())
            {
                RemoverProprietario();
            }
        }

        public DateTime DataHoraViagem
        {
            get { return GetProperty(() => DataHoraViagem); }
            set { SetProperty(() => DataHoraViagem, value, () => RaisePropertiesChanged(() => Valid, () => Pendencies)); }
        }

        public bool IsCteTransportePessoas
        {
            get { return GetProperty(() => IsCteTransportePessoas); }
            set { SetProperty(() => IsCteTransportePessoas, value); }
        }

        private void AlterouVeiculo(VeiculoDto veiculo)
        {
            // A vehicle's term or number is copied only when no default is configured. A null
            // vehicle sets the field to null.
            if (ConfiguracaoDto.Saida.TermoAutorizacaoFretamentoPadraoCte.Valor.IsNullOrEmpty())
            {
                TermoAutorizacaoFretamento = veiculo?.TermoAutorizacaoFretamento;
            }

            if (ConfiguracaoDto.Saida.NumeroRegistroEstadualPadraoCte.Valor.IsNullOrEmpty())
            {
                NumeroRegistroEstadual = veiculo?.NumeroRegistroEstadual;
            }
        }
        
        public void PreencherVeiculos(IEnumerable<VeiculoDto> veiculos)
        {
            // Only vehicles with a term or a registration number are listed.
            Veiculos.Adicionar(veiculos.Where(x => !string.IsNullOrEmpty(x.TermoAutorizacaoFretamento) || !string.IsNullOrEmpty(x.NumeroRegistroEstadual)));
            _veiculosDisposable = Veiculos.WhenAlterouItemSelecionado.Subscribe(AlterouVeiculo);

            if (Dto.IsTransient())
            {
                // For a document not yet saved, selects the vehicle whose plate matches the one
                // stored in the Dto.
                Veiculos.Posicionar(x => x.Placa.Equals(Dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.PlacaVeiculoCteOs));
            }
        }
        
        public override void ProjectedAsViewModel()
        {
            // A new document with an empty stored value takes the configured default. Otherwise
            // the stored value is used, even when it is empty.
            TermoAutorizacaoFretamento = Dto.IsTransient() && Dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.TermoAutorizacaoFretamento.IsNullOrEmpty() ? ConfiguracaoDto.Saida.TermoAutorizacaoFretamentoPadraoCte.Valor : Dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.TermoAutorizacaoFretamento;
            NumeroRegistroEstadual = Dto.IsTransient() && Dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.NumeroRegistroEstadual.IsNullOrEmpty() ? ConfiguracaoDto.Saida.NumeroRegistroEstadualPadraoCte.Valor : Dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.NumeroRegistroEstadual;
            DataHoraViagem = Dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.Fretamento.DataHoraViagem;

            // The fretamento types are rebuilt from the enum's pairs, and the type stored in the
            // Dto is selected.
            TiposFretamento = new Lista<KeyValuePair<string, TipoFretamentoCte>>();
            TiposFretamento.Adicionar(HelperEnum.ObterParDeValores<TipoFretamentoCte>());
            TiposFretamento.Posicionar(x => x.Value == Dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.Fretamento.TipoFretamento);
            
            CriarProprietarioViewModel();
        }

        private void CriarProprietarioViewModel()
        {
            DesassinarProprietarioPropertyChanged();
            
            // When the stored owner is the null object, the method returns without creating a
            // child view model.
            if (Dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.ProprietarioVeiculo.Is<ProprietarioVeiculoDtoNull>())
            {
                return;
            }
            
            var vmValidacaoDispose = ProprietarioVeiculo as ViewModelValidationBase;
            var proprietarioVeiculo = new ProprietarioVeiculoViewModel(Dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.ProprietarioVeiculo);
            // The child is projected and subscribed before assignment. The previous child is
            // disposed only after the swap.
            proprietarioVeiculo.ProjectedAsViewModel();
            proprietarioVeiculo.PropertyChanged += ProprietarioVeiculoOnPropertyChanged;
            ProprietarioVeiculo = proprietarioVeiculo;
            vmValidacaoDispose?.Dispose();
        }
        
        private void ProprietarioVeiculoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertiesChanged(() => Valid, () => Pendencies);
        }
        
        public override void AtualizarDto<T>(ref T dto)
        {
            var conhecimento = dto as ConhecimentoTransporteEletronicoDto;
            // Returns without changes when the target is not a transport-document Dto.
            if (conhecimento.IsNull())
            {
                return;
            }

            conhecimento.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.NumeroRegistroEstadual = NumeroRegistroEstadual;
            conhecimento.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.TermoAutorizacaoFretamento = TermoAutorizacaoFretamento;
            // Creates a real fretamento or a null-object one depending on
            // `IsCteTransportePessoas`. The selected type and the trip date are then assigned to
            // whichever object was created.
            conhecimento.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.Fretamento = IsCteTransportePessoas ? new FretamentoDto() : new FretamentoDtoNull();
            conhecimento.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.Fretamento.TipoFretamento = TiposFretamento.ItemSelecionado.Value;
            conhecimento.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.Fretamento.DataHoraViagem = DataHoraViagem;
            // An empty plate is written when no vehicle is selected.
            conhecimento.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.PlacaVeiculoCteOs = Veiculos.ItemSelecionado.IsNotNull() ? Veiculos.ItemSelecionado.Placa : string.Empty;
            // With no owner view model, a null-object owner is stored. Otherwise a new owner Dto
            // is filled by the child view model.
            var proprietarioVeiculo = ProprietarioVeiculo == null ? new ProprietarioVeiculoDtoNull() : new ProprietarioVeiculoDto();
            ProprietarioVeiculo?.AtualizarDto(ref proprietarioVeiculo);
            conhecimento.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.ProprietarioVeiculo = proprietarioVeiculo;
            
            // The base class update runs last, after all the fields of this section are set.
            base.AtualizarDto(ref conhecimento);
        }
        
        public ICommand RemoverProprietarioCommand { get; set; }

        public override bool Valid
        {
            // A missing owner counts as valid. A present owner must be valid too.
            get { return base.Valid && (ProprietarioVeiculo?.Valid ?? true); }
        }

        public override string[] Pendencies
        {
            get
            {
                var pendencies = base.Pendencies.ToListEmptyWhenNull();
                // The owner's pendencies follow this view model's own, and null lists are treated
                // as empty.
                pendencies.AddRange(ProprietarioVeiculo?.Pendencies.ToListEmptyWhenNull() ?? Enumerable.Empty<string>());
                return pendencies.ToArray();
            }
        }

        public override void Dispose()
        {
            // The vehicle subscription is disposed before the vehicle list it observes.
            _veiculosDisposable?.Dispose();
            Veiculos.Dispose();
            Veiculos = null;

            TiposFretamento?.Dispose();
            TiposFretamento = null;

            // The owner is disposed before its change handler is detached.
            ProprietarioVeiculo?.Dispose();
            DesassinarProprietarioPropertyChanged();
        }
        
        private void DesassinarProprietarioPropertyChanged()
        {
            if (ProprietarioVeiculo.IsNull())
            {
                return;
            }
            ProprietarioVeiculo.PropertyChanged -= ProprietarioVeiculoOnPropertyChanged;
        }

        public void CteAlterouTipoServicoCTe(ConhecimentoTransporteEletronicoDto dto)
        {
            // Passenger-transport mode is set from this view model's own Dto service type,
            // compared with `TransportePessoasModal08`.
            IsCteTransportePessoas = (this.Dto.TipoServico == TipoServicoCTe.TransportePessoasModal08);
        }
    }
}
