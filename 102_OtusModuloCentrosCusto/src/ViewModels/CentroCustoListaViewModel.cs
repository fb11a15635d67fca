/*
 * List screen for cost centers, built on the generic result-list base. It adds a print action that
 * asks the balance-sheet service for a cost-center balance and previews it as a report. New
 * entries are seeded with the selected item as their parent. Selection is overridden to confirm
 * non-leaf picks and to validate before returning the choice and closing the view.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.CentrosCusto.Reports;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;

namespace Otus.Modulo.CentrosCusto.ViewModels
{
    public class CentroCustoListaViewModel : ListaResultado<CentroCustoDto, CentroCustoViewModel, ICentroCustoModuleService, MelriRa.Infrastructure.Crosscutting.Module.CentroCusto>
    {
        public ICommand ImprimirCommand { get; set; }

        private void Imprimir()
        {
            var contaLivroCaixa = DadosSistema.ObterContaLivroCaixa();

            // MinValue to MaxValue covers every date, so no period filter applies; the balance is
            // for the logged-in company, not consolidated, and references the cash-book account's
            // id.
            var parametro = new BalanceteBaseDto
            {
                Consolidado = false,
                DataInicial = DateTime.MinValue,
                DataFinal = DateTime.MaxValue,
                IdEmpresa = DadosSistema.EmpresaLogada.Id,
                ContaReferencia = contaLivroCaixa.Id.ToString()
            };

            // Calls the balance-sheet service through the shared channel helper; the returned DTO
            // becomes the report's data object.
            var dto = DadosSistema.GetService().Canal<IBalanceteModuleService, BalanceteDto>(x => x.ObterBalanceteCentroCustos(parametro));

            var relatorio = new Relatorio
            {
                Parametros = new Parametros { ListaDeParametros = null, Objeto = dto }
            };

            relatorio.Processar().ShowPreviewDialog();
        }

        protected override void Adicionar()
        {
            // Example: with a valid selection whose code is "1.2", the new cost center gets "1.2"
            // as its parent code; with no valid selection the parent code is empty.
            base.Adicionar(new CentroCustoDto { CodigoUnicoAntecessor = Itens.SelecionadoValido ? ((CentroCustoViewModel)Itens.Selecionado).Dto.CodigoUnico : string.Empty });
        }

        protected override async Task Selecionar()
        {
            try
            {
                var dto = await ObterDtoItemSelecionado();

                // A cost center that is not at the last level needs a Yes in the dialog; any other
                // answer returns without closing.
                if (!dto.IsUltimoNivel)
                {
                    if (DialogoFactory.MostrarDialogoSimNao("Esse centro de custo não é de último nível. Continuar?") !=
                        MessageBoxResult.Yes)
                        return;
                }

                if (!_naoValidarAtivo)
                    ValidarAtivo(dto);

                // A failed check returns early, so nothing is passed back and the view stays open.
                if (!ValidarItemSelecionado(dto))
                    return;

                ProcessarParametroRetornadoCustom(dto);

                FecharView();
            }
            catch (Exception e)
            {
                // Any exception from loading, checking or returning the item is shown as a
                // message, and the view stays open.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

    }
}
