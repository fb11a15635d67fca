/*
 * Runs the bulk renewal window. It takes the search view model from the navigation parameters,
 * allows saving only once contracts are selected, and after confirmation renews the selected
 * contracts one at a time. For each contract the new end date and redistributed service values are
 * written onto its Dto. The contract is then updated asynchronously, and after that a renewal
 * record is requested. Failures are collected per contract without stopping the loop, and a
 * summary is shown at the end.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class RenovarContratosEmMassaFichaViewModel : FichaBase<GestaoContratoDto, RenovarContratosEmMassaViewModel>
    {
        /// <summary>
        /// This field is set only from the navigation parameters. While it is null, PodeRenovar
        /// stays false.
        /// </summary>
        private RenovarContratosEmMassaViewModel _viewModel;

        public RenovarContratosEmMassaFichaViewModel()
            : base("Renovar contratos em massa")
        {
            GravarCommand = new AsyncCommand(Renovar, PodeRenovar);
            DisableConfirmOnClose();
        }

        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // If the entry is of another type, the "as" cast leaves the field null, which keeps
            // the save command disabled.
            _viewModel = navigationParameters["RenovarContratosEmMassaViewModel"] as RenovarContratosEmMassaViewModel;
        }

        private bool PodeRenovar()
        {
            return HelperObject.IsNotNull(Formulario)
                && HelperObject.IsNotNull(_viewModel)
                && _viewModel.ContratosSelecionados.Any();
        }

        private async System.Threading.Tasks.Task Renovar()
        {
            // Zero or negative months would keep the end date or move it back, so the renewal is
            // refused before any prompt.
            if (_viewModel.MesesProrrogacao <= 0)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "Informe a quantidade de meses de prorrogação.",
                    false,
                    HorizontalAlignment.Center);
                return;
            }

            // ContratosSelecionados is a lazy filter. Copying it here keeps the count in the
            // messages and the loop on the same set even if the selection changes while an await
            // is pending.
            List<ContratoRenovacaoEmMassaViewModel> itens = _viewModel.ContratosSelecionados.ToListEmptyWhenNull();
            string pergunta = itens.Count == 1
                ? $"Deseja renovar o contrato selecionado por mais {_viewModel.MesesProrrogacao} mês(es) com o valor informado?"
                : $"Deseja renovar os {itens.Count} contratos selecionados por mais {_viewModel.MesesProrrogacao} mês(es) com os valores informados?";

            if (DialogoFactory.MostrarDialogoSimNao(pergunta) != MessageBoxResult.Yes)
            {
                return;
            }

            var service = DadosSistema.GetService();
            var erros = new List<string>();
            int renovados = 0;
            int atual = 0;

            try
            {
                foreach (ContratoRenovacaoEmMassaViewModel item in itens)
                {
                    atual++;
                    // Shows progress such as "3 de 10". The lambda captures the variable atual, so
                    // the text uses its value at the moment the action runs.
                    ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader($"Renovando contrato {atual} de {itens.Count}..."));
                    GestaoContratoDto contrato = item.Dto;

                    try
                    {
                        // The row's Dto is changed in place before it is sent. A contract that
                        // fails still keeps the new date and values in memory.
                        contrato.DataFinal = item.NovaDataFinal;
                        AplicarValorNosServicos(item);

                        // The update is awaited before Renovar is called, so the renewal request
                        // is made only after the updated contract has been saved. An exception in
                        // either call skips the counter and records the contract number with its
                        // message.
                        await service.Canal<IGestaoContratoModuleService, System.Threading.Tasks.Task<GestaoContratoDto>>(
                            a => a.AtualizarAsync(contrato));

                        service.Canal<IGestaoContratoModuleService, GestaoContratoDto>(
                            x => x.Renovar(new GestaoContratoHistoricoDto { IdContrato = contrato.Id }));

                        renovados++;
                    }
                    catch (Exception ex)
                    {
                        erros.Add($"Contrato {contrato.NumeroContrato}: {ex.Message}");
                    }
                }
            }
            finally
            {
                // The loader is hidden even when an exception escapes the per-item catch.
                LoaderProcessoService.EsconderLoader();
            }

            // Example: 3 selected with one failure gives "2 de 3 contratos renovados!", followed
            // by a line for the contract that failed.
            string mensagem = itens.Count == 1
                ? renovados == 1 ? "Contrato renovado!" : "O contrato não foi renovado."
                : $"{renovados} de {itens.Count} contratos renovados!";

            if (erros.Any())
            {
                mensagem += $"\n\nNão foi possível renovar:\n{erros.ToArray().LinhasParaTexto()}";
            }

            DialogoFactory.MostrarDialogoConfirma(mensagem, false, HorizontalAlignment.Center);

            // The window stays open when nothing was renewed, so the user can adjust the values
            // and try again.
            if (renovados > 0)
            {
                FecharView();
            }
        }

        /// <summary>
        /// Spreads the contract's new total across its services. Nothing changes when there are no
        /// services or the value was not edited. If the original value is zero, only the first
        /// service receives the new value and the others keep theirs. Otherwise every service is
        /// scaled by Valor / ValorOriginal and rounded, and the rounding leftover goes to the last
        /// service. Example: original 30.00 with three services of 10.00, raised to 31.00, gives
        /// 10.33 each. That sums to 30.99, so the last service becomes 10.34.
        /// </summary>
        private static void AplicarValorNosServicos(ContratoRenovacaoEmMassaViewModel item)
        {
            GestaoContratoDto contrato = item.Dto;
            List<ServicoContratoDto> servicos = contrato.Servicos.ToListEmptyWhenNull();

            if (!servicos.Any() || item.Valor == item.ValorOriginal)
            {
                return;
            }

            if (item.ValorOriginal == decimal.Zero)
            {
                servicos.First().Valor = item.Valor.ArredondarParaDuasCasasDecimais();
            }
            else
            {
                decimal fator = item.Valor / item.ValorOriginal;
                foreach (ServicoContratoDto servico in servicos)
                {
                    servico.Valor = (servico.Valor * fator).ArredondarParaDuasCasasDecimais();
                }

                decimal diferenca = item.Valor - servicos.Sum(x => x.Valor);
                if (diferenca != decimal.Zero)
                {
                    servicos[servicos.Count - 1].Valor = (servicos[servicos.Count - 1].Valor + diferenca).ArredondarParaDuasCasasDecimais();
                }
            }

            // The adjusted list is written back to the Dto so the update sends it.
            contrato.Servicos = servicos;
        }

        public ICommand GravarCommand { get; set; }
    }
}
