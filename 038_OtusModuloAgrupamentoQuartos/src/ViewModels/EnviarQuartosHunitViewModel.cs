/*
 * Lets the user build a list of non-overlapping date periods, then sends the room groupings that
 * have a portal code to the Hunit module service in one call per period. The constructor wires two
 * commands. Adding a period reads the editable start, end and stop-sales properties, rejects
 * overlaps through VerificarPeriodoCadastrado, and stores a row whose remove command calls back
 * into this view model. Syncing reads those rows together with SincronizarTarifas.
 * ProjectedAsViewModel creates the Periodos list that both the sync check and the add step read,
 * and it sets the default dates.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    /// <summary>
    /// Its Dto is the collection of groupings handed to the constructor, and Itens holds the same
    /// sequence for the sync command to filter.
    /// </summary>
    public class EnviarQuartosHunitViewModel
        : ViewModelDtoBase<IEnumerable<AgrupamentoQuartoDto>>, IViewModelPrincipal, IViewModelTitulo
    {
        /// <summary>
        /// Leaves Itens and both commands unset, because only the overload taking the groupings
        /// creates them.
        /// </summary>
        public EnviarQuartosHunitViewModel()
        {
        }

        public EnviarQuartosHunitViewModel(IEnumerable<AgrupamentoQuartoDto> agrupamentos)
            : base(agrupamentos)
        {
            Itens = agrupamentos;
            // Adding is enabled only while the start is not after the end, and equal values are
            // allowed.
            AdicionarPeriodoCommand = new DelegateCommand(AdicionarPeriodo, PodeAdicionarPeriodo);
            SincronizarCommand = new AsyncCommand(SincronizarQuartos, PodeSincronizarQuartos);
        }

        private bool PodeSincronizarQuartos()
        {
            // Sync is enabled only once at least one period has been added.
            return Periodos.Itens.Any();
        }

        private async Task SincronizarQuartos()
        {
            // All three Hunit credentials from the general configuration must be non-empty;
            // otherwise nothing is sent and the configuration hint is shown instead.
            if (!HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.LoginHunit.Valor)
                && !HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.SenhaHunit.Valor)
                && !HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.CodigoHotelHunit.Valor))
            {
                var service = DadosSistema.GetService();

                // Each period goes out in its own service call, awaited before the next one, so
                // the loader and a result dialog appear once per period.
                foreach (var item in Periodos.Itens)
                {
                    // PararVendas comes from the row, as captured when it was added, while
                    // SincronizarTarifas is read from the view model at send time and applies to
                    // every period.
                    var periodo = new EnviarQuartosHunitPeriodoDto
                    {
                        DataInicial = item.DataInicial,
                        DataFinal = item.DataFinal,
                        PararVendas = item.PararVendas
                    };

                    LoaderProcessoService.MostrarLoader("Processando...");

                    // Only groupings with a non-empty portal code are sent, by Id; if there are
                    // none, the call still goes out with an empty sequence.
                    await service
                        .Canal<IHunitModuleService, Task<IEnumerable<string>>>(
                            a => a.EnviarQuartosAsync(Itens
                                       .Where(y => !HelperString.IsNullOrEmpty(y.CodigoQuartoPortalHunit))
                                       .Select(x => x.Id),
                                      periodo,
                                      SincronizarTarifas))
                        .ContinueWith(task =>
                        {
                            // ContinueWith is given no scheduler, so hiding the loader and showing
                            // the dialog are routed through ThreadPrincipal; the returned messages
                            // are joined one per line.
                            ThreadPrincipal.Executar(() =>
                            {
                                LoaderProcessoService.EsconderLoader();

                                DialogoFactory.MostrarDialogoConfirma(
                                            string.Join("\n", task.Result),
                                            false,
                                            HorizontalAlignment.Center);
                            });
                        });
                }
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "Credenciais não informadas!\nPara configurar acesse Auxiliares > Configurações > Geral > Hospedagens",
                    false,
                    HorizontalAlignment.Center);
            }
        }

        private bool PodeAdicionarPeriodo()
        {
            return DataHoraVigenciaInicial <= DataHoraVigenciaFinal;
        }

        /// <summary>
        /// Reports whether the new range overlaps the stored one, and the last clause alone covers
        /// the general strict overlap. Stored 1–5 and new 3–8 overlap, and so do identical ranges
        /// 1–5 and 1–5. Stored 1–5 and new 5–8 only touch: every clause fails, since 5 &lt; 5 is
        /// false, so the new range is accepted.
        /// </summary>
        public static bool VerificarPeriodoCadastrado(DateTime dataInicialCadastrada, DateTime dataFinalCadastrada,
            DateTime dataInicialNova, DateTime dataFinalNova)
        {
            return
                        (dataInicialCadastrada < dataInicialNova && dataInicialNova < dataFinalCadastrada) ||
                        (dataInicialCadastrada < dataFinalNova && dataFinalNova <= dataFinalCadastrada) ||
                        (dataInicialNova < dataInicialCadastrada && dataFinalNova > dataFinalCadastrada) ||
                        (dataInicialCadastrada < dataFinalNova && dataInicialNova < dataFinalCadastrada);
        }

        public DateTime DataHoraVigenciaInicial
        {
            get { return GetProperty(() => DataHoraVigenciaInicial); }
            set { SetProperty(() => DataHoraVigenciaInicial, value); }
        }

        public DateTime DataHoraVigenciaFinal
        {
            get { return GetProperty(() => DataHoraVigenciaFinal); }
            set { SetProperty(() => DataHoraVigenciaFinal, value); }
        }

        public bool PararVendas
        {
            get { return GetProperty(() => PararVendas); }
            set { SetProperty(() => PararVendas, value); }
        }

        public bool SincronizarTarifas
        {
            get { return GetProperty(() => SincronizarTarifas); }
            set { SetProperty(() => SincronizarTarifas, value); }
        }

        public Lista<ItemEnviarQuartosHunitPeriodo> Periodos
        {
            get { return GetProperty(() => Periodos); }
            set { SetProperty(() => Periodos, value); }
        }

        private void AdicionarPeriodo()
        {
            // The candidate is tested with its start cut to midnight and its end passed through
            // ToFinalDia, while the stored row keeps the raw property values.
            if (Periodos.Itens
                .Any(x => VerificarPeriodoCadastrado(
                                            x.DataInicial,
                                            x.DataFinal,
                                            DataHoraVigenciaInicial.Date,
                                            DataHoraVigenciaFinal.ToFinalDia())))
            {
                DialogoFactory.MostrarDialogoConfirma("Esse período já consta na lista.", false,
                    HorizontalAlignment.Center);
            }
            else
            {
                if (Periodos.IsNull())
                {
                    Periodos = new Lista<ItemEnviarQuartosHunitPeriodo>();
                }

                // The row receives RemoverPeriodoLista as its remove action, so its command
                // removes it from this view model's list.
                Periodos.Adicionar(new ItemEnviarQuartosHunitPeriodo(
                    DataHoraVigenciaInicial,
                    DataHoraVigenciaFinal,
                    PararVendas,
                    RemoverPeriodoLista));

                // Both dates reset to the current moment, which replaces the check-out time set by
                // ProjectedAsViewModel.
                DataHoraVigenciaInicial = DateTime.Now;
                DataHoraVigenciaFinal = DateTime.Now;
            }
        }

        protected void RemoverPeriodoLista(object obj)
        {
            // The command parameter is cast with as, so anything other than a row reaches Remover
            // as null.
            Periodos.Remover(obj as ItemEnviarQuartosHunitPeriodo);
        }

        public IEnumerable<AgrupamentoQuartoDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public override void ProjectedAsViewModel()
        {
            var dataAtual = DateTime.Now;
            Periodos = new Lista<ItemEnviarQuartosHunitPeriodo>();
            // The start defaults to today at the configured check-out hour and minute, and falls
            // to midnight if any link in the configuration chain is null; a check-out of 12:00
            // gives today at 12:00:00.
            DataHoraVigenciaInicial = new DateTime(
                                        dataAtual.Year,
                                        dataAtual.Month,
                                        dataAtual.Day,
                                        DadosSistema.ConfiguracaoDto?.Geral?.HorarioPadraoCheckOut?.Valor.Hour ?? 0,
                                        DadosSistema.ConfiguracaoDto?.Geral?.HorarioPadraoCheckOut?.Valor.Minute ?? 0,
                                        0);
            // Because the start has zero seconds and a time of at most 23:59, this default range
            // always passes PodeAdicionarPeriodo.
            DataHoraVigenciaFinal = new DateTime(dataAtual.Year, dataAtual.Month, dataAtual.Day, 23, 59, 0);
            PararVendas = false;
            SincronizarTarifas = true;
        }

        /// <summary>
        /// Both title methods return empty strings.
        /// </summary>
        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            // The form is built from the same groupings Dto.
            return new EnviarQuartosHunitFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }

        public ICommand AdicionarPeriodoCommand { get; set; }

        public ICommand SincronizarCommand { get; set; }
    }

    /// <summary>
    /// Row for one queued period, holding the values captured at add time and a remove command
    /// bound to the owner's callback.
    /// </summary>
    public class ItemEnviarQuartosHunitPeriodo
    {
        public ItemEnviarQuartosHunitPeriodo(DateTime dataInicial, DateTime dataFinal, bool pararVendas, Action<object> removerCommand)
        {
            DataInicial = dataInicial;
            DataFinal = dataFinal;
            PararVendas = pararVendas;
            // The callback is wrapped as a command that takes the bound parameter.
            RemoverCommand = new DelegateCommand<object>(removerCommand);
        }

        public DateTime DataInicial { get; set; }

        public DateTime DataFinal { get; set; }

        public bool PararVendas { get; set; }

        public ICommand RemoverCommand { get; set; }
    }
}
