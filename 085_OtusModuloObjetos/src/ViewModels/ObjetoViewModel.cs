/*
 * Edits an ObjetoDto for a form. ProjectedAsViewModel copies the DTO into bindable properties and
 * builds a TipoComboBoxViewModel, whose inner view model holds the fields for the chosen object
 * type. AtualizarDto writes the values back, then hands the DTO to that inner view model and to
 * the base class. A person, a chart-of-accounts entry (PlanoConta) and a cost centre (CentroCusto)
 * are picked through selection parameters and cleared by the remove commands. Edits to the
 * type-specific fields re-raise Valido and Pendencies. Valido, Pendencies, AtualizarDto and
 * Dispose all read Tipo, so ProjectedAsViewModel must run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TipoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.Objetos.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposCombustivel;
using Otus.Infraestrutura.Commands;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class ObjetoViewModel : ViewModelAtivoBase<ObjetoDto>, IViewModelPrincipal, IViewModelTitulo
    {
        /// <summary>
        /// Leaves the three remove commands unassigned.
        /// </summary>
        public ObjetoViewModel()
        {
        }

        /// <summary>
        /// Each remove command is paired with a predicate that enables it only while there is
        /// something to clear.
        /// </summary>
        public ObjetoViewModel(ObjetoDto dto) : base(dto)
        {
            RemoverPessoaCommand = new DelegateCommand(RemoverPessoa, PodeRemoverPessoa);
            RemoverPlanoContaCommand = new DelegateCommand(RemoverPlanoConta, PodeRemoverPlanoConta);
            RemoverCentroCustoCommand = new DelegateCommand(RemoverCentroCusto, PodeRemoverCentroCusto);
        }

        private bool PodeRemoverPessoa()
        {
            // Only the visible name is checked, so the command is enabled even when a typed name
            // has no PessoaReferencia behind it.
            return !string.IsNullOrEmpty(PessoaNome);
        }

        private void RemoverPessoa()
        {
            // Blanking the name also passes through the setter's divergence callback; the next
            // line clears the reference explicitly whatever that callback decided.
            PessoaNome = string.Empty;
            PessoaReferencia = string.Empty;
        }

        private bool PodeRemoverPlanoConta()
        {
            // The command is enabled while HelperObject.Is<PlanoContaDto> accepts the current
            // value; RemoverPlanoConta stores a PlanoContaDtoNull placeholder.
            return HelperObject.Is<PlanoContaDto>(PlanoConta);
        }

        private void RemoverPlanoConta()
        {
            // A PlanoContaDtoNull placeholder is stored rather than null, and the setter callback
            // maps that type to an empty description.
            PlanoConta = new PlanoContaDtoNull();
            PlanoContaDescricao = string.Empty;
        }

        private bool PodeRemoverCentroCusto()
        {
            return HelperObject.Is<CentroCustoDto>(CentroCusto);
        }

        private void RemoverCentroCusto()
        {
            // Same placeholder pattern as PlanoConta: the setter callback turns CentroCustoDtoNull
            // into an empty description.
            CentroCusto = new CentroCustoDtoNull();
            CentroCustoDescricao = string.Empty;
        }

        /// <summary>
        /// Valido repeats this non-empty check. Unlike the other fields, each change is also pushed
        /// straight into Dto.Descricao.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value, () => { Dto.Descricao = Descricao; }); }
        }

        public string Modelo
        {
            get { return GetProperty(() => Modelo); }
            set { SetProperty(() => Modelo, value); }
        }

        public string Marca
        {
            get { return GetProperty(() => Marca); }
            set { SetProperty(() => Marca, value); }
        }

        public string PessoaNome
        {
            get { return GetProperty(() => PessoaNome); }
            // Every change runs RemoverPessoaQuandoNomeDivergir, so typing a different name
            // detaches the previously selected person.
            set { SetProperty(() => PessoaNome, value, RemoverPessoaQuandoNomeDivergir); }
        }
        
        /// <summary>
        /// Holds the Id of the selected person. AtualizarDto writes this to the DTO, not the name.
        /// </summary>
        public string PessoaReferencia { get; protected set; }

        public ISelecaoCommandParameter PessoaCommandParameter
        {
            // A new parameter is built on each read. It opens "PessoaListaView", routes the picked
            // person to SelecionouPessoa and filters the picks through ValidacaoPessoa.
            get { return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPessoa, ValidacaoPessoa); }
        }

        ValidateParameterPessoa<PessoaDto> ValidacaoPessoa
        {
            get
            {
                // Accepts a person only when its Cliente is exactly a ClienteDto and it is not
                // ConsumidorReservadoSistema; otherwise the message is shown.
                return new ValidateParameterPessoa<PessoaDto>(
                    pessoaDto => pessoaDto.Cliente.IsExactlyObject<ClienteDto>() && !pessoaDto.ConsumidorReservadoSistema,
                    "Selecione um cadastro do tipo 'Cliente'!",
                    TipoPessoaCadastro.Pessoa,
                    HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Name of the last selected or loaded person, compared with PessoaNome to tell a typed
        /// edit from a selection.
        /// </summary>
        private string _pessoaNomeSelecionado;

        private void SelecionouPessoa(PessoaDto pessoaDto)
        {
            // This is set before PessoaNome so the name callback sees a match and keeps the
            // reference. Example: the reference is "42" and Bruno is picked. The field becomes
            // "Bruno", the callback returns early, and PessoaReferencia becomes Bruno's Id.
            _pessoaNomeSelecionado = pessoaDto.Nome;
            PessoaNome = pessoaDto.Nome;
            PessoaReferencia = pessoaDto.Id;
        }

        public ICommand PesquisarPessoaCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarPessoa); }
        }

        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            // The typed name is the search term. A hit goes through SelecionouPessoa with the same
            // client filter, and navegarCommand runs with whatever parameter the search supplies.
            await PesquisaPessoa.ExecutarAsync(
                PessoaNome,
                TipoPessoaCadastro.Pessoa,
                pessoaDto => SelecionouPessoa(pessoaDto),
                parametro => navegarCommand.Execute(parametro),
                true,
                ValidacaoPessoa);
        }

        private void RemoverPessoaQuandoNomeDivergir()
        {
            // Example: loaded with reference "42" and name "Ana", then the user types "An". The
            // name differs, so the reference and remembered name are cleared. With no reference,
            // there is nothing to detach.
            if (HelperString.IsNullOrEmpty(PessoaReferencia) || PessoaNome == _pessoaNomeSelecionado)
            {
                return;
            }

            PessoaReferencia = string.Empty;
            _pessoaNomeSelecionado = null;
        }

        public TipoComboBoxViewModel Tipo
        {
            get { return GetProperty(() => Tipo); }
            set { SetProperty(() => Tipo, value); }
        }

        public bool Locacao
        {
            get { return GetProperty(() => Locacao); }
            set { SetProperty(() => Locacao, value); }
        }

        /// <summary>
        /// Valido repeats this greater-than-zero rule.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "A 'Quantidade de locações permitidas para mesmo período' deve ser maior que zero.")]
        public decimal QuantidadeLocacaoMesmoPeriodo
        {
            get { return GetProperty(() => QuantidadeLocacaoMesmoPeriodo); }
            set
            {
                // Valido depends on this value, so it is re-raised on every change.
                SetProperty(() => QuantidadeLocacaoMesmoPeriodo, value, () => RaisePropertyChanged(() => Valido));
            }
        }

        public PlanoContaDto PlanoConta
        {
            get { return GetProperty(() => PlanoConta); }
            set
            {
                SetProperty(
                    () => PlanoConta, value, () =>
                    {
                        // The placeholder type gives an empty description; any other plan shows
                        // its ToText.
                        PlanoContaDescricao = PlanoConta.Is<PlanoContaDtoNull>() ? string.Empty : PlanoConta.ToText;
                    });
            }
        }

        public string PlanoContaDescricao
        {
            get { return GetProperty(() => PlanoContaDescricao); }
            set { SetProperty(() => PlanoContaDescricao, value); }
        }

        public CentroCustoDto CentroCusto
        {
            get { return GetProperty(() => CentroCusto); }
            set
            {
                SetProperty(
                    () => CentroCusto, value, () =>
                    {
                        CentroCustoDescricao = CentroCusto.Is<CentroCustoDtoNull>() ? string.Empty : CentroCusto.ToText;
                    });
            }
        }

        public string CentroCustoDescricao
        {
            get { return GetProperty(() => CentroCustoDescricao); }
            set { SetProperty(() => CentroCustoDescricao, value); }
        }

        public SelecaoCommandParameter<CentroCustoDto> CentroCustoCommandParameter
        {
            get
            {
                // Built fresh on each read. The picked cost centre goes through the CentroCusto
                // setter, which also refreshes CentroCustoDescricao.
                return new SelecaoCommandParameter<CentroCustoDto>(
                    "CentroCustoListaView",
                    centroCusto => { CentroCusto = centroCusto; },
                    true);
            }
        }

        public SelecaoCommandParameter<PlanoContaDto> PlanoContaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PlanoContaDto>(
                    "PlanoContaListaView",
                    planoConta => { PlanoConta = planoConta; },
                    true);
            }
        }

        #region DTO

        /// <summary>
        /// Order matters here. _pessoaNomeSelecionado is set before PessoaNome so the loaded
        /// reference survives the name callback. Tipo must exist before any validation or pendency
        /// read.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Marca = Dto.Marca;
            Modelo = Dto.Modelo;
            PessoaReferencia = Dto.PessoaReferencia;
            _pessoaNomeSelecionado = Dto.PessoaNome;
            PessoaNome = Dto.PessoaNome;
            // A stored 0 becomes 1 and any other value is kept, e.g. 0 → 1 and 3 → 3.
            QuantidadeLocacaoMesmoPeriodo = Dto.QuantidadeLocacaoMesmoPeriodo.Equals(0) ? 1 : Dto.QuantidadeLocacaoMesmoPeriodo;
            Tipo = new TipoComboBoxViewModel(Dto);
            // The inner view model was already projected when the combo's constructor chose a
            // type; it is projected again here.
            Tipo.ViewModel.ProjectedAsViewModel();
            // Two subscriptions are made: one to Tipo, to catch a replaced inner view model, and
            // one to the current inner view model, to catch field edits.
            Tipo.PropertyChanged += TipoOnPropertyChanged;
            Tipo.ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            Locacao = Dto.Locacao;
            PlanoConta = Dto.PlanoConta;
            CentroCusto = Dto.CentroCusto;
        }

        private void TipoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(Tipo.ViewModel)))
            {
                return;
            }

            // Removing before adding leaves the handler attached once to the current inner view
            // model, even when the ViewModel change is announced more than once.
            Tipo.ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            Tipo.ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            // Both values read Tipo.ViewModel, so they are re-raised once a new one is in place.
            RaisePropertyChanged(() => Pendencies);
            RaisePropertyChanged(() => Valido);
        }

        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only these four type-specific fields affect this view model's state.
            if (!propertyChangedEventArgs.PropertyName.Equals("Placa") &&
                !propertyChangedEventArgs.PropertyName.Equals("Serial") &&
                !propertyChangedEventArgs.PropertyName.Equals("MarcaVeiculo") &&
                !propertyChangedEventArgs.PropertyName.Equals("ModeloVeiculo"))
            {
                return;
            }

            if (propertyChangedEventArgs.PropertyName.Equals("MarcaVeiculo"))
            {
                // The cast assumes the vehicle fields arrive from an ObjetoVeiculoViewModel.
                var modelo = ((ObjetoVeiculoViewModel) sender);
                Marca = modelo.MarcaVeiculo;
            }

            if (propertyChangedEventArgs.PropertyName.Equals("ModeloVeiculo"))
            {
                var modelo = ((ObjetoVeiculoViewModel) sender);
                Modelo = modelo.ModeloVeiculo;
                // Only a model change rebuilds the description, e.g. Marca "Fiat" and Modelo "Uno"
                // give "Fiat Uno". This overwrites any typed Descricao.
                Descricao = $"{Marca} {Modelo}";
            }

            RaisePropertyChanged(() => Pendencies);
            RaisePropertyChanged(() => Valido);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not an ObjetoDto is left untouched.
            if (!(dto is ObjetoDto objetoDto))
            {
                return;
            }

            objetoDto.Ativo = Ativo;
            objetoDto.Descricao = Descricao;
            objetoDto.Marca = Marca;
            objetoDto.Modelo = Modelo;
            objetoDto.PessoaReferencia = PessoaReferencia;
            objetoDto.Locacao = Locacao;
            objetoDto.QuantidadeLocacaoMesmoPeriodo = QuantidadeLocacaoMesmoPeriodo.ToInt();
            objetoDto.CentroCusto = CentroCusto;
            objetoDto.PlanoConta = PlanoConta;
            // Type-specific fields are written by the inner view model, then the base class adds
            // its own.
            Tipo.ViewModel.AtualizarDto(ref objetoDto);
            base.AtualizarDto(ref objetoDto);
        }

        #endregion

        #region Formulário

        public IFormulario CriarFormulario()
        {
            // The form is built from the base class's Dto, not from the current property values.
            return new ObjetoFormulario(Dto);
        }

        #endregion

        #region IViewModelTitulo

        public string ToTituloLista()
        {
            return "Objetos";
        }

        public string ToTituloFicha()
        {
            return "Objeto";
        }

        #endregion

        #region Validação

        public override bool Valido
        {
            get
            {
                // Requires a description, a valid type-specific view model and a positive
                // quantity. Reading it before projection would dereference a null Tipo.
                return !string.IsNullOrEmpty(Descricao) && 
                    Tipo.ViewModel.Valido &&
                    QuantidadeLocacaoMesmoPeriodo > 0;
            }
        }

        public ICommand RemoverPessoaCommand { get; set; }

        public ICommand RemoverPlanoContaCommand { get; set; }

        public ICommand RemoverCentroCustoCommand { get; set; }

        public override string[] Pendencies
        {
            get
            {
                var pendencies = new List<string>();
                // Base pendencies come first, followed by the type-specific ones.
                pendencies.AddRange(base.Pendencies);
                pendencies.AddRange(Tipo.ViewModel.Pendencies);
                return pendencies.ToArray();
            }
        }

        #endregion

        #region Disposer

        public override void Dispose()
        {
            // The inner view model is disposed before both event handlers are detached.
            Tipo.ViewModel.Dispose();
            Tipo.PropertyChanged -= TipoOnPropertyChanged;
            Tipo.ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            base.Dispose();
        }

        #endregion
    }
}
