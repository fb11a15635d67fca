/*
 * Builds and prints table or account check slips and a multi-account totals slip on a non-fiscal
 * printer. ImprimirConferenciaMesaConta fetches one account's items through the service channel.
 * It passes them to GerarImpressoMesaContaCliente, which resolves waiter names through the person
 * repository, fills totals and item lines and adds unused credits. It then picks a report layout
 * by paper roll width and either previews or prints it. ImprimirTotalizacaoConferenciaMesaConta
 * sums several accounts into plain text lines and prints them directly. Both public methods show a
 * loader first, hide it in finally, and report exceptions through HelperException instead of
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.MesaContaCliente;
using MelriRa.Infrastructure.Data.Core.Interfaces;

using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Services
{
    public class ImpressaoConferenciaMesaService
    {
        /// <summary>
        /// Used only for the single-account report; the totals slip prints through
        /// DadosSistema.GetImpressoraNaoFiscalService() instead.
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Read only in GerarImpressoMesaContaCliente, to look up waiters by Id.
        /// </summary>
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;

        public ImpressaoConferenciaMesaService(IImpressoraNaoFiscalService impressoraNaoFiscalService, IRepositoryRead<Pessoa> pessoaRepositoryRead)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Prints or previews the check slip for one table or account, or shows a dialog when the
        /// account has no items.
        /// </summary>
        public void ImprimirConferenciaMesaConta(long numeroMesaConta, bool mostrarPreview)
        {
            LoaderProcessoService.MostrarLoader($"Emitindo conferência de {DadosSistema.TipoRestaurante}");

            try
            {
                // The call blocks on Result. The list is materialized once, so the Any check and
                // the report builder enumerate the same items, canceled ones included.
                var itens = DadosSistema.GetService().Canal(service => service.ObterItensParaImprimirConferenciaMesaContaEmissorNaoFiscal(numeroMesaConta)).Result.ToListEmptyWhenNull();

                if (!itens.Any())
                {
                    // With no items the account is reported as closed and nothing is printed or
                    // previewed.
                    DialogoFactory.MostrarDialogoConfirma($"{DadosSistema.TipoRestaurante} fechada", false, System.Windows.HorizontalAlignment.Center);
                }
                else
                {
                    var parametro = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametro { Titulo = "TipoRestaurante", Valor = DadosSistema.TipoRestaurante };

                    // Any roll size other than 58 mm gets the 79/80 mm layout. The builder sits
                    // inside each branch, so it runs once, only for the chosen layout.
                    IRelatorio relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.cinquentaeoitomillimeters ?
                        new ImpressoMesaContaCliente79Mm80Mm(DadosSistema.EmpresaLogada.Imagem, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) { Parametros = new Parametros { Objeto = GerarImpressoMesaContaCliente(itens, numeroMesaConta), ListaDeParametros = new List<IParametro> { parametro } } } :
                        new ImpressoMesaContaCliente56Mm57Mm58Mm(DadosSistema.EmpresaLogada.Imagem, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) { Parametros = new Parametros { Objeto = GerarImpressoMesaContaCliente(itens, numeroMesaConta), ListaDeParametros = new List<IParametro> { parametro } } };

                    if (mostrarPreview)
                    {
                        _impressoraNaoFiscalService.Preview(relatorio);
                    }
                    else
                    {
                        _impressoraNaoFiscalService.Imprimir(relatorio);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the service calls, including the exception Result raises, end here
                // and are shown, not propagated.
                HelperException.ShowLastException(ex);
            }
            finally
            {
                // Runs on every path, including the empty-account dialog, so the loader never
                // stays visible.
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Prints one plain-text slip with consumption, service charge, total and unused credits
        /// summed over every given account.
        /// </summary>
        public void ImprimirTotalizacaoConferenciaMesaConta(IEnumerable<long> numerosMesaConta, bool mostrarPreview)
        {
            LoaderProcessoService.MostrarLoader($"Emitindo totalização das conferências de {DadosSistema.TipoRestaurante}");

            try
            {
                var itens = new List<ItemMesaContaDto>();
                // One blocking service call per account, in sequence. Canceled items are dropped
                // here, so none of the sums below count them. An empty sequence leaves the total
                // at 0, so nothing prints.
                foreach (var numeroMesaConta in numerosMesaConta)
                {
                    var itensComanda = DadosSistema.GetService().Canal(service => service.ObterItensParaImprimirConferenciaMesaContaEmissorNaoFiscal(numeroMesaConta)).Result;
                    itens.AddRange(itensComanda.Where(x => !x.Cancelado));
                }

                // Credits for all accounts come from a single call; a null result counts as 0.
                var creditos = DadosSistema.GetService().Canal(service => service.ObterMesaContaCreditoNaoUtilizado(numerosMesaConta, false)).Result;
                var totalCreditos = creditos?.Sum(x => x.Valor) ?? 0;
                // Consumption is products plus additionals, e.g. items with 20 + 5 and 10 + 0 give
                // 35. The total uses each item's own Total field, so it need not equal consumption
                // plus commission.
                var totalConsumo = itens.Sum(x => x.TotalProdutos + x.TotalAdicionais);
                var totalComissao = itens.Sum(x => x.ValorComissao);
                var total = itens.Sum(x => x.Total);

                // Only a positive total produces output; a zero or negative total prints nothing
                // and shows no message.
                if (total > 0)
                {
                    // The 58 mm roll gets 32-character banner lines, other rolls 39. When there
                    // are no credits the credits line becomes an empty string, so the line count
                    // stays the same.
                    var dados = DadosSistema.TamanhoBobina == TamanhoBobina.cinquentaeoitomillimeters ? new List<string>
                    {
                        "================================",
                        "    TOTALIZACAO DAS COMANDAS    ",
                        "================================",
                        "                                ",
                        $"Consumo: {totalConsumo.FormatarCampoValor(2)}",
                        $"Taxa de serviço: {totalComissao.FormatarCampoValor(2)}",
                        $"Total : {total.FormatarCampoValor(2)}",
                        "                                ",
                        totalCreditos > 0 ? $"Créditos adicionados: {totalCreditos.FormatarCampoValor(2)}" : string.Empty,
                        "                                "
                    } : new List<string>
                    {
                        "=======================================",
                        "       TOTALIZACAO DAS COMANDAS        ",
                        "=======================================",
                        "                                       ",
                        $"Consumo: {totalConsumo.FormatarCampoValor(2)}",
                        $"Taxa de serviço: {totalComissao.FormatarCampoValor(2)}",
                        $"Total : {total.FormatarCampoValor(2)}",
                        "                                       ",
                        totalCreditos > 0 ? $"Créditos adicionados: {totalCreditos.FormatarCampoValor(2)}" : string.Empty,
                        "                                       "
                    };

                    DadosSistema.GetImpressoraNaoFiscalService().Imprimir(dados);
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private IImpressoMesaContaCliente GerarImpressoMesaContaCliente(IEnumerable<ItemMesaContaDto> itens, long numeroMesaConta)
        {
            // Waiter references from every item, canceled ones included, are parsed and
            // deduplicated. The matching people's names are later joined with "/".
            var garçons = itens.Where(x => !string.IsNullOrEmpty(x.GarcomReferencia)).Select(x => x.GarcomReferencia.TryParseReferencia()).Distinct();
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, garçons);

            // All sums skip canceled items. Additionals, delivery fee and discount are truncated
            // to two decimals; products and commission are not.
            var impressoMesaContaCliente = new ImpressoMesaContaCliente
            {
                Emitente = DadosSistema.EmpresaLogada.Fantasia,
                Cnpj = DadosSistema.EmpresaLogada.CpfCnpjFormatado,
                MesaContaCliente = numeroMesaConta,
                TotalProdutos = itens.Where(x => !x.Cancelado).Sum(i => i.TotalProdutos),
                TotalAdicionais = itens.Where(x => !x.Cancelado).Sum(i => i.TotalAdicionais).TruncarDuasCasasDecimais(),
                TotalComissao = itens.Where(x => !x.Cancelado).Sum(item => item.ValorComissao),
                Itens = new List<IImpressoMesaContaClienteItem>(),
                GarconsEnvolvidos = string.Join("/", pessoas.Select(x => x.Nome)),
                MesaQuarto = DadosSistema.IsRestaurante ? "Mesa" : "Quarto",
                MensagemRodapeConferenciaMesaConta = DadosSistema.ConfiguracaoDto.Saida?.MensagemRodapeConferenciaMesaConta?.Valor ?? string.Empty,
                TaxaEntrega = itens.Where(x => !x.Cancelado).Sum(i => i.Frete).TruncarDuasCasasDecimais(),
                Desconto = itens.Where(x => !x.Cancelado).Sum(i => i.DescontoPedirMenu).TruncarDuasCasasDecimais(),
                CouvertArtistico = DadosSistema.ConfiguracaoDto.Saida.CouvertArtistico.Valor,
            };


            // Customer name, CPF, mobile and table number each come from the first item with a
            // non-empty or positive value. If no item has one, the field is left unset.
            if (itens.Any(x => !string.IsNullOrEmpty(x.PessoaNome)))
            {
                impressoMesaContaCliente.PessoaNome = itens.FirstOrDefault(x => !string.IsNullOrEmpty(x.PessoaNome)).PessoaNome;
            }

            if (itens.Any(x => !string.IsNullOrEmpty(x.PessoaCpf)))
            {
                impressoMesaContaCliente.PessoaCpf = itens.FirstOrDefault(x => !string.IsNullOrEmpty(x.PessoaCpf)).PessoaCpf;
            }

            if (itens.Any(x => !string.IsNullOrEmpty(x.PessoaCelular)))
            {
                impressoMesaContaCliente.PessoaCelular = itens.FirstOrDefault(x => !string.IsNullOrEmpty(x.PessoaCelular)).PessoaCelular;
            }

            if (itens.Any(x => x.NumeroMesa > 0))
            {
                impressoMesaContaCliente.NumeroMesa = itens.FirstOrDefault(x => x.NumeroMesa > 0).NumeroMesa;
            }

            // When grouping is on, items without additionals merge by canceled flag, code,
            // description and unit price. For example, code 10 at 4.50 with quantities 1 and 2
            // becomes one line with quantity 3 and total 13.50. The date comes from the group's
            // last item. Canceled and active lines of the same product stay separate because the
            // flag is in the key.
            if (DadosSistema.AgruparItensConferenciaMesaContaCliente)
            {
                foreach (var item in itens.Where(x => !x.Adicionais.Any()).GroupBy(grupo => new Tuple<bool, string, string, decimal>(grupo.Cancelado, grupo.Codigo, grupo.Descricao, grupo.ValorUnitario), (key, group) => new ImpressoMesaContaClienteItem
                {
                    Cancelado = key.Item1,
                    Codigo = key.Item2,
                    Descricao = key.Item3,
                    Unitario = key.Item4,
                    Quantidade = group.Sum(a => a.Quantidade),
                    Total = group.Sum(a => (a.Quantidade * key.Item4)).TruncarDuasCasasDecimais(),
                    DataHoraInclusao = group.LastOrDefault().DataHora
                }).ToList())
                {
                    impressoMesaContaCliente.Itens.Add(item);
                }

                // Items with additionals are never merged and are appended after all grouped
                // lines, so the printed order differs from the input order.
                AdicionarItensSemAgrupamento(itens.Where(x => x.Adicionais.Any()), impressoMesaContaCliente);
            }
            else
            {
                AdicionarItensSemAgrupamento(itens, impressoMesaContaCliente);
            }

            // Unused credits for this single account; a null result gives 0.
            var creditos = DadosSistema.GetService().Canal(service => service.ObterMesaContaCreditoNaoUtilizado(new List<long> { numeroMesaConta }, false)).Result;
            impressoMesaContaCliente.TotalCreditosAdicionados = creditos != null ? creditos.Sum(x => x.Valor) : 0;

            return impressoMesaContaCliente;
        }

        /// <summary>
        /// Adds one printed line per item, canceled ones included with their flag. Each line total
        /// is quantity times unit price, truncated to two decimals.
        /// </summary>
        private static void AdicionarItensSemAgrupamento(IEnumerable<ItemMesaContaDto> itens, ImpressoMesaContaCliente impressoMesaContaCliente)
        {
            foreach (var itemImpresso in itens)
            {
                impressoMesaContaCliente.Itens.Add(
                    new ImpressoMesaContaClienteItem
                    {
                        Cancelado = itemImpresso.Cancelado,
                        Codigo = itemImpresso.Codigo,
                        Descricao = itemImpresso.Descricao,
                        Unitario = itemImpresso.ValorUnitario,
                        Quantidade = itemImpresso.Quantidade,
                        Total = (itemImpresso.Quantidade * itemImpresso.ValorUnitario).TruncarDuasCasasDecimais(),
                        DataHoraInclusao = itemImpresso.DataHora,
                        Adicionais = itemImpresso.Adicionais.Select(adicional => new ImpressoMesaContaClienteItemAdicional
                        {
                            Quantidade = adicional.Quantidade,
                            Total = (adicional.Quantidade * adicional.PrecoUnitario) * itemImpresso.Quantidade,
                            Descricao = adicional.DescricaoTela
                        })
                    });
            }
        }
    }
}
