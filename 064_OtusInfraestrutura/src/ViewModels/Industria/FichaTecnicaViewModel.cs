/*
 * Edits a production specification made of timed production steps, each holding raw materials,
 * plus a chosen cost entry, other costs, a production forecast and notes. ProjectedAsViewModel
 * copies the DTO into lists and wraps each step in an EtapaProducaoViewModel, and AtualizarDto
 * builds a new FichaTecnicaDto from that state and attaches it to the target DTO. Adding or
 * removing a step, or a change reported by a step, recalculates total time, refreshes
 * TotalMateriaPrima and Valido, and raises AlterouPropriedadeCalculoPrecoEvent. The three lists
 * stay null until ProjectedAsViewModel runs, and Valido, Pendencies, AtualizarDto and Dispose all
 * use them.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Application.Main.Dto.Industrias.FasesProducao;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels.Industria
{
    public class FichaTecnicaViewModel : ViewModelDtoBase<FichaTecnicaDto>
    {
        /// <summary>
        /// Used only by the raw-material cost refresh; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private readonly IWService _service;

        #region Eventos

        /// <summary>
        /// Raised after a step is added or removed, after a step's own change callback, and when
        /// OutrosCustos changes; PrevisaoProducao and the time fields do not raise it.
        /// </summary>
        public event EventHandler AlterouPropriedadeCalculoPrecoEvent;

        #endregion

        #region Contrutores

        /// <summary>
        /// Leaves the service and both commands null.
        /// </summary>
        public FichaTecnicaViewModel()
        {

        }

        public FichaTecnicaViewModel(FichaTecnicaDto fichaTecnicaDto, IWService service) : base(fichaTecnicaDto)
        {
            _service = service;

            this.AdicionarEtapaProducaoCommand = new DelegateCommand(this.AdicionarEtapaProducao, this.PodeAdicionarEtapa);
            this.AtualizarCustosMateriasPrimasCommand = new AsyncCommand(this.AtualizarCustosMateriasPrimasAsync, this.PodeAtualizarCustosMateriasPrimas);
        }

        #endregion

        #region Metodos

        private void AdicionarEtapaProducao()
        {
            // PodeAdicionarEtapa guarantees a selected phase, so ItemSelecionado can be read here;
            // the step takes that phase's description and Id plus the time typed into Hora, Minuto
            // and Segundo.
            EtapasProducao.Adicionar(
                this.CriarEtapaProducaoViewModel(
                    new EtapaProducaoDto
                    {
                        Descricao = FasesProducao.ItemSelecionado.Descricao,
                        FaseProducaoReferencia = FasesProducao.ItemSelecionado.Id,
                        Hora = Hora,
                        Minuto = Minuto,
                        Segundo = Segundo
                    }));

            this.RaisePropertyChanged(() => TotalMateriaPrima);
            this.CalcularTempo();
            this.OnAlterouPropriedadeCalculoPrecoEvent();

            // Clearing the inputs makes PodeAdicionarEtapa false until a new time is entered, so
            // the same step cannot be added twice by accident.
            Hora = 0;
            Minuto = 0;
            Segundo = 0;

            // After a 100 ms delay the callback flips FocoFaseProducao; flipping rather than
            // setting true makes the value differ on every call, so each added step produces a
            // change.
            this.DormirAsync(100, o => this.FocoFaseProducao = !this.FocoFaseProducao);
        }

        private bool PodeAdicionarEtapa()
        {
            // At least one time part must be positive: 0 h 0 min 30 s passes, 0/0/0 does not. A
            // phase list must exist and have a selection.
            return
                (Hora > 0 ||
                Minuto > 0 ||
                Segundo > 0) &&
                FasesProducao.IsNotNull() &&
                FasesProducao.PossuiItemSelecionado;
        }

        private async Task AtualizarCustosMateriasPrimasAsync()
        {
            var resul = DialogoFactory.MostrarDialogoSimNao("Confirma a atualização dos custos das matérias-primas?");

            if (resul != MessageBoxResult.Yes)
                return;

            try
            {
                // Gathers the product reference of every raw material across all steps; a product
                // used in two steps appears twice.
                var materiasPrimas = EtapasProducao.Itens.
                    Select(x => x.ObterDto()).
                    SelectMany(x => x.MateriasPrimas).
                    Select(x => x.ProdutoReferencia).
                    ToListEmptyWhenNull();

                var custosMateriasPrimas =
                    await _service.Canal<IProdutoServicoModuleService, Task<IEnumerable<MateriaPrimaCustoDto>>>(x => x.ObterCustosMateriasPrimas(materiasPrimas));

                // An empty result leaves every existing cost unchanged.
                if (!custosMateriasPrimas.Any())
                    return;

                foreach (var item in EtapasProducao.Itens)
                    item.AtualizarCustoMateriasPrimas(custosMateriasPrimas);
            }
            catch (Exception ex)
            {
                // Any failure in the service call or update is reported through the helper with
                // the default message box turned off, so the command ends without throwing.
                HelperException.ShowLastException(ex, showMessageBoxDefault: false);
            }
        }

        private bool PodeAtualizarCustosMateriasPrimas()
        {
            try
            {
                // If a step's MateriasPrimas is null, SelectMany fails when enumerated; the catch
                // turns that, and the case where the lists are not yet built, into false.
                return EtapasProducao?.Itens?.SelectMany(x => x.MateriasPrimas?.Itens)?.Any() == true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Hora, Minuto and Segundo hold the time for the next step to add and are reset to zero
        /// after each add.
        /// </summary>
        public int Hora
        {
            get { return GetProperty(() => Hora); }
            set { SetProperty(() => Hora, value); }
        }

        public int Minuto
        {
            get { return GetProperty(() => Minuto); }
            set { SetProperty(() => Minuto, value); }
        }

        public int Segundo
        {
            get { return GetProperty(() => Segundo); }
            set { SetProperty(() => Segundo, value); }
        }

        public ISelecaoCommandParameter FaseProducaoCommandParameter
        {
            get
            {
                // The selection callback adds the chosen phase only if no phase with the same Id
                // is already listed, then selects it, so repeated picks never duplicate entries.
                return new SelecaoCommandParameter<FaseProducaoDto>("FaseProducaoListaView",
                   faseProducaoDto =>
                   {
                       if (!FasesProducao.Existe(x => x.Id.Equals(faseProducaoDto.Id)))
                           FasesProducao.Adicionar(faseProducaoDto);

                       FasesProducao.Posicionar(x => x.Id.Equals(faseProducaoDto.Id));
                   }, true);
            }
        }

        public Lista<FaseProducaoDto> FasesProducao { get; set; }

        public Lista<EtapaProducaoViewModel> EtapasProducao { get; set; }

        public Lista<CustoDto> Custos { get; set; }

        public ISelecaoCommandParameter CustoCommandParameter
        {
            get
            {
                // Same add-if-absent then select pattern as the phase picker, keyed on the cost
                // Id.
                return new SelecaoCommandParameter<CustoDto>("CustoListaView",
                   custoDto =>
                   {
                       if (!Custos.Existe(x => x.Id.Equals(custoDto.Id)))
                           Custos.Adicionar(custoDto);

                       Custos.Posicionar(x => x.Id.Equals(custoDto.Id));
                   }, true);
            }
        }

        public decimal OutrosCustos
        {
            get { return GetProperty(() => OutrosCustos); }
            set
            {
                // The callback fires after the value is stored, so listeners recalculating price
                // read the new value.
                SetProperty(() => OutrosCustos, value, this.OnAlterouPropriedadeCalculoPrecoEvent);
            }
        }

        /// <summary>
        /// Pendencies adds the same message when this value is zero or negative, and Valido also
        /// requires it to be positive.
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O campo 'Previsão de produção' deve ser maior que zero.")]
        public decimal PrevisaoProducao
        {
            get { return GetProperty(() => PrevisaoProducao); }
            set { SetProperty(() => PrevisaoProducao, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public decimal Tempo
        {
            get { return GetProperty(() => Tempo); }
            // TempoString is derived from Tempo, so its change is announced here as well.
            set { SetProperty(() => Tempo, value, () => RaisePropertyChanged(() => TempoString)); }
        }

        public String TempoString { get { return new CalculoTempo(Tempo).TempoString; } }

        public decimal TotalMateriaPrima
        {
            get
            {
                // Returns zero until ProjectedAsViewModel has created the step list.
                if (!EtapasProducao.IsNotNull())
                    return decimal.Zero;

                return EtapasProducao.Itens.Sum(x => x.TotalMateriaPrima);
            }
        }

        public Boolean FocoFaseProducao
        {
            get { return GetProperty(() => FocoFaseProducao); }
            set { SetProperty(() => FocoFaseProducao, value); }
        }

        #endregion

        #region Logica dos metodos

        private EtapaProducaoViewModel CriarEtapaProducaoViewModel(EtapaProducaoDto etapaOrdemProducaoDto)
        {
            // Each step gets RemoverEtapa for its delete action and a callback that refreshes
            // validity, material total, time and price; a step created without this factory would
            // not propagate its edits.
            var etapaViewModel =
                new EtapaProducaoViewModel(etapaOrdemProducaoDto, RemoverEtapa, () =>
                {
                    //Notificando que o comando foi chamado        
                    RaisePropertyChanged(() => Valido);
                    RaisePropertyChanged(() => TotalMateriaPrima);

                    this.CalcularTempo();
                    this.OnAlterouPropriedadeCalculoPrecoEvent();
                });

            // The step loads its own state from the DTO before it is returned.
            etapaViewModel.ProjectedAsViewModel();

            return etapaViewModel;
        }

        private void CalcularTempo()
        {
            // Total time is the plain sum of step times; this throws if the step list has not been
            // built.
            Tempo = EtapasProducao.Itens.Sum(x => x.Tempo);
        }

        private void RemoverEtapa(EtapaProducaoViewModel etapaViewmodel)
        {
            var resul = DialogoFactory.MostrarDialogoSimNao("Deseja remover a etapa e as matérias-primas?");

            if (resul != MessageBoxResult.Yes)
                return;

            // The step is disposed before it leaves the list, and nothing changes when the user
            // answers anything but Yes.
            etapaViewmodel.Dispose();
            EtapasProducao.Remover(etapaViewmodel);

            //Notificando que o comando foi chamado        
            RaisePropertyChanged(() => Valido);
            RaisePropertyChanged(() => TotalMateriaPrima);

            this.CalcularTempo();
            this.OnAlterouPropriedadeCalculoPrecoEvent();
        }

        public override void ProjectedAsViewModel()
        {
            Custos = new Lista<CustoDto>();
            Custos.Adicionar(Dto.Custos);
            Custos.Posicionar(x => x.Id.Equals(Dto.CustoReferencia));

            Observacao = Dto.Observacao;
            OutrosCustos = Dto.OutrosCustos;
            PrevisaoProducao = Dto.PrevisaoProducao;

            FasesProducao = new Lista<FaseProducaoDto>();
            FasesProducao.Adicionar(Dto.FasesProducaoDto);
            // Selecting the first phase lets the add-step command be used without the user picking
            // a phase first.
            FasesProducao.PosicionarNoPrimeiro();

            EtapasProducao = new Lista<EtapaProducaoViewModel>();
            EtapasProducao.Adicionar(Dto.EtapasProducao.Select(CriarEtapaProducaoViewModel));

            // Tempo is rebuilt from the steps instead of being read from the DTO's TempoProducao.
            this.CalcularTempo();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A new DTO is built instead of changing Dto; CustoReferencia becomes an empty string
            // when no cost is selected, and TempoProducao is summed again from the steps.
            var fichatecnicaDto = new FichaTecnicaDto
            {
                EtapasProducao =
                    EtapasProducao.
                        Itens.
                        Select(x => x.ObterDto()).
                        ToListEmptyWhenNull(),
                CustoReferencia = Custos.PossuiItemSelecionado ? Custos.ItemSelecionado.Id : string.Empty,
                Observacao = Observacao,
                PrevisaoProducao = PrevisaoProducao,
                OutrosCustos = OutrosCustos,
                Custos = Custos.Itens,
                FasesProducaoDto = FasesProducao.Itens,
                TempoProducao = EtapasProducao.Itens.Sum(x => x.Tempo)
            };

            // Only these two target types receive the specification; any other dto is left
            // untouched.
            if (dto is ProdutoServicoEmpresaDto)
                (dto as ProdutoServicoEmpresaDto).ProdutoEmpresa.FichaTecnica = fichatecnicaDto;

            if (dto is MelriRa.Application.Main.Dto.Industrias.Orcamentos.ItemOrcamentoIndustriaDto)
                (dto as MelriRa.Application.Main.Dto.Industrias.Orcamentos.ItemOrcamentoIndustriaDto).FichaTecnica = fichatecnicaDto;
        }

        public override Boolean Valido
        {
            get
            {
                // Valid requires at least one step, every step valid, at least one raw material
                // across the steps, a material total above zero and a positive production
                // forecast.
                if (EtapasProducao.IsNotNull() &&
                    EtapasProducao.Numero > 0 &&
                        EtapasProducao.Itens.All(x => x.Valido) &&
                            EtapasProducao.Itens.SelectMany(x => x.MateriasPrimas.Itens).Any() &&
                            TotalMateriaPrima > decimal.Zero)
                    return PrevisaoProducao > decimal.Zero;

                return false;
            }
        }

        public override string[] Pendencies
        {
            get
            {
                // A valid state has no pendencies, so an empty array is returned before any list
                // is inspected.
                if (Valido)
                    return new string[0];

                var pendencies = new List<String>();

                if (PrevisaoProducao <= decimal.Zero)
                    pendencies.Add("O campo 'Previsão de produção' deve ser maior que zero.");

                // Step-level pendencies are listed only when some raw material exists; with none,
                // only the missing-material message is given.
                if (!EtapasProducao.Itens.SelectMany(x => x.MateriasPrimas.Itens).Any())
                    pendencies.Add("É obrigatório ter pelo menos uma matéria-prima.");
                else
                    pendencies.AddRange(EtapasProducao.Itens.SelectMany(x => x.Pendencies));

                return pendencies.ToArray();
            }
        }

        public ICommand AdicionarEtapaProducaoCommand { get; set; }

        public ICommand AtualizarCustosMateriasPrimasCommand { get; set; }

        #endregion

        #region Metodos Virtuais

        /// <summary>
        /// The three lists are disposed before the base, so this throws if ProjectedAsViewModel
        /// never ran.
        /// </summary>
        public override void Dispose()
        {
            this.FasesProducao.Dispose();
            this.Custos.Dispose();
            this.EtapasProducao.Dispose();
            base.Dispose();
        }

        protected virtual void OnAlterouPropriedadeCalculoPrecoEvent()
        {
            // No handler means no call; the sender is always this view model with empty arguments.
            this.AlterouPropriedadeCalculoPrecoEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
