/*
 * Generates receivables ("faturas") for every valid contract, after the user confirms, and then
 * opens the receivables list filtered to the new records. GerarFaturasCommand fetches the valid
 * contracts from the service and passes them in groups to CriarFaturasFiscais. CriarFaturasFiscais
 * builds one RecebimentoDto per contract, saves it, settles the eligible parcels and reports the
 * invoice back to the contract service, then returns the new ids. While the run lasts, the loader
 * is shown and Ativo is false; both are restored in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.TesourarisFinanceiros;
using MelriRa.Application.Main.Dto.Geral.Cadastros;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces.Report;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Enuns;
using MelriRa.Infrastructure.Crosscutting.Request;
using MelriRa.Infrastructure.Crosscutting.TypesMetadata;
using MelriRa.Infrastructure.Crosscutting.TypesMetadata.Atributtes;
using MelriRa.Infrastructure.Crosscutting.TypesMetadata.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validator;
using MelriRa.Infrastructure.Persistence.Interfaces;
using MelriRa.Infrastructure.Persistence.Interfaces.Module;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Report.Viewers;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoContratos.Views;
using Prism.Regions;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Logs;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public partial class GestaoContratoListaViewModel: ListaSelecaoReferencia<GestaoContratoDto, GestaoContratoViewModel, IGestaoContratoModuleService, GestaoContrato>
    {
        /// <summary>
        /// The loader is shown before the confirmation dialog, so it stays visible even when the
        /// user answers No; the finally block hides it on every path.
        /// </summary>
        public async Task GerarFaturasCommand()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Gerando faturas...");

                if (DialogoFactory.MostrarDialogoSimNao("Deseja gerar fatura de todos os contratos válidos?") ==
                    MessageBoxResult.Yes)
                {
                    // The ObterContratosValidos(true) result is used as-is, and an empty list ends
                    // the run with a message before anything is created.
                    var contratosValidos = await _service.Canal((IGestaoContratoModuleService x) => x.ObterContratosValidos(true));

                    if (!contratosValidos.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma("Não existem contratos mensais para faturar!");
                        return;
                    }

                    // Ativo stays false until the finally block sets it back to true, whatever
                    // path the run takes.
                    Ativo = false;
                    var faturasGeradas = new Lista<string>();

                    // Contracts without services are dropped. The rest are grouped by
                    // SplitList(100), and each group goes through CriarFaturasFiscais in turn, so
                    // the returned ids pile up in faturasGeradas across all groups.
                    var contratosSeparalos =
                        contratosValidos.Where(x => x.Servicos.Any()).ToListEmptyWhenNull().SplitList(100);

                    foreach (var contratos in contratosSeparalos)
                    {
                        var faturas = await CriarFaturasFiscais(contratos);
                        faturasGeradas.Adicionar(faturas);
                    }

                    // When the configuration requires an open shift and none is open, the run
                    // stops here. The receivables are already created by then, but the list view
                    // and the count message are skipped.
                    if (DadosSistema.ConfiguracaoDto.Geral
                            .PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor &&
                        !DadosSistema.TurnoAberto)
                    {
                        return;
                    }

                    var parameter = new SelecaoCommandParameter<RecebimentoDto>("RecebimentoListaView",
                        x => { }, true);

                    // The ids of all generated receivables are joined with "|" into one
                    // "Identificador" parameter for RecebimentoListaView, for example "12|13|14".
                    parameter.AdicionarParametro("Identificador", string.Join("|", faturasGeradas.Itens));

                    NavegarCommand.Execute(parameter);

                    // The Navigated handler is added after each successful run.
                    NavigationService.Navigated += NavigationServiceOnNavigated;

                    // Counts of 0 and 1 both show "Fatura gerada!", and a larger count shows the
                    // number.
                    DialogoFactory.MostrarDialogoConfirma(faturasGeradas.Itens.Count <= 1
                        ? "Fatura gerada!"
                        : $"Foram geradas {faturasGeradas.Itens.Count} faturas!");
                }
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
                Ativo = true;
            }
        }

        /// <summary>
        /// Contracts with a value of zero or less, and those whose code 8 species (which the dialog
        /// text calls Boleto) falls due before today, are skipped with a message. Any exception is
        /// written to the console and rethrown to the caller.
        /// </summary>
        public async Task<IEnumerable<string>> CriarFaturasFiscais(IEnumerable<ContratoValidoDto> contratos)
        {
            try
            {
                var parcelasGeradas = new Lista<RecebimentoDto>();

                foreach (var contratoValido in contratos)
                {
                    if (contratoValido.Valor <= 0)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Contrato com valor zerado! Parcela não será adicionada.");
                        continue;
                    }

                    // If the due day has not yet passed this month, the due date falls in the
                    // current month; otherwise it falls in the next month.
                    var dataVencimento = contratoValido.DiaVencimentoFinanceiro >= DateTime.Now.Day
                        ? DateTime.Now
                        : DateTime.Now.AddMonths(1);

                    // The due day is clamped to the month's length. For example, with day 30 and
                    // today 5 Feb 2023, 30 ≥ 5 keeps February, which has 28 days, giving 28 Feb.
                    // With day 10 and today 15 Feb, the date moves to 10 March. A due day of 0
                    // uses the current date and time.
                    var diasNoMes = DateTime.DaysInMonth(dataVencimento.Year, dataVencimento.Month);

                    var recebimentoDto = new RecebimentoDto
                    {
                        Descricao = $"Fatura contrato número {contratoValido.NumeroContrato}",
                        DataEmissao = DateTime.Now,
                        Documento = $"{contratoValido.NumeroContrato}",
                        Pessoa = contratoValido.Pessoa,
                        Conta = contratoValido.Conta,
                        EspeciePagamento = contratoValido.EspeciePagamento,
                        CentroCusto = contratoValido.CentroCusto,
                        PlanoConta = contratoValido.PlanoConta,
                        Valor = contratoValido.Valor,
                        DataVencimento = contratoValido.DiaVencimentoFinanceiro == 0
                            ? DateTime.Now
                                  : new DateTime(dataVencimento.Year,
                                                dataVencimento.TryToDateTime().Month,
                                                diasNoMes < contratoValido.DiaVencimentoFinanceiro
                                                    ? diasNoMes
                                                      : contratoValido.DiaVencimentoFinanceiro),
                        Ordem = 1,
                        ContratoReferenciaFaturaFiscal = contratoValido.ContratoReferencia,
                        MovimentacaoReferenciaFaturaFiscal = string.Empty,
                        Juro = DadosSistema.ConfiguracaoDto.Financeiro.PercentualJuro.Valor,
                        Multa = DadosSistema.ConfiguracaoDto.Financeiro.PercentualMulta.Valor,
                    };

                    if (recebimentoDto.EspeciePagamento.Codigo == 8 && recebimentoDto.DataVencimento < DateTime.Today)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Contrato com espécie Boleto e vencimento anterior à data atual! Parcela não será adicionada.");
                        continue;
                    }

                    var recebimentoAdicionado = await _service.Canal((IRecebimentoModuleService x) => x.AdicionarAsync(recebimentoDto));

                    parcelasGeradas.Adicionar(recebimentoAdicionado);

                    // Each time through the loop, the check runs over every parcel gathered so
                    // far, not only the one just added. It sends the ids of parcels that are
                    // either paid at sight and not code 8, or already past due, so a parcel can be
                    // sent again on later contracts.
                    if (parcelasGeradas.Itens.Any(x => x.AVista || x.DataVencimento < DateTime.Today))
                    {
                        _service.Canal<IRecebimentoModuleService>(x => x.QuitarParcelasAvista(parcelasGeradas.Itens.Where(
                            y => (y.AVista && y.EspeciePagamento.Codigo != 8) || y.DataVencimento < DateTime.Today).Select(t => t.Id)));
                    }

                    // The settle call and this notice are not awaited, so the loop moves on to the
                    // next contract without waiting for them to finish.
                    _service.Canal((IGestaoContratoModuleService service) => service.GerouFaturaFiscal(recebimentoAdicionado, contratoValido.ContratoReferencia));
                }

                // Only the Id of each saved receivable is returned, and the caller joins those ids
                // into the navigation parameter.
                return parcelasGeradas.Itens.Select(x => x.Id);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
