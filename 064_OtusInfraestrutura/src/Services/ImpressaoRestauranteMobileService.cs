/*
 * Receives orders and bill requests from a mobile client over HTTP and turns them into text lines
 * for printers. Four POST routes read the raw JSON body, deserialize either a bare item list or a
 * full DTO, and pass it to ImprimirAsync for production tickets or to ImprimirContaAsync for the
 * bill check. ImprimirAsync groups items by target printer and loads those printers in one
 * repository query. It then calls PrepararImpressao for each group, which builds the ticket with
 * CriarImpressoPedido and the static Adicionar* helpers and sends it. ImprimirContaAsync builds
 * the whole bill from the conference helpers and prints it without a device path. Line width comes
 * from DadosSistema.TamanhoBobina: 32 columns for 58 mm paper, 42 otherwise.
 */
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Nancy;
using Newtonsoft.Json;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// Rota de notificação de informações repassadas do SIGLA para a Impressora do Servidor
    /// </summary>
    public class ImpressaoRestauranteMobileService : NancyModule
    {
        #region Variaveis Privadas
        /// <summary>
        /// Sends finished lines to a printer, either to a device path (production tickets) or
        /// through the overload without one (bill check).
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Read-only access to Impressora records, queried by id in ImprimirAsync to resolve each
        /// item's printer reference.
        /// </summary>
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;
        /// <summary>
        /// Read only when a print task faults, to put the configured ImpressaoMobile IP into the
        /// error message.
        /// </summary>
        private readonly IConfiguracaoClientService _configuracaoClientService;
        #endregion Variaveis Privadas

        #region Construtores 
        /// <summary>
        /// Construtor do serviço de impressão
        /// </summary>
        public ImpressaoRestauranteMobileService(IImpressoraNaoFiscalService impressoraNaoFiscalService,
                                                 IRepositoryRead<Impressora> impressoraRepositoryRead,
                                                 IConfiguracaoClientService configuracaoClientService)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _impressoraRepositoryRead = impressoraRepositoryRead;
            _configuracaoClientService = configuracaoClientService;

            // Plain GET that answers with fixed text, usable to check that the module is
            // reachable.
            Get("/ImpressaoRestauranteMobile/", _ => "Impressao Restaurante Mobile - Online");

            // Version 1 of the bill route takes a bare JSON array of items, so the bill is built
            // with NumeroPessoas fixed at 1 (no split section) and with Senha left unset.
            Post("/ImpressaoRestauranteMobile/ImprimirConta/", async (x, ct) =>
            {
                try
                {
                    // The body is read with one Read call into a buffer sized from
                    // Request.Body.Length and decoded as UTF-8 before deserializing; all four POST
                    // routes repeat this pattern.
                    var body = Request.Body;
                    var lengthStream = Request.Body.Length;
                    var arrayBytes = new byte[lengthStream];
                    body.Read(arrayBytes, 0, (int)lengthStream);

                    // A JSON null deserializes to null and ToList then throws, which the catch
                    // answers with NotFound; an empty array prints nothing but still returns OK.
                    var comandasJson = JsonConvert.DeserializeObject<List<ItemMesaContaMobileDto>>(Encoding.UTF8.GetString(arrayBytes));
                    var conta = comandasJson.ToList();

                    if (conta.Any())
                        await ImprimirContaAsync(new ContaMobileDto { Itens = conta, NumeroPessoas = 1 });
                    return HttpStatusCode.OK;
                }
                catch (Exception)
                {
                    // Any failure, including print errors rethrown from the awaited task, reaches
                    // the caller only as a NotFound status; the details stay in the logs.
                    return HttpStatusCode.NotFound;
                }
            });

            // Version 2 takes a full ContaMobileDto, so NumeroPessoas and Senha come from the
            // client.
            Post("/ImpressaoRestauranteMobile/ImprimirConta/v2", async (x, ct) =>
            {
                try
                {
                    var body = Request.Body;
                    var lengthStream = Request.Body.Length;
                    var arrayBytes = new byte[lengthStream];
                    body.Read(arrayBytes, 0, (int)lengthStream);

                    var conta = JsonConvert.DeserializeObject<ContaMobileDto>(Encoding.UTF8.GetString(arrayBytes));
                    if (conta.IsNotNull())
                        await ImprimirContaAsync(conta);
                    return HttpStatusCode.OK;
                }
                catch (Exception)
                {
                    return HttpStatusCode.NotFound;
                }
            });

            // Version 1 of the order route wraps a bare item array in a PedidoMobileDto with no
            // user name or Senha set.
            Post("/ImpressaoRestauranteMobile/Imprimir/", async (x, ct) =>
            {
                try
                {
                    var body = Request.Body;
                    var lengthStream = Request.Body.Length;
                    var arrayBytes = new byte[lengthStream];
                    body.Read(arrayBytes, 0, (int)lengthStream);

                    var comandasJson = JsonConvert.DeserializeObject<List<ItemMesaContaMobileDto>>(Encoding.UTF8.GetString(arrayBytes));
                    var pedido = comandasJson.ToList();

                    if (pedido.Any())
                        await ImprimirAsync(new PedidoMobileDto { Itens = pedido });
                    return HttpStatusCode.OK;
                }
                catch (Exception)
                {
                    return HttpStatusCode.NotFound;
                }
            });

            // Version 2 accepts the complete PedidoMobileDto, which carries NomeUsuario and Senha
            // for the ticket header.
            Post("/ImpressaoRestauranteMobile/Imprimir/v2", async (x, ct) =>
            {
                try
                {
                    var body = Request.Body;
                    var lengthStream = Request.Body.Length;
                    var arrayBytes = new byte[lengthStream];
                    body.Read(arrayBytes, 0, (int)lengthStream);

                    var pedido = JsonConvert.DeserializeObject<PedidoMobileDto>(Encoding.UTF8.GetString(arrayBytes));
                    if (pedido.IsNotNull())
                        await ImprimirAsync(pedido);
                    return HttpStatusCode.OK;
                }
                catch (Exception)
                {
                    return HttpStatusCode.NotFound;
                }
            });

        }
        #endregion Construtores 

        #region Metodos Privados  
        /// <summary>
        /// Prints a production order split by printer, inside a task started with
        /// Task.Factory.StartNew. Items are grouped first by their own printer reference and then
        /// by their product printer reference, and each group becomes one ticket through
        /// PrepararImpressao. Failures in one group are collected instead of stopping the loop, so
        /// the other printers still get their tickets. The collected errors are thrown together at
        /// the end. The continuation logs the fault and throws a new exception naming the
        /// configured terminal IP, which faults the returned task.
        /// </summary>
        private Task ImprimirAsync(PedidoMobileDto pedidoMobileDto)
        {
            var log = new GerarLog();
            return Task.Factory.StartNew(() =>
            {
                log.GravarLog("Imprimir");
                var erros = new List<string>();

                // Running ticket number shared by both loops, so the "i/N" header keeps counting
                // across item printers and product printers.
                var i = 0;

                // An item with no printer of its own but with a product printer is moved over: the
                // product reference becomes its printer reference and is then cleared, so that
                // item goes through the first loop only.
                foreach (var item in pedidoMobileDto.Itens)
                {
                    if (item.ImpressoraReferencia.IsObjectIdDefaultOrEmpty() && !item.ImpressoraProdutoReferencia.IsObjectIdDefaultOrEmpty())
                    {
                        item.ImpressoraReferencia = item.ImpressoraProdutoReferencia;
                        item.ImpressoraProdutoReferencia = string.Empty;
                    }
                }

                var itensImpressoraFilha = pedidoMobileDto.Itens.Where(x => !string.IsNullOrEmpty(x.ImpressoraReferencia)).ToListEmptyWhenNull();
                // The second list holds the items that still carry a product printer reference
                // after the move above.
                var itensImpressoraProduto = pedidoMobileDto.Itens.Where(x => !string.IsNullOrEmpty(x.ImpressoraProdutoReferencia)).ToListEmptyWhenNull();
                // One query loads every printer referenced by either list, so the loops below only
                // search this in-memory result.
                var impressoras = _impressoraRepositoryRead.GetIn(x => x.Id, itensImpressoraFilha.Select(x => HelperObjectId.TryParseReferencia(x.ImpressoraReferencia)).Concat(itensImpressoraProduto.Select(x => HelperObjectId.TryParseReferencia(x.ImpressoraProdutoReferencia))));

                foreach (var itens in itensImpressoraFilha.GroupBy(x => x.ImpressoraReferencia))
                {
                    i++;
                    // Header text such as "2/3 - Cozinha,Bar": the ticket's position, the number
                    // of distinct printers loaded and all their descriptions, the same list on
                    // every ticket.
                    var ambientesToText = $"{i}/{impressoras.Distinct().Count()} - {string.Join(",", impressoras.Select(x => x.Descricao).Distinct())}";
                    // When the reference matches no loaded printer, impressora is null;
                    // PrepararImpressao then records a "not found" error for this group, labelled
                    // with an empty ambiente.
                    var impressora = impressoras.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(itens.FirstOrDefault().ImpressoraReferencia)));

                    PrepararImpressao(itens, pedidoMobileDto, impressora, ambientesToText, impressora?.Descricao ?? string.Empty, erros);
                }

                // Product printers only get items whose product printer differs from their own
                // printer, so one device does not receive the same item twice.
                foreach (var itens in itensImpressoraProduto.Where(x => x.ImpressoraReferencia != x.ImpressoraProdutoReferencia).GroupBy(x => x.ImpressoraProdutoReferencia))
                {
                    i++;
                    // Here ambientesToText holds the product printer reference and is only
                    // compared with the item's own reference below; the header text passed on is
                    // dsd.
                    var ambientesToText = itens.First().ImpressoraProdutoReferencia;
                    var ambienteProdutoReferencia = itens.First().ImpressoraReferencia;
                    var dsd = $"{i}/{impressoras.Distinct().Count()} - {string.Join(",", impressoras.Select(x => x.Descricao).Distinct())}";
                    var impressora = impressoras.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(itens.FirstOrDefault().ImpressoraProdutoReferencia)));

                    // Repeats the difference check for the group's first item: the group prints
                    // when that item has no own printer or its own printer differs from the
                    // product printer.
                    if (string.IsNullOrEmpty(ambienteProdutoReferencia) || !ambienteProdutoReferencia.Equals(ambientesToText))
                    {
                        PrepararImpressao(itens, pedidoMobileDto, impressora, dsd, impressora?.Descricao ?? string.Empty, erros);
                    }
                }

                // Errors are thrown only after every group has been tried, one line per failed
                // printer, each prefixed with its ambiente.
                if (erros.Any())
                {
                    throw new Exception(String.Join(Environment.NewLine, erros));
                }
            }).ContinueWith(task =>
            {
                // A fault from the work above is logged, then a new exception is thrown so the
                // awaiting route sees the task fail; a successful run continues with nothing.
                if (task.IsFaulted)
                {
                    log.GravarLog($"Erro ao imprimir: {HelperException.GetLastException(task.Exception)}");
                    throw new Exception($"Ocorreu um erro ao imprimir o pedido do Restaurante Mobile. Verifique os logs do Sistema ZenriZo no terminal {_configuracaoClientService.ObterConfiguracao().ImpressaoMobile.Ip}");
                }
            });
        }

        /// <summary>
        /// Builds one ticket for a group and sends it without letting exceptions escape: any
        /// exception is logged and added to erros as "ambiente: message", and ImprimirAsync raises
        /// it later.
        /// </summary>
        private void PrepararImpressao(IEnumerable<ItemMesaContaMobileDto> itens, PedidoMobileDto pedidoMobileDto, Impressora impressora, string ambientesProducao, string ambiente, List<string> erros)
        {
            var log = new GerarLog();
            try
            {
                log.GravarLog("Preparando impresso");
                // The ticket is built before the printer check, so layout failures are reported
                // the same way as a missing printer.
                var impresso = CriarImpressoPedido(itens.Select(x => x).ToList(), pedidoMobileDto, ambientesProducao, ambiente);

                // itens is a non-empty group, so FirstOrDefault yields an item whose reference
                // names the missing printer.
                if (impressora == null)
                    throw new Exception($"Impressora não encontrada {itens.FirstOrDefault().ImpressoraReferencia}");

                // A printer record with no Caminho is skipped silently: nothing is printed,
                // nothing is logged and no error is recorded.
                if (impressora.Caminho.IsNullOrEmpty())
                    return;

                // A configuration flag chooses the highlighted printing call over the normal one;
                // both take the device path and the printer's paper advance.
                if (DadosSistema.ConfiguracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor)
                    _impressoraNaoFiscalService.ImprimirComDestaque(impresso, impressora.Caminho, impressora.AvancoPapel);
                else
                    _impressoraNaoFiscalService.Imprimir(impresso, impressora.Caminho, impressora.AvancoPapel);

                log.GravarLog($"Impresso enviado para: {impressora.Caminho}");

                // Every printed line is also written to the log after the target path, giving a
                // copy of the ticket.
                foreach (var linha in impresso)
                {
                    log.GravarLog(linha);
                }

                log.GravarLog("Fim do impresso");
            }
            catch (Exception ex)
            {
                log.GravarLog($"Erro ao preparar impressão: {ex.Message}");
                erros.Add($"{ambiente}: {ex.Message}");
            }
        }

        /// <summary>
        /// Prints the bill check inside a started task. Items are merged when configured, and
        /// totals are computed over non-cancelled items only. Lines are built top to bottom:
        /// company and table title, consumer, waiters, Senha, column header, items, a footer with
        /// totals and credits, the per-person split and a timestamp. Errors are logged and
        /// rethrown, which faults the task the route awaits.
        /// </summary>
        private Task ImprimirContaAsync(ContaMobileDto conta)
        {
            return Task.Factory.StartNew(() => {

                try
                {
                    var comandas = conta.Itens;
                    // Same width rule as CriarImpressoPedido: 58 mm paper gives 32 columns,
                    // anything else 42.
                    int caracteres = (DadosSistema.TamanhoBobina == TamanhoBobina.Largura58mm) ? 32 : 42;

                    IEnumerable<ItemMesaContaMobileDto> itensDaConta;
                    // With AgruparItensConferenciaMesaContaCliente on, items without add-ons are
                    // merged by code, description, unit price, cancel state, table numbers,
                    // product reference and unit. For example, two entries of the same dish with
                    // quantities 1 and 2 become one line of 3. A null ConfiguracaoDto counts as
                    // off.
                    if (DadosSistema.ConfiguracaoDto?.Saida.AgruparItensConferenciaMesaContaCliente.Valor ?? false)
                    {
                        // Cancelled and non-cancelled entries stay apart because Cancelado is part
                        // of the key; Situacao comes from the group's first entry, DataHora from
                        // its last, and ValorComissao is summed together with the quantities.
                        var itens = comandas.Where(x => !x.Adicionais.Any()).GroupBy(g => new { g.Codigo, g.Descricao, g.ValorUnitario, g.Cancelado, g.NumeroMesaConta, g.ProdutoServicoEmpresaReferencia, g.NumeroMesaContaOrigem, g.Unidade })
                                                                    .Select(s =>
                                                                    {
                                                                        // The merged item sets only the fields listed here,
                                                                        // so fields such as PessoaNome, GarcomNome or Frete
                                                                        // are not set on it; since this group holds only
                                                                        // items without add-ons, the copied Adicionais list
                                                                        // is empty.
                                                                        return new ItemMesaContaMobileDto
                                                                        {
                                                                            Codigo = s.Key.Codigo,
                                                                            Descricao = s.Key.Descricao,
                                                                            ValorUnitario = s.Key.ValorUnitario,
                                                                            Cancelado = s.Key.Cancelado,
                                                                            NumeroMesaConta = s.Key.NumeroMesaConta,
                                                                            ProdutoServicoEmpresaReferencia = s.Key.ProdutoServicoEmpresaReferencia,
                                                                            NumeroMesaContaOrigem = s.Key.NumeroMesaContaOrigem,
                                                                            Quantidade = s.Sum(item => item.Quantidade),
                                                                            Situacao = s.FirstOrDefault().Situacao,
                                                                            DataHora = s.LastOrDefault().DataHora,
                                                                            NumeroMesa = 0,
                                                                            Unidade = s.Key.Unidade,
                                                                            ValorComissao = s.Sum(x => x.ValorComissao),
                                                                            Adicionais = s.FirstOrDefault().Adicionais.Select(adicional => new ItemMesaContaAdicionalDto
                                                                            {
                                                                                Quantidade = adicional.Quantidade,
                                                                                PrecoUnitario = adicional.PrecoUnitario,
                                                                                DescricaoTela = adicional.DescricaoTela
                                                                            }).ToList(),
                                                                        };
                                                                    }).ToListEmptyWhenNull();

                        // Items with add-ons are never merged: each is copied one to one with the
                        // same field set and appended after all merged lines.
                        var itensComAdicionais = comandas.Where(x => x.Adicionais.Any()).Select(s =>
                            {
                                return new ItemMesaContaMobileDto
                                {
                                    Codigo = s.Codigo,
                                    Descricao = s.Descricao,
                                    ValorUnitario = s.ValorUnitario,
                                    Cancelado = s.Cancelado,
                                    NumeroMesaConta = s.NumeroMesaConta,
                                    ProdutoServicoEmpresaReferencia = s.ProdutoServicoEmpresaReferencia,
                                    NumeroMesaContaOrigem = s.NumeroMesaContaOrigem,
                                    Quantidade = s.Quantidade,
                                    Situacao = s.Situacao,
                                    DataHora = s.DataHora,
                                    NumeroMesa = 0,
                                    Unidade = s.Unidade,
                                    ValorComissao = s.ValorComissao,
                                    Adicionais = s.Adicionais.Select(adicional => new ItemMesaContaAdicionalDto
                                    {
                                        Quantidade = adicional.Quantidade,
                                        PrecoUnitario = adicional.PrecoUnitario,
                                        DescricaoTela = adicional.DescricaoTela
                                    }).ToList(),
                                };
                            });


                        itens.AddRange(itensComAdicionais.ToListEmptyWhenNull());

                        itensDaConta = itens;
                    }
                    else
                    {
                        itensDaConta = comandas;
                    }

                    // Waiter names come from the original comandas, not the merged copies, and are
                    // later joined with "/"; when every name is null the joined text is empty and
                    // the waiter block is left out.
                    var garcons = comandas.Select(item => item.GarcomNome).Distinct().ToListEmptyWhenNull();
                    // Header fields are taken from the first item of itensDaConta, which is a
                    // merged copy when grouping is on; an empty item list makes FirstOrDefault
                    // return null, and the member access then throws into the catch below.
                    var numeroMesaConta = itensDaConta.FirstOrDefault().NumeroMesaConta;
                    var nomeCliente = itensDaConta.FirstOrDefault().PessoaNome;
                    var celularCliente = itensDaConta.FirstOrDefault().PessoaCelular;
                    var cpfCliente = itensDaConta.FirstOrDefault().PessoaCpf;
                    // Every total skips cancelled items; totalGeral leaves out the delivery fee
                    // and credits and is used only for the per-person split.
                    var totalComissao = itensDaConta.Where(i => !i.Cancelado).Sum(i => i.ValorComissao);
                    var total = itensDaConta.Where(i => !i.Cancelado).Sum(i => i.TotalBruto);
                    var totalAdicionais = itensDaConta.Where(i => !i.Cancelado).Sum(i => i.TotalAdicionais);
                    var taxaEntrega = itensDaConta.Where(i => !i.Cancelado).Sum(i => i.Frete);
                    var totalGeral = total + totalComissao + totalAdicionais;
                    List<string> linhas = new List<string>();
                    AdicionarTituloImpressoConferencia(caracteres, numeroMesaConta, linhas);
                    AdicionarConsumidorImpressoConferencia(caracteres, nomeCliente, celularCliente, cpfCliente, linhas);
                    AdicionarGarcomImpressoConferencia(caracteres, string.Join("/", garcons), linhas);
                    AdicionarSenhaImpressoPedido(caracteres, conta.Senha, linhas);
                    AdicionarCabecalhoItensImpressoraConferencia(caracteres, linhas);
                    foreach (var item in itensDaConta)
                    {
                        AdicionarItemImpressoConferencia(caracteres, linhas, item);
                        AdicionarItensAdicionaisImpressoConferencia(caracteres, linhas, item);

                        if (item.Cancelado)
                        {
                            linhas.Add("*** CANCELADO ***");
                        }

                        if (item.NumeroMesaContaOrigem > 0)
                        {
                            linhas.Add($"TRANSF. {DadosSistema.TipoRestaurante?.ToUpper()} {item.NumeroMesaContaOrigem}");
                        }

                        linhas.Add("".PadRight(caracteres, '-'));
                    }

                    // Unused credits for the table are fetched synchronously through .Result on
                    // the restaurant service channel, keyed by the first original item's
                    // NumeroMesaConta; a null answer counts as zero.
                    var dadosCreditos = DadosSistema.GetService().Canal<IRestauranteModuleService, Task<IEnumerable<MesaContaCreditoDto>>>(x =>
                                x.ObterMesaContaCreditoNaoUtilizado(new List<long>() { comandas.FirstOrDefault().NumeroMesaConta }, false)).Result;

                    var valorCreditosJaAdicionados = dadosCreditos == null ? 0 : dadosCreditos.Sum(x => x.Valor);

                    // The footer receives the couvert value from configuration, not from the
                    // items.
                    AdicionarRodapeImpressoConferencia(caracteres, totalComissao, total, totalAdicionais, valorCreditosJaAdicionados, linhas, taxaEntrega, DadosSistema.ConfiguracaoDto.Saida.CouvertArtistico.Valor);
                    AdicionarInformacaoDivisaoContaImpressoConferencia(conta, caracteres, totalGeral, linhas);
                    linhas.Add($"Gerado em {DateTime.Now:dd/MM/yyyy HH:mm}".PadLeft(caracteres));
                    // Printed through the Imprimir overload that takes only the lines, unlike
                    // production tickets, which go to a printer path.
                    _impressoraNaoFiscalService.Imprimir(linhas);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Erro ao imprimir conta do Restaurante Mobile", ex);
                    throw;
                }
            });
        }

        /// <summary>
        /// Adds one upper-cased "SEM ..." line for each removed component; a null list adds
        /// nothing.
        /// </summary>
        private static void AdicionarInformacaoComponentesRemovidos(List<string> linhas, ItemMesaContaMobileDto item)
        {
            if (item.ComponentesRemovidos.IsNotNull())
            {
                linhas.AddRange(item.ComponentesRemovidos.Select(componenteRemovido => $"Sem {componenteRemovido.ProdutoDescricao}".ToUpper()));
            }
        }

        /// <summary>
        /// Appends the split section only when there is more than one person; for example, a total
        /// of 120.00 split by 4 prints a per-person value of 30.00. A NumeroPessoas of 1 or less,
        /// including the fixed 1 from the v1 route, adds nothing.
        /// </summary>
        private static void AdicionarInformacaoDivisaoContaImpressoConferencia(ContaMobileDto conta, int caracteres, decimal total, ICollection<string> impresso)
        {
            if (conta.NumeroPessoas <= 1)
            {
                return;
            }

            impresso.Add($"Conta dividida por {conta.NumeroPessoas} pessoas");
            impresso.Add($"Valor por pessoa: {(total / conta.NumeroPessoas).ArredondarParaDuasCasasDecimais():c2}");
            impresso.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// VALOR DO CONSUMO is always printed; each extra line appears only when its value is
        /// positive, and VALOR A PAGAR only when at least one of them is. Example: consumption 100,
        /// add-ons 5, service fee 10, delivery 8 and credits 20 give 100 + 10 + 5 + 8 - 20 = 103;
        /// the couvert is listed but is not part of that sum.
        /// </summary>
        private static void AdicionarRodapeImpressoConferencia(int caracteres, decimal totalComissao, decimal total, decimal totalAdicionais, decimal valorCreditosJaAdicionados, ICollection<string> impresso, decimal taxaEntrega, decimal couvertArtistico)
        {
            impresso.Add("VALOR DO CONSUMO: R$ " + total.ToString("n2"));

            if (totalAdicionais > 0)
            {
                impresso.Add($"ADICIONAIS: {totalAdicionais:c2}");
            }

            if (totalComissao > 0)
            {
                impresso.Add($"TAXA DE SERVICO: {totalComissao:c2}");
            }

            if (valorCreditosJaAdicionados > 0)
            {
                impresso.Add($"CREDITOS ADICIONADOS: {valorCreditosJaAdicionados:c2}");
            }

            if (taxaEntrega > 0)
            {
                impresso.Add($"TAXA DE ENTREGA: {taxaEntrega:c2}");
            }
            if (couvertArtistico > 0)
            {
                impresso.Add($"COUVERT ARTÍSTICO: {couvertArtistico:c2}");
            }

            if (totalComissao > 0 || totalAdicionais > 0 || valorCreditosJaAdicionados > 0 || taxaEntrega > 0 || couvertArtistico > 0)
            {
                impresso.Add($"VALOR A PAGAR: {(total + totalComissao + totalAdicionais + taxaEntrega - valorCreditosJaAdicionados):c2}");
            }

            // An optional configured footer message is printed upper-cased after a separator.
            if (!DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeConferenciaMesaConta.Valor.IsNullOrEmpty())
            {
                impresso.Add("".PadRight(caracteres, '-'));
                impresso.Add(DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeConferenciaMesaConta.Valor.ToUpper());
            }

            impresso.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// Lists the add-ons of a non-cancelled item, with each add-on's total at the right: the
        /// "+" description is cut by CopiarTexto and padded to the width left after the total.
        /// Cancelled items show none of their add-ons.
        /// </summary>
        private static void AdicionarItensAdicionaisImpressoConferencia(int caracteres, ICollection<string> impresso, ItemMesaContaMobileDto item)
        {
            if (item.Cancelado)
            {
                return;
            }

            foreach (var adicional in item.Adicionais)
            {
                var total = $"{adicional.ObterTotal(item.Quantidade):c2}";
                var descricao = $"+{adicional.DescricaoTela.CopiarTexto(caracteres - total.Length)}".PadRight(caracteres - total.Length);
                impresso.Add($"{descricao}{total}");
            }

            // After the add-ons, the item's overall Total is printed right-aligned on its own
            // line.
            if (item.Adicionais.Any())
            {
                impresso.Add($"{item.Total:c2}".PadLeft(caracteres, ' '));
            }
        }

        /// <summary>
        /// Puts time, code and description on the left and "qty unit x price = total" on the right
        /// of one line when both fit in caracteres; otherwise the description is cut to the width
        /// and the values go right-aligned on the next line.
        /// </summary>
        private static void AdicionarItemImpressoConferencia(int caracteres, ICollection<string> impresso, ItemMesaContaMobileDto item)
        {
            var valorAcompanhamento = $"{item.Quantidade:0.###} {item.Unidade} x {item.ValorUnitario:c2} = {item.TotalBruto:c2}";
            var codigoDescricao = $"{item.DataHora.TryToDateTime().FormatarHora(FormatoHora.Hora24HorasHHmm)} - {item.Codigo} - {item.Descricao}";

            if (valorAcompanhamento.Length + codigoDescricao.Length <= caracteres)
            {
                impresso.Add($"{codigoDescricao.PadRight(caracteres - valorAcompanhamento.Length)}{valorAcompanhamento}");
                return;
            }

            impresso.Add(codigoDescricao.CopiarTexto(caracteres));
            impresso.Add(valorAcompanhamento.PadLeft(caracteres, ' '));
        }

        /// <summary>
        /// The header pieces are 25 and 24 characters, 49 in all, so at 32 or 42 columns the check
        /// fails and the two-line form is used, with the value columns right-aligned on the second
        /// line.
        /// </summary>
        private static void AdicionarCabecalhoItensImpressoraConferencia(int caracteres, ICollection<string> impresso)
        {
            var codigoDescricao = "HORA - CODIGO - DESCRICAO".PadRight(caracteres - "QTD   VL UNIT   VL FINAL".Length, ' ');

            if (codigoDescricao.Length + "QTD   VL UNIT   VL FINAL".Length <= caracteres)
            {
                impresso.Add($"{codigoDescricao}{"QTD   VL UNIT   VL FINAL"}");
            }
            else
            {
                impresso.Add(codigoDescricao);
                impresso.Add("QTD   VL UNIT   VL FINAL".PadLeft(caracteres, ' '));
            }

            impresso.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// Prints the waiter block only when the joined names are non-empty, with accents removed.
        /// </summary>
        private static void AdicionarGarcomImpressoConferencia(int caracteres, string garcons, ICollection<string> impresso)
        {
            if (string.IsNullOrEmpty(garcons))
            {
                return;
            }

            impresso.Add("GARÇOM");
            impresso.Add(garcons.RemoverAcentos());
            impresso.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// The consumer block needs a name; CPF and mobile number follow only when present, CPF
        /// first.
        /// </summary>
        private static void AdicionarConsumidorImpressoConferencia(int caracteres, string nomeCliente, string celularCliente, string cpfCliente, ICollection<string> impresso)
        {
            if (string.IsNullOrEmpty(nomeCliente))
            {
                return;
            }

            impresso.Add("CONSUMIDOR");
            impresso.Add(nomeCliente.RemoverAcentos());

            if (!string.IsNullOrEmpty(cpfCliente))
            {
                impresso.Add(cpfCliente);
            }

            if (!string.IsNullOrEmpty(celularCliente))
            {
                impresso.Add(celularCliente);
            }

            impresso.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// Title block: company name and formatted CPF/CNPJ, then the conference title and the
        /// table number, both labelled with TipoRestaurante in upper case.
        /// </summary>
        private static void AdicionarTituloImpressoConferencia(int caracteres, long numeroMesaConta, ICollection<string> impresso)
        {
            impresso.Add(DadosSistema.EmpresaLogada?.Nome);
            impresso.Add(DadosSistema.EmpresaLogada.CpfCnpjFormatado);
            impresso.Add("".PadRight(caracteres, '-'));
            impresso.Add($"CONFERENCIA DE {DadosSistema.TipoRestaurante?.ToUpper()}");
            impresso.Add($"REFERENTE A {DadosSistema.TipoRestaurante?.ToUpper()} {numeroMesaConta}");
            impresso.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// Builds the lines of one production ticket for a printer group. Delivery and
        /// full-cancellation banners both open and close the ticket. Between them come the optional
        /// production area header, the table header, user, Senha, column titles and one block per
        /// item, in reverse order of the group.
        /// </summary>
        private IEnumerable<string> CriarImpressoPedido(IEnumerable<ItemMesaContaMobileDto> itens, PedidoMobileDto pedidoMobileDto, string ambientesProducao, string ambiente)
        {
            int caracteres = (DadosSistema.TamanhoBobina == TamanhoBobina.Largura58mm) ? 32 : 42;
            var linhas = new List<string>();
            // Table number, delivery flag and delivery header are read from the group's first item
            // only.
            var numeroMesa = itens.FirstOrDefault().NumeroMesa;
            var tipoRestaurante = DadosSistema.TipoRestaurante.ToUpper();

            AdicionarInformacaoDeliveryImpressoPedido(itens.FirstOrDefault().CriadoPeloDelivery, caracteres, linhas, itens.FirstOrDefault().CabecalhoImpressoCriadoPeloDelivery);
            AdicionarInformacaoCancelamentoImpressoPedido(itens, caracteres, linhas);

            // The production area block appears only when
            // ImprimirDescricaoAmbienteImpressoAmbienteDeProducao is enabled.
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDescricaoAmbienteImpressoAmbienteDeProducao.Valor)
            {
                AdicionarInformacaoAmbienteProducao(ambientesProducao, ambiente, caracteres, linhas);
            }

            AdicionarCabecalhoImpressoPedido(itens, linhas, numeroMesa, tipoRestaurante, caracteres);
            AdicionarInformacaoUsuarioImpressoPedido(pedidoMobileDto, caracteres, linhas);
            AdicionarSenhaImpressoPedido(caracteres, pedidoMobileDto.Senha, linhas);
            AdicionarTituloItensImpressoPedido(caracteres, linhas);

            // Each item block holds the cancel banner, name and quantity, removed components,
            // add-ons, notes and order summary, then the waiter when GarcomReferencia is set, then
            // a separator.
            foreach (var item in itens.Reverse())
            {
                AdicionarInformacaoItemCanceladoImpressoPedido(caracteres, linhas, item);
                AdicionarInformacaoItemImpressoPedido(caracteres, linhas, item);
                AdicionarInformacaoComponentesRemovidos(linhas, item);
                AdicionarAdicionaisImpressoPedido(linhas, item);
                AdicionarObservacoesImpressoPedido(linhas, item);
                AdicionarResumoPedidoImpresso(linhas, item);

                if (!string.IsNullOrEmpty(item.GarcomReferencia))
                {
                    linhas.Add($"GARCOM: {item.GarcomNome.RemoverAcentos()}");
                }

                linhas.Add("".PadRight(caracteres, '-'));
            }

            AdicionarRodapeImpressoPedido(itens, caracteres, linhas);
            AdicionarInformacaoCancelamentoImpressoPedido(itens, caracteres, linhas);
            AdicionarInformacaoDeliveryImpressoPedido(itens.FirstOrDefault().CriadoPeloDelivery, caracteres, linhas, itens.FirstOrDefault().CabecalhoImpressoCriadoPeloDelivery);

            return linhas;
        }
        #endregion Metodos Privados

        #region Metodos Estaticos 
        /// <summary>
        /// When any item is cancelled and not yet printed, cancelled quantities are counted too;
        /// otherwise only non-cancelled quantities are summed. A second line shows date and time
        /// with seconds.
        /// </summary>
        private static void AdicionarRodapeImpressoPedido(IEnumerable<ItemMesaContaMobileDto> itens, int caracteres, ICollection<string> linhas)
        {
            linhas.Add(itens.Any(item => !item.Impresso && item.Cancelado)
                           ? $"Soma da qtde de itens: {itens.Sum(x => x.Quantidade)}"
                           : $"Soma da qtde de itens: {itens.Where(x => !x.Cancelado).Sum(x => x.Quantidade)}");
            linhas.Add($"{DateTime.Now:dd/MM/yyyy HH:mm:ss}");
            linhas.Add("".PadRight(caracteres, '-'));
        }

        private static void AdicionarResumoPedidoImpresso(ICollection<string> linhas, ItemMesaContaMobileDto item)
        {
            if (!item.ResumoPedido.IsNullOrEmpty())
            {
                linhas.Add(item.ResumoPedido);
            }
        }

        /// <summary>
        /// Notes for items with a positive NumeroMesaContaPedirMenu are printed as they are, and
        /// all others get a "-- " prefix; accents are removed in both cases.
        /// </summary>
        private static void AdicionarObservacoesImpressoPedido(List<string> linhas, ItemMesaContaMobileDto item)
        {
            if (item.NumeroMesaContaPedirMenu > 0)
            {
                linhas.AddRange(item.Observacoes.Select(observacaoItem => $"{observacaoItem.RemoverAcentos()}"));
            }
            else
            {
                linhas.AddRange(item.Observacoes.Select(observacaoItem => $"-- {observacaoItem.RemoverAcentos()}"));
            }
        }

        /// <summary>
        /// Each add-on prints its upper-cased group name when it has one, then "+ 2x name", with up
        /// to three decimals of quantity.
        /// </summary>
        private static void AdicionarAdicionaisImpressoPedido(List<string> linhas, ItemMesaContaMobileDto item)
        {
            foreach (var adicional in item.Adicionais)
            {
                if (!adicional.DescricaoGrupo.IsNullOrEmpty())
                {
                    linhas.Add($"{adicional.DescricaoGrupo.ToUpper()}");
                }

                linhas.Add($"+ {adicional.Quantidade:0.###}x {adicional.DescricaoTela}");
            }
        }

        /// <summary>
        /// One-character prefix placed at the start of selected lines (item name, CANCELADO,
        /// CANCELAMENTO and SENHA) and sent to the printer service with them.
        /// </summary>
        public const string MarcadorNegrito = "\u0002";
        /// <summary>
        /// Splits "code - description" (or only the description, by configuration) into parts of
        /// caracteres - 5. The first part is padded to that size, followed by the quantity
        /// right-aligned in 5 columns (37 + 5 = 42), and prefixed with MarcadorNegrito. Further
        /// parts go on their own lines with leading spaces trimmed.
        /// </summary>
        private static void AdicionarInformacaoItemImpressoPedido(int caracteres, ICollection<string> linhas, ItemMesaContaMobileDto item)
        {
            var quantidade = $"{item.Quantidade:0.###}";
            var strings = DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor
                          ? $"{item.Codigo} - {item.Descricao}".SplitInParts(caracteres - 5).ToListEmptyWhenNull()
                          : $"{item.Descricao}".SplitInParts(caracteres - 5).ToListEmptyWhenNull();

            for (int j = 0; j < strings.Count; j++)
            {
                linhas.Add(j == 0 ? $"{MarcadorNegrito}{strings[j].PadRight(caracteres - 5)}{quantidade.PadLeft(5)}" : $"{strings[j].TrimStart()}");
            }
        }

        /// <summary>
        /// Draws a three-line '#' banner for delivery orders, using "DELIVERY - ENTREGA" when no
        /// header is given. Each side gets (caracteres - (text + 2)) / 2 hashes, so at 42 columns
        /// the 18-character default gives 11 + 1 + 18 + 1 + 11 = 42. A 19-character text gives 10
        /// per side, 41 in all, so one '#' is appended. Text longer than caracteres - 2 gets no
        /// hashes.
        /// </summary>
        private static void AdicionarInformacaoDeliveryImpressoPedido(bool delivery, int caracteres, ICollection<string> linhas, string cabecalhoImpressoCriadoPeloDelivery)
        {
            if (!delivery)
            {
                return;
            }

            if (cabecalhoImpressoCriadoPeloDelivery.IsNullOrEmpty())
            {
                cabecalhoImpressoCriadoPeloDelivery = "DELIVERY - ENTREGA";
            }

            var tam = (caracteres - (cabecalhoImpressoCriadoPeloDelivery.Length + 2)) / 2;
            var inicio = "".PadLeft((tam < 0) ? 0 : tam, '#');
            var fim = "".PadRight((tam < 0) ? 0 : tam, '#');
            var mensagem = $"{inicio} {cabecalhoImpressoCriadoPeloDelivery} {fim}".Length < caracteres ? $"{inicio} {cabecalhoImpressoCriadoPeloDelivery} {fim}#" : $"{inicio} {cabecalhoImpressoCriadoPeloDelivery} {fim}";//formanta a mensagem do texto central para impressão dos hashs

            linhas.Add("".PadRight(caracteres, '#'));
            linhas.Add(mensagem);
            linhas.Add("".PadRight(caracteres, '#'));
        }

        /// <summary>
        /// Banner for a cancelled item: the 11-character " CANCELADO " with (caracteres - 11) / 2
        /// hashes on each side, e.g. 15 + 11 + 15 = 41 at 42 columns.
        /// </summary>
        private static void AdicionarInformacaoItemCanceladoImpressoPedido(int caracteres, ICollection<string> linhas, ItemMesaContaMobileDto item)
        {
            if (!item.Cancelado)
            {
                return;
            }

            var inicio = "".PadLeft((caracteres - 11) / 2, '#');
            var fim = "".PadRight((caracteres - 11) / 2, '#');
            linhas.Add($"{MarcadorNegrito}{inicio} CANCELADO {fim}");
        }

        /// <summary>
        /// The title is padded to caracteres - 3 so that "QTD" ends at the right edge, above the
        /// quantities.
        /// </summary>
        private static void AdicionarTituloItensImpressoPedido(int caracteres, ICollection<string> linhas)
        {
            var codigoDescricao = DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor ? "CODIGO - DESCRICAO".PadRight(caracteres - "QTD".Length, ' ') : "DESCRICAO".PadRight(caracteres - "QTD".Length, ' ');
            linhas.Add($"{codigoDescricao}{"QTD"}");
            linhas.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// Centers the printer description between dashes: at 42 columns a 7-letter name gives
        /// totAmb 35, so 17 dashes, the name between spaces, then 16 dashes, 42 in all. The "i/N -
        /// descriptions" text follows on its own line between separators.
        /// </summary>
        private static void AdicionarInformacaoAmbienteProducao(string ambientesToText, string ambiente, int caracteres, ICollection<string> linhas)
        {
            var totAmb = caracteres - ambiente.Length;
            var inicio = "".PadLeft((totAmb - 1) / 2, '-');
            var fim = "".PadRight((totAmb - 2) / 2, '-');
            linhas.Add("".PadRight(caracteres, '-'));
            linhas.Add($"{inicio} {ambiente.ToUpper()} {fim}");
            linhas.Add("".PadRight(caracteres, '-'));
            linhas.Add($"{ambientesToText.ToUpper()}");
            linhas.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// Title priority: the self-service title when set, otherwise TipoRestaurante with
        /// NumeroMesaConta when that is positive, otherwise "IMPRESSO PEDIDO". The table line
        /// appears only in Mesa mode with a positive number, labelled MESA or QUARTO by
        /// IsRestaurante.
        /// </summary>
        private static void AdicionarCabecalhoImpressoPedido(IEnumerable<ItemMesaContaMobileDto> itens, ICollection<string> linhas, int numeroMesa, string tipoRestaurante, int caracteres)
        {
            linhas.Add(itens.FirstOrDefault().TituloAutoAtendimento.IsNullOrEmpty()
                           ? (itens.FirstOrDefault().NumeroMesaConta > 0 ? $"IMPRESSO {tipoRestaurante}: {itens.FirstOrDefault().NumeroMesaConta}" : "IMPRESSO PEDIDO")
                           : $"IMPRESSO {itens.FirstOrDefault().TituloAutoAtendimento.ToUpper()}");

            if (DadosSistema.TipoMesaConta == TipoMesaContaCliente.Mesa && numeroMesa > 0)
            {
                linhas.Add(DadosSistema.IsRestaurante ? $"MESA: {numeroMesa}" : $"QUARTO: {numeroMesa}");
            }

            var item = itens.FirstOrDefault();
            if (item.IsNotNull() && !string.IsNullOrEmpty(item.PessoaNome))
            {
                linhas.Add($"PESSOA: {item.PessoaNome}");
            }

            linhas.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// Prints the CANCELAMENTO banner only when every item in the group is cancelled and not
        /// yet printed; " CANCELAMENTO " is 14 characters, so at 42 columns 14 + 14 + 14 fills the
        /// line.
        /// </summary>
        private static void AdicionarInformacaoCancelamentoImpressoPedido(IEnumerable<ItemMesaContaMobileDto> itens, int caracteres, ICollection<string> linhas)
        {
            if (!itens.All(item => !item.Impresso && item.Cancelado))
            {
                return;
            }

            var inicio = "".PadLeft((caracteres - 14) / 2, '#');
            var fim = "".PadRight((caracteres - 14) / 2, '#');
            linhas.Add("".PadRight(caracteres, '#'));
            linhas.Add($"{MarcadorNegrito}{inicio} CANCELAMENTO {fim}");
            linhas.Add("".PadRight(caracteres, '#'));
        }

        /// <summary>
        /// The user line appears only when NomeUsuario is set, which the v1 order route never does.
        /// </summary>
        private static void AdicionarInformacaoUsuarioImpressoPedido(PedidoMobileDto pedidoMobile, int caracteres, ICollection<string> linhas)
        {
            if (string.IsNullOrEmpty(pedidoMobile.NomeUsuario))
            {
                return;
            }

            linhas.Add($"Usuário: {pedidoMobile.NomeUsuario}");
            linhas.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// A Senha of zero prints nothing; any other value gives a marked "SENHA:" line and a
        /// separator, on both tickets and the bill check.
        /// </summary>
        private static void AdicionarSenhaImpressoPedido(int caracteres, int senha, ICollection<string> linhas)
        {
            if (senha == 0)
            {
                return;
            }

            linhas.Add($"{MarcadorNegrito}SENHA: {senha}");
            linhas.Add("".PadRight(caracteres, '-'));
        }
        #endregion Metodos Estaticos
    }
}
