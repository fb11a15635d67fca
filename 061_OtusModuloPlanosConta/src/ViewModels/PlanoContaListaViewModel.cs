/*
 * List screen view model for plans of accounts, extending ListaResultado with printing, a preset
 * for new records and a guarded selection. Imprimir fetches the active records through the service
 * channel, sorts them and shows them in a report preview. Adicionar seeds the new record's
 * predecessor code from the current selection. Selecionar loads the selected DTO, asks before
 * accepting a record that is not last-level, checks its active state and the base validation, then
 * returns the DTO and closes the view. Any exception raised along that path is shown to the user
 * as a message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.ViewModels;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.PlanosConta.Reports;

namespace Otus.Modulo.PlanosConta.ViewModels
{
    public class PlanoContaListaViewModel : ListaResultado<PlanoContaDto, PlanoContaViewModel, IPlanoContaModuleService, MelriRa.Infrastructure.Crosscutting.Module.PlanoConta>
    {
        private void Imprimir()
        {
            // Result blocks the calling thread until the async search finishes, so the list of
            // active records is fully loaded before the report is built.
            var itens = DadosSistema.GetService().Canal<IPlanoContaModuleService, Task<IEnumerable<PlanoContaDto>>>(x => x.PesquisarAtivosAsync(string.Empty)).Result;

            // Items are ordered by HelperVersion.GenerateSortKey of CodigoUnico, not by the raw
            // string, and CodigoUnico is copied into both CodigoUnico and CodigoUnicoOrdenacao.
            var dto = new BalanceteDto()
            {
                Itens = itens.OrderBy(planoConta => HelperVersion.GenerateSortKey(planoConta.CodigoUnico))
                    .Select(planoConta => new BalanceteItemDto
                    {
                        Ativo = planoConta.Ativo,
                        Descricao = planoConta.Descricao,
                        CodigoUnico = planoConta.CodigoUnico,
                        CodigoUnicoOrdenacao = planoConta.CodigoUnico,
                        IsPrincipal = planoConta.IsPrincipal,
                        IsUltimoNivel = planoConta.IsUltimoNivel,
                    }).ToList()
            };

            // The report receives the balance DTO as its object and a null parameter list.
            var report = new Relatorio
            {
                Parametros = new Parametros
                {
                    ListaDeParametros = null,
                    Objeto = dto
                }
            };

            // ShowPreviewDialog is the XtraReports preview, shown as a modal dialog.
            report.Processar().ShowPreviewDialog();
        }

        protected override void Adicionar()
        {
            // When a valid item is selected, its CodigoUnico becomes the new record's
            // CodigoUnicoAntecessor; with no valid selection the predecessor is an empty string.
            base.Adicionar(
                new PlanoContaDto
                {
                    CodigoUnicoAntecessor =
                        Itens.SelecionadoValido ? Itens.Selecionado.Dto.CodigoUnico : string.Empty,
                });
        }

        protected async override Task Selecionar()
        {
            try
            {
                var dtoSelecionado = await ObterDtoItemSelecionado();

                // A record that is not last-level needs a Yes from the user; any other answer
                // returns without selecting or closing.
                if (!dtoSelecionado.IsUltimoNivel)
                {
                    if (DialogoFactory.MostrarDialogoSimNao("Esse plano de conta não é de último nível. Continuar?") !=
                        MessageBoxResult.Yes)
                    {
                        return;
                    }
                }

                // _naoValidarAtivo is inherited; when it is false ValidarAtivo runs, and anything
                // it throws is caught below and shown.
                if (!_naoValidarAtivo)
                {
                    ValidarAtivo(dtoSelecionado);
                }

                // A false result from the base validation returns and leaves the view open.
                if (!ValidarItemSelecionado(dtoSelecionado))
                {
                    return;
                }

                // The selected DTO is passed on before FecharView, so it is delivered while the
                // list is still open.
                ProcessarParametroRetornadoCustom(dtoSelecionado);

                FecharView();
            }
            catch (Exception ex)
            {
                // Failures from loading, validating or returning the DTO end here as a
                // confirmation dialog instead of escaping the async method.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        public ICommand ImprimirCommand { get; set; }
    }
}
