/*
 * Turns the selected movement's payment entries into receivables after the user confirms. Each
 * entry is checked, sent to the receivable service, and the returned receivables drive what
 * follows. Those due today or overdue are settled, and those with IsBoleto are checked for
 * printing and emailed as a single PDF. A history entry with the faturaGerada status is then
 * recorded. The loader is hidden in the finally block, and any exception, including the
 * missing-SMTP one, ends in HelperException.ShowLastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.Movimentacoes.Base.ViewModels;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        async Task GerarFatura()
        {
            try
            {
                if (DialogoFactory.MostrarDialogoSimNao("Deseja gerar a fatura?", false) != MessageBoxResult.Yes)
                    return;

                LoaderProcessoService.MostrarLoader("Gerando fatura...");

                // Reloads the selected item so that its histories and payment entries are current
                // before they are checked and copied.
                var dto = await ObterItemSelecionadoAtualizado();

                // An earlier invoice is detected only by a history observation containing
                // "Fatura". The date shown comes from the last such entry, and answering anything
                // but Yes stops here.
                if (dto.Historicos.Any(x => x.Observacao.Contains("Fatura")))
                {
                    if (DialogoFactory.MostrarDialogoSimNao($"Já existe uma fatura gerada em {HelperDate.FormatarData(dto.Historicos.Last(x => x.Observacao.Contains("Fatura")).DataHora, FormatoData.dddd__dMdy_sHmH)}, deseja continuar?", false) != MessageBoxResult.Yes)
                        return;
                }

                // The counter advances inside the initializer, before the boleto-date check. So
                // with entries [zero value, overdue boleto, valid], the zero one is skipped with
                // ordem still 0, the boleto takes 0 and is dropped, and the valid one gets Ordem
                // 1.
                int ordem = 0;

                var parcelasGeradas = new Lista<RecebimentoDto>();

                foreach (var item in dto.PagamentosRecebimentos)
                {
                    // Zero or negative values are skipped with a notice and consume no order
                    // number.
                    if (item.Valor <= 0)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Parcela com valor zerado não será adicionada.", false);
                        continue;
                    }

                    // AVista is true only when the due date falls on today. Interest and fine
                    // percentages come from the system financial configuration, not from the
                    // entry.
                    var recebimentoDto = new RecebimentoDto
                    {
                        Descricao = $"Fatura DAV-OS número {dto.Numero}",
                        Pessoa = item.Pessoa,
                        DataEmissao = DateTime.Now,
                        Conta = item.Conta,
                        Documento = $"{dto.Numero}",
                        EspeciePagamento = item.EspeciePagamento,
                        CentroCusto = item.CentroCusto,
                        PlanoConta = item.PlanoConta,
                        Valor = item.Valor,
                        DataVencimento = item.DataVencimento,
                        Ordem = ordem++,
                        MovimentacaoReferenciaFaturaFiscal = dto.Id,
                        ContratoReferenciaFaturaFiscal = string.Empty,

                         Juro = DadosSistema.ConfiguracaoDto.Financeiro.PercentualJuro.Valor,
                          Multa = DadosSistema.ConfiguracaoDto.Financeiro.PercentualMulta.Valor,
                        AVista = item.DataVencimento.Date.Equals(DateTime.Today)
                    };

                    // Applies to payment species code 8, which the message names Boleto. Due dates
                    // before today are rejected because a boleto cannot be issued already overdue.
                    if (recebimentoDto.EspeciePagamento.Codigo == 8 &&
                       recebimentoDto.DataVencimento < DateTime.Today)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Parcela com espécie Boleto e vencimento anterior à data atual não será adicionada.", false);
                        continue;
                    }

                    // Each receivable is added and awaited one at a time. The DTO returned by the
                    // service is kept, so later steps work on its values rather than on the local
                    // object.
                    parcelasGeradas.Adicionar(await _service
                                            .Canal<IRecebimentoModuleService, Task<RecebimentoDto>>(x => x.AdicionarAsync(recebimentoDto)));
                }

                // With no receivable created, the method returns without recording history or
                // changing status.
                if (!parcelasGeradas.Itens.Any())
                    return;

                // Reapplies the same predicate to pass only receivables due today or already
                // overdue for settlement.
                if (parcelasGeradas.Itens.Any(x => x.AVista || x.DataVencimento < DateTime.Today))
                    _service.Canal<IRecebimentoModuleService>((z) =>
                                    {
                                        z.BaixarParcelasVistaEVencidas(parcelasGeradas.Itens.Where(x => x.AVista || x.DataVencimento < DateTime.Today).ToList());
                                    });

                if (parcelasGeradas.Itens.Any(x => x.IsBoleto))
                {
                    ImpressaoBoletoService.Init().ComBoletoProxyService(_boletoProxyService).VerificarImpressaoBoletosFaturaFiscal(parcelasGeradas.Itens);

                    // This runs after the receivables are already created. Throwing here leaves
                    // them in place and skips the history entry.
                    var configuracaoEmailDto = await _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.GetAsync());
                    if (string.IsNullOrEmpty(configuracaoEmailDto.ServidorSmtp))
                        throw new Exception("Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");


                    var boletos = new List<IBoletoProxy>();
                    foreach (var item in parcelasGeradas.Itens.Where(x => x.IsBoleto))
                    {
                        // Only boleto receivables whose payer has a billing email address are
                        // included. The message itself goes to the movement's own person's
                        // address.
                        if (!string.IsNullOrEmpty(item.Pessoa.EmailCobrancaPrincipal.Endereco))
                        {
                            boletos.Add(_boletoProxyService.RetornarBoletoProxy(item));
                        }
                    }

                    if (boletos.Any())
                    {
                        // All selected boletos are merged into one PDF attachment.
                        string pdf = BoletoService.ObterArquivoPdf(boletos);

                        // Joining a single string returns it unchanged. Number 15 gives
                        // "Boleto(s)_DAV-OS_15_ <guid>.pdf", where the GUID keeps names distinct.
                        string nomeAnexo =
                            $"Boleto(s)_{string.Join("_", $"DAV-OS_{dto.Numero}_")} {Guid.NewGuid()}.pdf";

                        try
                        {
                            // Flag stays true while the email is being sent.
                            _enviandoEmail = true;

                            await ObterEnvioEmailService().EnviarEmail(configuracaoEmailDto, configuracaoEmailDto.ModeloEmail,
                                dto.Pessoa.EmailCobrancaPrincipal.Endereco, new AnexoEmail(pdf, nomeAnexo));

                            _enviandoEmail = false;
                        }
                        catch (Exception e)
                        {
                            // Writes the error to the console, then rethrows it to the outer
                            // handler, so the history is not recorded.
                            Console.WriteLine(e);
                            throw;
                        }
                    }
                }

                // Reached only when at least one receivable was created and no step threw an
                // exception.
                await AdicionarHistoricoEAlterarStatus("Fatura gerada com sucesso",
                    new StatusDocumentoAuxiliarOrdemServicoDto
                    {
                        DataHora = DateTime.Now,
                        Usuario = DadosSistema.NomeUsuario,
                        TipoStatusDocumentoAuxiliarOrdemServico = new TipoStatusDocumentoAuxiliarOrdemServicoDto
                        {
                            Codigo = StatusDocumentosAuxiliaresOrdensServicos.faturaGerada,
                            Descricao = StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(StatusDocumentosAuxiliaresOrdensServicos.faturaGerada).Descricao,
                            Cor = StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(StatusDocumentosAuxiliaresOrdensServicos.faturaGerada).Cor
                        }
                    });
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                // Also runs on the early returns, including the first refusal, which happens
                // before the loader is shown.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
