/*
 * Bills every valid contract in bulk for the contract list screen. After a yes/no confirmation it
 * disables the screen, shows a loader and fetches the valid contracts from the service. Depending
 * on two system settings and the user's choice, it then bills them as service invoices or as
 * manual invoices. Both billing paths drop contracts worth 0.01 or less, split the rest with
 * SplitList(200), build each batch's items concurrently and send one request per batch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Threading.Tasks;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public partial class GestaoContratoListaViewModel : ListaSelecaoReferencia<GestaoContratoDto, GestaoContratoViewModel, IGestaoContratoModuleService, GestaoContrato>
    {
        /// <summary>
        /// Because this is declared with new, a call made through a base-class reference runs the
        /// base ExecutarAcao, not this one.
        /// </summary>
        public new async Task ExecutarAcao()
        {
            try
            {
                if (DialogoFactory.MostrarDialogoSimNao("Este processo pode durar vários minutos. Deseja faturar todos os contratos válidos?") != MessageBoxResult.Yes)
                    return;

                this.Ativo = false;
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.MostrarLoader("Processando...");
                });

                // The screen stays disabled while this call runs. The finally block restores it on
                // every exit, including the early returns below and any exception.
                var contratosValidos = await _service.Canal(x => x.ObterContratosValidos());

                // With no valid contracts, a message is shown and billing stops here.
                if (!contratosValidos.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Não existem contratos mensais para faturar!");
                    return;
                }

                // The user is asked where to bill only when both settings are true. Otherwise
                // billing always goes to service invoices.
                if (DadosSistema.PodeEmitirNotaManualRetaguarda && DadosSistema.SolicitarOndeFaturarContrato)
                {
                    var opcao = DialogoFactory.MostrarDialogoComboBox("Faturar em:", "Informação", this.TiposMovimentacoes, "Key");

                    // A null Key ends the run without billing anything.
                    if (opcao.Key.IsNull())
                        return;

                    // Only NotaFiscalGremio selects the manual path. Any other chosen type is
                    // billed as service invoices.
                    if (opcao.Value == TipoMovimentacao.NotaFiscalGremio)
                        await FaturarTodosContratosNotaManual(contratosValidos);
                    else
                        await FaturarTodosContratosNotaServico(contratosValidos);
                }
                else
                    await FaturarTodosContratosNotaServico(contratosValidos);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The exception is written to the console and then rethrown with its original
                // stack.
                throw;
            }
            finally
            {
                this.Ativo = true;
                LoaderProcessoService.EsconderLoader();
            }
        }

        private async Task FaturarTodosContratosNotaServico(IEnumerable<ContratoValidoDto> contratosValidos)
        {
            var referenciasGeradas = new List<string>();
            var movimentacoesReferencias = new Queue<string>();

            // A contract with Valor exactly 0.01 is excluded because the comparison is strict.
            foreach (var contratosParte in contratosValidos.Where(x => x.Valor > 0.01).SplitList(200))
            {
                var servicos = new List<ItemDto>();
                // SelectMany flattens the services of every contract in the batch, and CriarItem
                // turns each into a task. WhenAll returns the results in input order.
                servicos.AddRange(await Task.WhenAll(contratosParte.SelectMany(GetServicosContrato).Select(CriarItem)));

                var retornoImportacao = await _service.Canal<INotaFiscalServicoModuleService, Task<RetornoEnvioNFSeDto>>(s => s.GerarNotasFiscaisServicoContratos(contratosParte.Select(x => x.ContratoReferencia), servicos));
                servicos.Clear();

                foreach (var item in retornoImportacao.MovimentacoesReferencia)
                {
                    referenciasGeradas.Add(item);
                    // The queue holds at most 30 references. After 35 references arrive it
                    // contains the 6th through the 35th.
                    if (movimentacoesReferencias.Count == 30)
                    {
                        movimentacoesReferencias.Dequeue();
                    }

                    movimentacoesReferencias.Enqueue(item);
                }
            }
        }

        private async Task FaturarTodosContratosNotaManual(IEnumerable<ContratoValidoDto> contratosValidos)
        {
            var referenciasGeradas = new List<string>();
            var movimentacoesReferencias = new Queue<string>();

            foreach (var contratosParte in contratosValidos.Where(x => x.Valor > 0.01).SplitList(200))
            {
                var servicos = new List<ItemDto>();
                servicos.AddRange(await Task.WhenAll(contratosParte.SelectMany(GetServicosContrato).Select(CriarItem)));

                // The manual path sends the same batch data to the outgoing-movement service
                // instead of the invoice service.
                var referencias = await _service.Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<string>>>(s => s.GerarNotasManuaisContratos(contratosParte.Select(x => x.ContratoReferencia), servicos));
                servicos.Clear();
            }
        }
    }
}
