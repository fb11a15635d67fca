/*
 * Edits one state's tax configuration (a UFTributacaoDto): the selected UF, a non-contributor
 * percentual child and seven more percentual children, one per recipient type. The constructor
 * only stores its inputs and builds the remove commands. ProjectedAsViewModel then builds the
 * children from Dto, and setting UF rebuilds the non-contributor child through OnUFChanged. Once
 * projection ends, a PropertyChanged handler rejects a UF that is already in the registered list.
 * AtualizarDto copies the edited state back into a dto, and Dispose unsubscribes the handler and
 * disposes every child.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Resources;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using NClone;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class UFTributacaoViewModel : ViewModelDtoBase<UFTributacaoDto>
    {
        /// <summary>
        /// The issuing state, compared by CodigoIbge in OnUFChanged to choose which non-contributor
        /// view model to build.
        /// </summary>
        private readonly UFDto _ufEmitente;
        /// <summary>
        /// Passed to every child PercentualViewModel and non-contributor view model this class
        /// creates.
        /// </summary>
        private readonly RegimeTributarioDto _regimeTributarioDto;
        /// <summary>
        /// States that already have a tax configuration, used by ValidarUFCadastrada to refuse a
        /// duplicate UF selection.
        /// </summary>
        private readonly IEnumerable<UFDto> _ufsTributacaoDtoCadastradas;

        /// <summary>
        /// Only this child carries the [Valid] attribute; the seven PercentualViewModel properties
        /// below are not marked.
        /// </summary>
        [Valid]
        public NaoContribuinteViewModel NaoContribuinte { get { return GetProperty(() => NaoContribuinte); } set { SetProperty(() => NaoContribuinte, value); } }

        public PercentualViewModel Contribuinte { get { return GetProperty(() => Contribuinte); } set { SetProperty(() => Contribuinte, value); } }

        public PercentualViewModel ContribuinteSimplesNacional { get { return GetProperty(() => ContribuinteSimplesNacional); } set { SetProperty(() => ContribuinteSimplesNacional, value); } }

        public PercentualViewModel Industria { get { return GetProperty(() => Industria); } set { SetProperty(() => Industria, value); } }

        public PercentualViewModel IndustriaSimplesNacional { get { return GetProperty(() => IndustriaSimplesNacional); } set { SetProperty(() => IndustriaSimplesNacional, value); } }

        public PercentualViewModel Publico { get { return GetProperty(() => Publico); } set { SetProperty(() => Publico, value); } }

        public PercentualViewModel ProdutorRuralPessoaFisica { get { return GetProperty(() => ProdutorRuralPessoaFisica); } set { SetProperty(() => ProdutorRuralPessoaFisica, value); } }

        public PercentualViewModel ProdutorRuralPessoaJuridica { get { return GetProperty(() => ProdutorRuralPessoaJuridica); } set { SetProperty(() => ProdutorRuralPessoaJuridica, value); } }

        /// <summary>
        /// The percentual children are not created here: they are assigned by ProjectedAsViewModel,
        /// and NaoContribuinte by OnUFChanged, so they should not be read before projection.
        /// </summary>
        public UFTributacaoViewModel(UFDto ufEmitente, RegimeTributarioDto regimeTributarioDto, UFTributacaoDto ufTributacaoDto, IEnumerable<UFDto> ufsTributacaoDtoCadastradas)
            : base (ufTributacaoDto)
        {
            _ufEmitente = ufEmitente;
            _regimeTributarioDto = regimeTributarioDto;
            _ufsTributacaoDtoCadastradas = ufsTributacaoDtoCadastradas;
            RemoverPercentualContribuinteCommand = new DelegateCommand(RemoverPercentualContribuinte);
            RemoverPercentualContribuinteSimplesNacionalCommand = new DelegateCommand(RemoverPercentualContribuinteSimplesNacional);
            RemoverPercentualIndustriaCommand = new DelegateCommand(RemoverPercentualIndustria);
            RemoverPercentualIndustriaSimplesNacionalCommand = new DelegateCommand(RemoverPercentualIndustriaSimplesNacional);
            RemoverPercentualPublicoCommand = new DelegateCommand(RemoverPercentualPublico);
            RemoverPercentualProdutorRuralPessoaFisicaCommand = new DelegateCommand(RemoverPercentualProdutorRuralPessoaFisica);
            RemoverPercentualProdutorRuralPessoaJuridicaCommand = new DelegateCommand(RemoverPercentualProdutorRuralPessoaJuridica);
        }

        /// <summary>
        /// A PercentualDtoNull is replaced by a fresh PercentualDto, so each child always edits a
        /// real dto object.
        /// </summary>
        private PercentualViewModel CriarPercentual(PercentualDto percentualDto)
        {
            return new PercentualViewModel(_regimeTributarioDto, percentualDto.Is<PercentualDtoNull>() ? new PercentualDto() : percentualDto);
        }

        #region CommandParameter

        public UFDto UFEmitente { get { return _ufEmitente; } }

        /// <summary>
        /// A new parameter is built on each read; its callback assigns UF, so a state picked in the
        /// list view goes through OnUFChanged like any other assignment.
        /// </summary>
        public SelecaoCommandParameter<UFDto> UFCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<UFDto>("UFListaView",
                    uf =>
                    {
                        UF = uf;
                    }, true
                );
            }
        }

        /// <summary>
        /// The SetProperty overload with a callback runs OnUFChanged only when the value actually
        /// changes, so assigning the same UF again does not rebuild NaoContribuinte.
        /// </summary>
        public UFDto UF
        {
            get { return GetProperty(() => UF); }
            set
            {
                SetProperty(() => UF, value,
                    OnUFChanged
                );
            }
        }

        /// <summary>
        /// Returns null unless a UF with a non-blank Sigla is set, which makes the Required check
        /// fail; a UF with Sigla "SP" and Nome "São Paulo" yields "SP - São Paulo".
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'UF' é obrigatório.")]
        public string SiglaUF { get { return !UF.IsNull() && !string.IsNullOrWhiteSpace(UF.Sigla) ? string.Format("{0} - {1}", UF.Sigla, UF.Nome) : null; } }

        /// <summary>
        /// Rebuilds NaoContribuinte for the new UF, keeping the percentual already in Dto unless it
        /// is the null object.
        /// </summary>
        private void OnUFChanged()
        {
            var naoContribuinte = Dto.NaoContribuinte.Is<PercentualDtoNull>() ? new PercentualDto() : Dto.NaoContribuinte;

            // The NaoContribuinteInterestadualViewModel variant is chosen only when the UF's
            // CodigoIbge differs from the issuer's, the UF is not a UFDtoNull and its code is not
            // 9999999. Any other case gets the plain NaoContribuinteViewModel.
            NaoContribuinte = _ufEmitente.CodigoIbge != UF.CodigoIbge && !UF.Is<UFDtoNull>() && UF.CodigoIbge != 9999999
                ? (NaoContribuinteViewModel)new NaoContribuinteInterestadualViewModel(_regimeTributarioDto, naoContribuinte)
                : new NaoContribuinteViewModel(_regimeTributarioDto, naoContribuinte);

            // Stores the possibly substituted dto back, so Dto no longer holds a PercentualDtoNull
            // after a UF change.
            Dto.NaoContribuinte = naoContribuinte;

            // The replacement child gets the same projection and title that ProjectedAsViewModel
            // gives it.
            NaoContribuinte.ProjectedAsViewModel();
            NaoContribuinte.SetarTitulo(string.Format("Percentual para 'Não contribuinte' de {0}", UF.ToText));
            // SiglaUF is raised here, and that notification is what the OnPropertyChanged handler
            // listens for to run the duplicate check.
            RaisePropertyChanged(() => SiglaUF);
            RaisePropertyChanged(() => NaoContribuinte);
            // The command parameter captures the NaoContribuinte instance when it is read, so it
            // must be re-read after the instance is replaced.
            RaisePropertyChanged(() => PercentualNaoContribuinteCommandParameter);
        }

        /// <summary>
        /// Unlike the other parameters, this callback first raises NaoContribuinte and then offers
        /// replication.
        /// </summary>
        public SelecaoCommandParameter<PercentualViewModel> PercentualNaoContribuinteCommandParameter { get { return new SelecaoViewModelCommandParameter<PercentualViewModel>("PercentualFichaView", percentual => { RaisePropertyChanged(() => NaoContribuinte); ReplicarPercentual(percentual); }, "PercentualViewModel", NaoContribuinte, true); } }

        /// <summary>
        /// Each of these parameters captures the child instance current at read time, so the
        /// Remover methods re-raise them after swapping a child.
        /// </summary>
        public SelecaoCommandParameter<PercentualViewModel> PercentualContribuinteCommandParameter { get { return new SelecaoViewModelCommandParameter<PercentualViewModel>("PercentualFichaView", ReplicarPercentual, "PercentualViewModel", Contribuinte, true); } }

        public SelecaoCommandParameter<PercentualViewModel> PercentualContribuinteSimplesNacionalCommandParameter { get { return new SelecaoViewModelCommandParameter<PercentualViewModel>("PercentualFichaView", ReplicarPercentual, "PercentualViewModel", ContribuinteSimplesNacional, true); } }

        public SelecaoCommandParameter<PercentualViewModel> PercentualIndustriaCommandParameter { get { return new SelecaoViewModelCommandParameter<PercentualViewModel>("PercentualFichaView", ReplicarPercentual, "PercentualViewModel", Industria, true); } }

        public SelecaoCommandParameter<PercentualViewModel> PercentualIndustriaSimplesNacionalCommandParameter { get { return new SelecaoViewModelCommandParameter<PercentualViewModel>("PercentualFichaView", ReplicarPercentual, "PercentualViewModel", IndustriaSimplesNacional, true); } }

        public SelecaoCommandParameter<PercentualViewModel> PercentualPublicoCommandParameter { get { return new SelecaoViewModelCommandParameter<PercentualViewModel>("PercentualFichaView", ReplicarPercentual, "PercentualViewModel", Publico, true); } }

        public SelecaoCommandParameter<PercentualViewModel> PercentualProdutorRuralPessoaFisicaCommandParameter { get { return new SelecaoViewModelCommandParameter<PercentualViewModel>("PercentualFichaView", ReplicarPercentual, "PercentualViewModel", ProdutorRuralPessoaFisica, true); } }

        public SelecaoCommandParameter<PercentualViewModel> PercentualProdutorRuralPessoaJuridicaCommandParameter { get { return new SelecaoViewModelCommandParameter<PercentualViewModel>("PercentualFichaView", ReplicarPercentual, "PercentualViewModel", ProdutorRuralPessoaJuridica, true); } }

        /// <summary>
        /// Copies the percentual just edited into every child still marked SemVinculo. Answering No
        /// leaves all children untouched.
        /// </summary>
        private void ReplicarPercentual(PercentualViewModel percentual)
        {
            if (DialogoFactory.MostrarDialogoSimNao("Deseja replicar o percentual para os demais tipos de destinatários que estão sem vínculo?", false, 0, System.Windows.HorizontalAlignment.Center) == System.Windows.MessageBoxResult.No)
            {
                return;
            }

            if (NaoContribuinte.SemVinculo)
            {
                // Each target gets its own deep copy from NClone's Clone.ObjectGraph, so later
                // edits to one child do not change another. The source child is overwritten too if
                // it is still SemVinculo.
                NaoContribuinte.UpdateModel(Clone.ObjectGraph(percentual.Dto));
            }

            if (Contribuinte.SemVinculo)
            {
                Contribuinte.UpdateModel(Clone.ObjectGraph(percentual.Dto));
            }

            if (ContribuinteSimplesNacional.SemVinculo)
            {
                ContribuinteSimplesNacional.UpdateModel(Clone.ObjectGraph(percentual.Dto));
            }

            if (Industria.SemVinculo)
            {
                Industria.UpdateModel(Clone.ObjectGraph(percentual.Dto));
            }

            if (IndustriaSimplesNacional.SemVinculo)
            {
                IndustriaSimplesNacional.UpdateModel(Clone.ObjectGraph(percentual.Dto));
            }

            if (Publico.SemVinculo)
            {
                Publico.UpdateModel(Clone.ObjectGraph(percentual.Dto));
            }

            if (ProdutorRuralPessoaFisica.SemVinculo)
            {
                ProdutorRuralPessoaFisica.UpdateModel(Clone.ObjectGraph(percentual.Dto));
            }

            if (ProdutorRuralPessoaJuridica.SemVinculo)
            {
                ProdutorRuralPessoaJuridica.UpdateModel(Clone.ObjectGraph(percentual.Dto));
            }

            // Only NaoContribuinte is re-raised after replication; the other children are not.
            RaisePropertyChanged(() => NaoContribuinte);
        }

        #endregion

        #region Remover Percentual

        /// <summary>
        /// Each Remover method swaps in a child built from an empty PercentualDto and re-raises the
        /// matching command parameter, which would otherwise still point at the old child.
        /// </summary>
        private void RemoverPercentualContribuinte()
        {
            Contribuinte = new PercentualViewModel(_regimeTributarioDto, new PercentualDto());
            RaisePropertyChanged(() => PercentualContribuinteCommandParameter);
        }

        private void RemoverPercentualContribuinteSimplesNacional()
        {
            ContribuinteSimplesNacional = new PercentualViewModel(_regimeTributarioDto, new PercentualDto());
            RaisePropertyChanged(() => PercentualContribuinteSimplesNacionalCommandParameter);
        }

        private void RemoverPercentualIndustria()
        {
            Industria = new PercentualViewModel(_regimeTributarioDto, new PercentualDto());
            RaisePropertyChanged(() => PercentualIndustriaCommandParameter);
        }
        
        private void RemoverPercentualIndustriaSimplesNacional()
        {
            IndustriaSimplesNacional = new PercentualViewModel(_regimeTributarioDto, new PercentualDto());
            RaisePropertyChanged(() => PercentualIndustriaSimplesNacionalCommandParameter);
        }
        
        private void RemoverPercentualPublico()
        {
            Publico = new PercentualViewModel(_regimeTributarioDto, new PercentualDto());
            RaisePropertyChanged(() => PercentualPublicoCommandParameter);
        }
        
        private void RemoverPercentualProdutorRuralPessoaFisica()
        {
            ProdutorRuralPessoaFisica = new PercentualViewModel(_regimeTributarioDto, new PercentualDto());
            RaisePropertyChanged(() => PercentualProdutorRuralPessoaFisicaCommandParameter);
        }
        
        private void RemoverPercentualProdutorRuralPessoaJuridica()
        {
            ProdutorRuralPessoaJuridica = new PercentualViewModel(_regimeTributarioDto, new PercentualDto());
            RaisePropertyChanged(() => PercentualProdutorRuralPessoaJuridicaCommandParameter);
        }

        #endregion

        /// <summary>
        /// Requires Dto to be set. UF is assigned first so that OnUFChanged builds NaoContribuinte
        /// before the later calls use it.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            UF = Dto.UF;
            // Each recipient type gets a child built through CriarPercentual, so null-object dtos
            // become empty ones.
            Contribuinte = CriarPercentual(Dto.Contribuinte);
            ContribuinteSimplesNacional = CriarPercentual(Dto.ContribuinteSimplesNacional);
            Industria = CriarPercentual(Dto.Industria);
            IndustriaSimplesNacional = CriarPercentual(Dto.IndustriaSimplesNacional);
            Publico = CriarPercentual(Dto.Publico);
            ProdutorRuralPessoaFisica = CriarPercentual(Dto.ProdutorRuralPessoaFisica);
            ProdutorRuralPessoaJuridica = CriarPercentual(Dto.ProdutorRuralPessoaJuridica);

            // NaoContribuinte is projected and titled again here, with the same title OnUFChanged
            // gives it.
            NaoContribuinte.ProjectedAsViewModel();
            NaoContribuinte.SetarTitulo(string.Format("Percentual para 'Não contribuinte' de {0}", UF.ToText));

            // Each child is projected before its title is set, and each title includes UF.ToText
            // for the state shown.
            Contribuinte.ProjectedAsViewModel();
            Contribuinte.SetarTitulo(string.Format("Percentual para 'Contribuinte' de {0}", UF.ToText));

            ContribuinteSimplesNacional.ProjectedAsViewModel();
            ContribuinteSimplesNacional.SetarTitulo(string.Format("Percentual para 'Contribuinte do Simples nacional' de {0}", UF.ToText));

            Industria.ProjectedAsViewModel();
            Industria.SetarTitulo(string.Format("Percentual para 'Indústria' de {0}", UF.ToText));

            IndustriaSimplesNacional.ProjectedAsViewModel();
            IndustriaSimplesNacional.SetarTitulo(string.Format("Percentual para 'Indústria do Simples nacional' de {0}", UF.ToText));

            Publico.ProjectedAsViewModel();
            Publico.SetarTitulo(string.Format("Percentual para 'Público' de {0}", UF.ToText));

            ProdutorRuralPessoaFisica.ProjectedAsViewModel();
            ProdutorRuralPessoaFisica.SetarTitulo(string.Format("Percentual para 'Produtor rural pessoa física' de {0}", UF.ToText));

            ProdutorRuralPessoaJuridica.ProjectedAsViewModel();
            ProdutorRuralPessoaJuridica.SetarTitulo(string.Format("Percentual para 'Produtor rural pessoa jurídica' de {0}", UF.ToText));

            RaisePropertyChanged(() => NaoContribuinte);

            // Subscribed only at the end, so the UF assignment made during projection does not
            // trigger the duplicate check. Calling ProjectedAsViewModel twice would subscribe the
            // handler twice.
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Reacts only to SiglaUF notifications that carry a non-empty value, that is, after a real
        /// UF has been chosen.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "SiglaUF" && !SiglaUF.IsNullOrEmpty())
            {
                ValidarUFCadastrada();
            }
        }

        /// <summary>
        /// If the chosen UF's CodigoIbge is already in the registered list, shows a message and
        /// resets UF to a UFDtoNull. Through the UF setter, that reset runs OnUFChanged and
        /// rebuilds NaoContribuinte again.
        /// </summary>
        private void ValidarUFCadastrada()
        {
            if (!_ufsTributacaoDtoCadastradas.Any(x => x.CodigoIbge.Equals(UF.CodigoIbge)))
            {
                return;
            }

            DialogoFactory.MostrarDialogoConfirma(Messages.UnidadeFederacaoJaCadastrada);
            UF = new UFDtoNull();
        }

        /// <summary>
        /// Does nothing when the dto passed in is not a UFTributacaoDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var ufTributacao = dto as UFTributacaoDto;

            if (ufTributacao.IsNull())
            {
                return;
            }

            ufTributacao.UF = UF;
            // NaoContribuinte is written back unconditionally, while each other child is copied
            // only when Valido. For example, an invalid Industria leaves the dto's existing
            // Industria value in place.
            ufTributacao.NaoContribuinte = NaoContribuinte.Dto;
            ufTributacao.Contribuinte = Contribuinte.Valido ? Contribuinte.Dto : ufTributacao.Contribuinte;
            ufTributacao.ContribuinteSimplesNacional = ContribuinteSimplesNacional.Valido ? ContribuinteSimplesNacional.Dto : ufTributacao.ContribuinteSimplesNacional;
            ufTributacao.Industria = Industria.Valido ? Industria.Dto : ufTributacao.Industria;
            ufTributacao.IndustriaSimplesNacional = IndustriaSimplesNacional.Valido ? IndustriaSimplesNacional.Dto : ufTributacao.IndustriaSimplesNacional;
            ufTributacao.Publico = Publico.Valido ? Publico.Dto : ufTributacao.Publico;
            ufTributacao.ProdutorRuralPessoaFisica = ProdutorRuralPessoaFisica.Valido ? ProdutorRuralPessoaFisica.Dto : ufTributacao.ProdutorRuralPessoaFisica;
            ufTributacao.ProdutorRuralPessoaJuridica = ProdutorRuralPessoaJuridica.Valido ? ProdutorRuralPessoaJuridica.Dto : ufTributacao.ProdutorRuralPessoaJuridica;

            // The base update runs last, after every field of this class has been written to the
            // dto.
            base.AtualizarDto(ref ufTributacao);
        }

        /// <summary>
        /// The handler is detached first so disposing children cannot start a duplicate check. The
        /// null-conditional calls cover children that were never created because projection did not
        /// run.
        /// </summary>
        public override void Dispose()
        {
            PropertyChanged -= OnPropertyChanged;

            NaoContribuinte?.Dispose();
            Contribuinte?.Dispose();
            ContribuinteSimplesNacional?.Dispose();
            Industria?.Dispose();
            IndustriaSimplesNacional?.Dispose();
            Publico?.Dispose();
            ProdutorRuralPessoaFisica?.Dispose();
            ProdutorRuralPessoaJuridica?.Dispose();
            
            base.Dispose();
        }

        #region Propriedades Command

        /// <summary>
        /// Set once in the constructor, each bound to the matching Remover method.
        /// </summary>
        public ICommand RemoverPercentualContribuinteCommand { get; set; }

        public ICommand RemoverPercentualContribuinteSimplesNacionalCommand { get; set; }

        public ICommand RemoverPercentualIndustriaCommand { get; set; }

        public ICommand RemoverPercentualIndustriaSimplesNacionalCommand { get; set; }

        public ICommand RemoverPercentualPublicoCommand { get; set; }

        public ICommand RemoverPercentualProdutorRuralPessoaFisicaCommand { get; set; }

        public ICommand RemoverPercentualProdutorRuralPessoaJuridicaCommand { get; set; }

        #endregion
    }
}
