/*
 * Builds the printable text of the point-of-sale management reports: a store-credit slip, an
 * installment agreement, a list of serial numbers sold, a digital-wallet receipt and a
 * gift-voucher slip, plus the data object for an installment booklet. Each method first checks its
 * input and returns an empty sequence, or null for the booklet, when there is nothing to print.
 * Most methods then pick one of two layouts by reading DadosSistema.TamanhoBobina together with
 * the isEcf flag: a 32-column layout for the smaller paper roll on a non-ECF printer, and a
 * 39-column layout otherwise. The two slip methods return plain strings, while the others return
 * IDadoEmissor items, which can be text, a blank line or a barcode. The class keeps no fields, so
 * each call builds a new list from its arguments and from the shared DadosSistema values (roll
 * size, logged-in user name, logged-in company).
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Infraestrutura.Reports.Interfaces;
using Otus.Infraestrutura.Reports.Models;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Stateless report builders. Callers take the returned lines or items and pass them to the
    /// printer-side code, and every call reads the current DadosSistema settings at the moment it
    /// runs.
    /// </summary>
    public static class RelatoriosEmissor
    {
        /// <summary>
        /// Builds a store-credit slip in two copies, one for the customer and one for the
        /// establishment, separated by a cut line. Both copies show the document number, the amount
        /// and the amount in words. Only the customer copy carries the disclaimer paragraph.
        /// </summary>
        public static IEnumerable<string> RetornarRelatorioGerencialContraVale(long numeroDocumento, decimal valor, bool isEcf)
        {
            // Only an amount of exactly zero leads to an empty result. Negative amounts are not
            // filtered here and are printed as given.
            if (valor == 0)
                return Enumerable.Empty<string>();

            // The amount in words is computed once and reused in both copies, so both always
            // agree.
            string valorPorExtenso = Conversoes.DecimalPorExtenso(valor);

            List<string> dados;
            // A small roll alone does not select the narrow layout. An ECF printer always gets the
            // 39-column text, even when the configured roll is the smaller one.
            if (DadosSistema.TamanhoBobina == TamanhoBobina.BobinaMenor && !isEcf)
            {
                // Fixed lines are exactly 32 characters wide. The document number is zero-padded
                // to nine digits, so 1234 prints as 000001234 and the whole line is 29 characters
                // long. The amount uses the currency format of the current culture, so the VALOR
                // and bracketed lines vary in length.
                dados = new List<string>
                {
                    "                                ",
                    "                                ",
                    "----- PRIMEIRA VIA CLIENTE -----",
                    "                                ",
                    "       -- CONTRA VALE --        ",
                    "                                ",
                    "Sr(a). Cliente, este comprovante",
                    "vale como dinheiro para futuras ",
                    "compras em nosso estabelecimento",
                    "Nao nos responsabilizamos por   ",
                    "perda ou rasuras ao mesmo.      ",
                    "                                ",
                    $"REF AO DOC. NUMERO: {numeroDocumento:000000000}",
                    "                                ",
                    $"VALOR: {valor:C2}",
                    $"[ {valorPorExtenso} ]",
                    "                                ",
                    "                                ",
                    "                                ",
                    " ______________________________ ",
                    "RESPONSAVEL PELO ESTABELECIMENTO",
                    "                                ",
                    "                                ",
                    "                                ",
                    "---------X Corte aqui X---------",
                    "                                ",
                    "                                ",
                    "                                ",
                    "-- SEGUNDA VIA ESTABELECIMENTO -",
                    "                                ",
                    "       -- CONTRA VALE --        ",
                    "                                ",
                    "                                ",
                    $"REF AO DOC. NUMERO: {numeroDocumento:000000000}",
                    "                                ",
                    $"VALOR: {valor:C2}",
                    $"[ {valorPorExtenso} ]",
                    "                                ",
                    "                                ",
                    "                                ",
                    " ______________________________ ",
                    "RESPONSAVEL PELO ESTABELECIMENTO"
                };
            }
            else
            {
                // Wide layout with 39-character fixed lines. The document number is padded to only
                // six digits here, so 1234 prints as 001234, where the narrow layout prints
                // 000001234. A number with more than six digits prints all of them and can push
                // the line past 39 characters.
                dados = new List<string>
                {
                    "                                       ",
                    "                                       ",
                    "-------- PRIMEIRA VIA CLIENTE ---------",
                    "                                       ",
                    "          -- CONTRA VALE --            ",
                    "                                       ",
                    "Sr(a). Cliente, este comprovante vale  ",
                    "como dinheiro para futuras compras em  ",
                    "nosso estabelecimento. Nao nos         ",
                    "responsabilizamos por perda ou rasuras ",
                    "ao mesmo.                              ",
                    "                                       ",
                    $"REFERENTE AO DOCUMENTO NUMERO: {numeroDocumento:000000}",
                    "                                       ",
                    $"VALOR DO CONTRA VALE: {valor:C2}",
                    $"[ {valorPorExtenso} ]",
                    "                                       ",
                    "                                       ",
                    "                                       ",
                    "_______________________________________",
                    "   RESPONSAVEL PELO ESTABELECIMENTO    ",
                    "                                       ",
                    "                                       ",
                    "                                       ",
                    "-----------X Corte aqui X--------------",
                    "                                       ",
                    "                                       ",
                    "                                       ",
                    "----- SEGUNDA VIA ESTABELECIMENTO -----",
                    "                                       ",
                    "          -- CONTRA VALE --            ",
                    "                                       ",
                    "                                       ",
                    $"REFERENTE AO DOCUMENTO NUMERO: {numeroDocumento:000000}",
                    "                                       ",
                    $"VALOR DO CONTRA VALE: {valor:C2}",
                    $"[ {valorPorExtenso} ]",
                    "                                       ",
                    "                                       ",
                    "                                       ",
                    "_______________________________________",
                    "   RESPONSAVEL PELO ESTABELECIMENTO    "
                };
            }

            // Returns the list as a sequence. Callers that change the printed text must edit both
            // layouts, because the two copies in each are written out separately.
            return dados;
        }

        /// <summary>
        /// Builds an installment agreement. The establishment copy carries the customer data, a
        /// debt acknowledgement and a signature line. After a cut line comes the customer copy,
        /// with the same header and one coupon per installment, and each coupon ends in a barcode.
        /// </summary>
        public static IEnumerable<IDadoEmissor> RetornarRelatorioGerencialParcelamento(long numeroDocumento, 
                                                                                       System.DateTime dataInicioEmissao, 
                                                                                       int coo, 
                                                                                       ConsumidorLocal consumidor, 
                                                                                       IEnumerable<ParcelaPrazo> parcelas)
        {
            // The installments are turned into a list once. Its count, its last element and the
            // loop below all work from this same list.
            var parcs = parcelas.ToListEmptyWhenNull();

            // With no installments or no customer there is no agreement to print, so an empty
            // sequence is returned rather than a header with no data.
            if (!parcs.Any() || consumidor.IsNull())
                return Enumerable.Empty<IDadoEmissor>();

            // The total is the sum of every installment value. For example, installments of
            // 100.00, 100.00 and 50.25 give 250.25 in the "no valor a prazo" line.
            var valorTotalPrazo = parcs.Sum(x => x.Valor);

            var dados = new List<IDadoEmissor>
            {
                TextoEmissor.Criar().ComInformacao("======================================="),
                TextoEmissor.Criar().ComInformacao("   PARCELAMENTO - VIA ESTABELECIMENTO  "),
                TextoEmissor.Criar().ComInformacao("======================================="),
                TextoEmissor.Criar().ComInformacao($"Emissao: {dataInicioEmissao.FormatarData(FormatoData.DataHoraCompletoCurto)}"),
                TextoEmissor.Criar().ComInformacao($"Operador: {DadosSistema.NomeUsuario}"),
                TextoEmissor.Criar().ComInformacao($"Cliente: {consumidor.Nome.CopiarTexto(30)}")
            };
            // An address longer than 33 characters is split over three lines. The first slice is
            // 33 characters, because it follows the six-character "End.: " prefix and 6 + 33 = 39
            // fills a wide line. The next slices start at 33 and 72 with width 39, since 0 + 33 =
            // 33 and 33 + 39 = 72, so each slice begins where the previous one ended.
            if (consumidor.Endereco.Length > 33)
            {
                dados.Add(TextoEmissor.Criar().ComInformacao($"End.: {consumidor.Endereco.CopiarTexto(0, 33, true)}"));
                dados.Add(TextoEmissor.Criar().ComInformacao($"{consumidor.Endereco.CopiarTexto(33, 39, true)}"));
                dados.Add(TextoEmissor.Criar().ComInformacao($"{consumidor.Endereco.CopiarTexto(72, 39, true)}"));
            }
            else
            {
                // A short address fits on a single line after the prefix, so it is printed without
                // slicing.
                dados.Add(TextoEmissor.Criar().ComInformacao($"End.: {consumidor.Endereco}"));
            }
            dados.Add(TextoEmissor.Criar().ComInformacao($"CPF/CNPJ: {consumidor.Documento}"));

            dados.Add(TextoEmissor.Criar().ComInformacao("Reconheco a divida representada        "));
            // The document number is padded to nine digits, which matches the coupons printed
            // further down.
            dados.Add(TextoEmissor.Criar().ComInformacao($"pelo documento: {numeroDocumento:000000000}"));

            // When there is no positive COO, a blank line takes its place, so the layout keeps the
            // same number of lines with or without a fiscal coupon. The cast is needed because
            // both branches of the conditional must share the type IDadoEmissor.
            dados.Add(coo <= 0 ? (IDadoEmissor)LinhaEmBrancoEcfEmissor.Criar() : TextoEmissor.Criar().ComInformacao($"COO do cupom fiscal: {coo:000000}"));

            dados.Add(TextoEmissor.Criar().ComInformacao($"no valor a prazo de {valorTotalPrazo:C2}"));
            // The count is the number of list entries, so three installments print "dividido em 3
            // parcela(s)".
            dados.Add(TextoEmissor.Criar().ComInformacao($"dividido em {parcs.Count} parcela(s)"));
            dados.Add(LinhaEmBrancoEcfEmissor.Criar());
            dados.Add(TextoEmissor.Criar().ComInformacao("Ass.__________________________________ "));
            dados.Add(LinhaEmBrancoEcfEmissor.Criar());
            dados.Add(TextoEmissor.Criar().ComInformacao("-------------X Corte aqui X------------"));
            dados.Add(LinhaEmBrancoEcfEmissor.Criar());
            // The customer copy starts here. Its header block repeats the establishment header
            // line for line, including the address splitting, so a change to one must also be made
            // to the other.
            dados.Add(TextoEmissor.Criar().ComInformacao("======================================="));
            dados.Add(TextoEmissor.Criar().ComInformacao("       PARCELAMENTO - VIA CLIENTE      "));
            dados.Add(TextoEmissor.Criar().ComInformacao("======================================="));
            dados.Add(TextoEmissor.Criar().ComInformacao($"Emissao: {dataInicioEmissao.FormatarData(FormatoData.DataHoraCompletoCurto)}"));
            dados.Add(TextoEmissor.Criar().ComInformacao($"Operador: {DadosSistema.NomeUsuario}"));
            dados.Add(TextoEmissor.Criar().ComInformacao($"Cliente: {consumidor.Nome.CopiarTexto(30)}"));
            if (consumidor.Endereco.Length > 33)
            {
                dados.Add(TextoEmissor.Criar().ComInformacao($"End.: {consumidor.Endereco.CopiarTexto(0, 33, true)}"));
                dados.Add(TextoEmissor.Criar().ComInformacao($"{consumidor.Endereco.CopiarTexto(33, 39, true)}"));
                dados.Add(TextoEmissor.Criar().ComInformacao($"{consumidor.Endereco.CopiarTexto(72, 39, true)}"));
            }
            else
            {
                dados.Add(TextoEmissor.Criar().ComInformacao($"End.: {consumidor.Endereco}"));
            }
            dados.Add(TextoEmissor.Criar().ComInformacao($"CPF/CNPJ: {consumidor.Documento}"));
            dados.Add(TextoEmissor.Criar().ComInformacao("======================================="));
            dados.Add(LinhaEmBrancoEcfEmissor.Criar());

            // Each installment adds six items: four text lines, a barcode and a blank line. With
            // ten installments that is sixty items after the header.
            foreach (var parcela in parcs)
            {
                // The "de N" total is the Ordem of the last element in list order, not the count.
                // For orders 1, 2 and 3 the second coupon reads "Parcela 2 de 3".
                dados.Add(TextoEmissor.Criar().ComInformacao($"Parcela {parcela.Ordem} de {parcs.Last().Ordem}"));
                dados.Add(TextoEmissor.Criar().ComInformacao($"Documento: {numeroDocumento:000000000}"));
                // The "d" format prints the short date pattern of the current culture.
                dados.Add(TextoEmissor.Criar().ComInformacao($"Vencimento: {parcela.Vencimento:d}"));
                dados.Add(TextoEmissor.Criar().ComInformacao($"Valor: {parcela.Valor:C2}"));
                // The installment reference goes in as the data of a barcode item rather than as
                // text, so the printer side can render it as a scannable code.
                dados.Add(BarrasEmissor.Criar().ComInformacao($"{parcela.Referencia}"));
                dados.Add(LinhaEmBrancoEcfEmissor.Criar());
            }

            return dados;
        }

        /// <summary>
        /// Lists the serial numbers sold in a fiscal document. For each product whose stock is
        /// serial-tracked, it prints the code, a shortened description and its serials, using the
        /// same layout choice as the other reports.
        /// </summary>
        public static IEnumerable<IDadoEmissor> RetornarRelatorioGerencialSeriaisVendidos(long numeroDocumento, IEnumerable<ItemDocumentoFiscalProduto> itensDocumentoFiscalProduto, bool isEcf)
        {
            // An item is kept only when its stock is not a normal stock and, once viewed as
            // EstoqueBase, holds at least one ItemEstoqueSerial. Items with ordinary stock never
            // reach the report.
            var items = itensDocumentoFiscalProduto.Where(x => !x.Estoque.IsNormal && x.Estoque.To<EstoqueBase>().Itens.Any(i => i is ItemEstoqueSerial)).ToListEmptyWhenNull();

            // When no item qualifies, not even the title is printed.
            if (!items.Any())
                return Enumerable.Empty<IDadoEmissor>();

            List<IDadoEmissor> dados;
            if (DadosSistema.TamanhoBobina == TamanhoBobina.BobinaMenor && !isEcf)
            {
                // Narrow 32-column header. The document number is padded to nine digits in both
                // layouts.
                dados = new List<IDadoEmissor>
                {
                    TextoEmissor.Criar().ComInformacao("================================"),
                    TextoEmissor.Criar().ComInformacao("        SERIAIS VENDIDOS        "),
                    TextoEmissor.Criar().ComInformacao("================================"),
                    TextoEmissor.Criar().ComInformacao($"Documento fiscal: {numeroDocumento:000000000}")
                };
                foreach (var item in items)
                {
                    item.Estoque.ToDo<EstoqueBase>(estoque =>
                    {
                        // The serial entries are collected again from the stock being processed.
                        // The Any check stops an item from printing a block with an empty serial
                        // line.
                        var itensEstoque = estoque.Itens.OfType<ItemEstoqueSerial>().ToListEmptyWhenNull();
                        if (itensEstoque.Any())
                        {
                            dados.Add(TextoEmissor.Criar().ComInformacao("                                "));
                            dados.Add(TextoEmissor.Criar().ComInformacao($"Codigo: {item.Codigo}"));
                            // "Descricao: " is 11 characters, and 11 + 21 = 32 matches the narrow
                            // width.
                            dados.Add(TextoEmissor.Criar().ComInformacao($"Descricao: {item.Descricao.CopiarTexto(21)}"));
                            // The label is plural only when there are two or more serials.
                            var qualificador = itensEstoque.Count > 1 ? "Seriais:" : "Serial:";
                            // All serials go into one text item, joined by Environment.NewLine, so
                            // a single item can print on several lines. Serials A1 and B2 give
                            // "Seriais: A1", then "B2" on the next line.
                            dados.Add(TextoEmissor.Criar().ComInformacao($"{qualificador} {string.Join(System.Environment.NewLine, itensEstoque.Select(x => x.Codigo))}"));
                            dados.Add(TextoEmissor.Criar().ComInformacao("                                "));
                        }
                    });
                }
            }
            else
            {
                // Wide 39-column variant. It differs from the narrow one only in its padding and
                // in the description length.
                dados = new List<IDadoEmissor>
                {
                    TextoEmissor.Criar().ComInformacao("======================================="),
                    TextoEmissor.Criar().ComInformacao("            SERIAIS VENDIDOS           "),
                    TextoEmissor.Criar().ComInformacao("======================================="),
                    TextoEmissor.Criar().ComInformacao($"Documento fiscal: {numeroDocumento:000000000}")
                };
                foreach (var item in items)
                {
                    item.Estoque.ToDo<EstoqueBase>(estoque =>
                    {
                        var itensEstoque = estoque.Itens.OfType<ItemEstoqueSerial>().ToListEmptyWhenNull();
                        if (itensEstoque.Any())
                        {
                            dados.Add(TextoEmissor.Criar().ComInformacao("                                       "));
                            dados.Add(TextoEmissor.Criar().ComInformacao($"Codigo: {item.Codigo}"));
                            // 11 + 28 = 39, so the description fills the wide line exactly.
                            dados.Add(TextoEmissor.Criar().ComInformacao($"Descricao: {item.Descricao.CopiarTexto(28)}"));
                            var qualificador = itensEstoque.Count > 1 ? "Seriais:" : "Serial:";
                            dados.Add(TextoEmissor.Criar().ComInformacao($"{qualificador} {string.Join(System.Environment.NewLine, itensEstoque.Select(x => x.Codigo))}"));
                            dados.Add(TextoEmissor.Criar().ComInformacao("                                       "));
                        }
                    });
                }
            }

            return dados;
        }

        /// <summary>
        /// Builds the data object for a 40-column installment booklet rather than printable lines.
        /// It returns null, not an empty value, when there are no installments or no customer, so
        /// callers must check for null.
        /// </summary>
        public static DadosRelatorioCarne40Colunas RetornarDadosRelatorioCarne(long numeroDocumento, System.DateTime dataInicioEmissao, DadosConsumidorRelatorioCarne consumidor, IEnumerable<DadosParcelaRelatorioCarne> parcelas)
        {
            var parcs = parcelas.ToListEmptyWhenNull();

            if (!parcs.Any() || consumidor.IsNull())
                return null;

            var objCarne = new DadosRelatorioCarne40Colunas();
            // The issuer name, trade name, address and phone come from the company currently
            // logged in, not from the arguments.
            var empresa = DadosSistema.EmpresaLogada;
            objCarne.NomeEmitente = empresa.Nome;
            objCarne.FantasiaEmitente = empresa.Fantasia;
            objCarne.EnderecoEmitente = empresa.EnderecoToText;
            objCarne.TelefoneEmitente = empresa.Telefone;

            objCarne.NomeCliente = consumidor?.Nome;
            objCarne.DocumentoCliente = consumidor?.CpfCnpjFormatado;

            // The operator is the logged-in user at the time of the call, the same source the text
            // reports use.
            objCarne.NumeroDocumento     = numeroDocumento;
            objCarne.DataInicioEmissao   = dataInicioEmissao;
            objCarne.EnderecoCliente     = consumidor?.EnderecoToText;
            objCarne.Operador            = DadosSistema.NomeUsuario;
            // The items are added sorted by Ordem, whatever order the caller passed in, so orders
            // 3, 1 and 2 become booklet items 1, 2 and 3.
            foreach (var parcela in parcelas.OrderBy(x => x.Ordem))
            {
                IDadosRelatorioCarneItem40Colunas itens = new DadosRelatorioCarneItem40Colunas
                {
                    Documento = numeroDocumento.ToString(),
                    Ordem = parcela.Ordem,
                    Vencimento = parcela.Vencimento,
                    ValorParcela = parcela.Valor,
                    Referencia = parcela.Referencia
                };
                // Every installment becomes one booklet item, all carrying the same document
                // number.
                objCarne.CarneItens.Add(itens);
            }

            return objCarne;
        }

        /// <summary>
        /// Builds a digital-wallet payment receipt. When the transaction was not integrated, a
        /// boxed "NÃO INTEGRADO" banner is added under the title. It then prints the print time,
        /// the type, the description and the total.
        /// </summary>
        public static IEnumerable<IDadoEmissor> RetornarRelatorioGerencialInformacoesTransacao(InformacaoTransacaoCarteiraDigital informacaoTransacaoCarteiraDigital, bool integrado, bool isEcf)
        {
            // A null transaction gives an empty result, so nothing is printed.
            if (informacaoTransacaoCarteiraDigital.IsNull())
                return Enumerable.Empty<IDadoEmissor>();

            List<IDadoEmissor> dados;
            if (DadosSistema.TamanhoBobina == TamanhoBobina.BobinaMenor && !isEcf)
            {
                dados = new List<IDadoEmissor>
                {
                    TextoEmissor.Criar().ComInformacao("================================"),
                    TextoEmissor.Criar().ComInformacao("  COMPROVANTE CARTEIRA DIGITAL  "),
                    TextoEmissor.Criar().ComInformacao("================================")
                };

                // The banner is added only for transactions that were not integrated. Integrated
                // ones go straight from the title to the details.
                if (!integrado)
                {
                    dados.Add(TextoEmissor.Criar().ComInformacao("================================"));
                    dados.Add(TextoEmissor.Criar().ComInformacao("         NÃO INTEGRADO          "));
                    dados.Add(TextoEmissor.Criar().ComInformacao("================================"));
                }
                dados.Add(TextoEmissor.Criar().ComInformacao("                                "));
                // The timestamp is DateTime.Now at the moment the report is built, not a time
                // taken from the transaction.
                dados.Add(TextoEmissor.Criar().ComInformacao($"Data/hora impressão: {System.DateTime.Now:dd/MM/yyyy HH:mm}"));
                // In the narrow layout the type is cut to 24 characters and the description to 21.
                dados.Add(TextoEmissor.Criar().ComInformacao($"Tipo: {informacaoTransacaoCarteiraDigital.Tipo.CopiarTexto(24)}"));
                dados.Add(TextoEmissor.Criar().ComInformacao($"Descricao: {informacaoTransacaoCarteiraDigital.DescricaoDanfe.CopiarTexto(21)}"));
                dados.Add(TextoEmissor.Criar().ComInformacao($"Valor: {informacaoTransacaoCarteiraDigital.ValorTotal.FormatarCampoValor(2, 0)}"));
                dados.Add(TextoEmissor.Criar().ComInformacao("                                "));
            }
            else
            {
                dados = new List<IDadoEmissor>
                {
                    TextoEmissor.Criar().ComInformacao("======================================="),
                    TextoEmissor.Criar().ComInformacao("     COMPROVANTE CARTEIRA DIGITAL      "),
                    TextoEmissor.Criar().ComInformacao("=======================================")
                };

                // Same banner rule as the narrow layout, only wider.
                if (!integrado)
                {
                    dados.Add(TextoEmissor.Criar().ComInformacao("======================================="));
                    dados.Add(TextoEmissor.Criar().ComInformacao("             NÃO INTEGRADO             "));
                    dados.Add(TextoEmissor.Criar().ComInformacao("======================================="));
                }
                dados.Add(TextoEmissor.Criar().ComInformacao("                                       "));
                dados.Add(TextoEmissor.Criar().ComInformacao($"Data/hora impressão: {System.DateTime.Now:dd/MM/yyyy HH:mm}"));
                // In the wide layout the type is cut to 33 characters and the description to 30,
                // nine more each than in the narrow layout.
                dados.Add(TextoEmissor.Criar().ComInformacao($"Tipo: {informacaoTransacaoCarteiraDigital.Tipo.CopiarTexto(33)}"));
                dados.Add(TextoEmissor.Criar().ComInformacao($"Descricao: {informacaoTransacaoCarteiraDigital.DescricaoDanfe.CopiarTexto(30)}"));
                // The total goes through the same FormatarCampoValor call in both layouts, so only
                // the labels and cut lengths differ between them.
                dados.Add(TextoEmissor.Criar().ComInformacao($"Valor: {informacaoTransacaoCarteiraDigital.ValorTotal.FormatarCampoValor(2, 0)}"));
                dados.Add(TextoEmissor.Criar().ComInformacao("                                       "));
            }

            return dados;
        }

        /// <summary>
        /// Builds a gift-voucher credit slip with the same two-copy structure as the store-credit
        /// slip. It identifies the voucher by its code instead of by a document number.
        /// </summary>
        public static IEnumerable<string> RetornarRelatorioGerencialContraValePresente(ValePresenteDto vale, bool isEcf)
        {
            // Both a null reference and the ValePresenteDtoNull object count as "no voucher".
            // Unlike the store-credit slip there is no zero-amount check, so a voucher with value
            // zero still prints.
            if (vale.IsNull() || vale.Is<ValePresenteDtoNull>())
                return Enumerable.Empty<string>();

            // Computed once and shared by both copies.
            string valorPorExtenso = Conversoes.DecimalPorExtenso(vale.Valor);

            List<string> dados;
            // Same layout rule as the other reports: narrow only for the small roll on a non-ECF
            // printer.
            if (DadosSistema.TamanhoBobina == TamanhoBobina.BobinaMenor && !isEcf)
            {
                // The voucher code is printed as it comes, without padding, so the length of the
                // CODIGO VALE line depends on the code.
                dados = new List<string>
                {
                    "                                ",
                    "                                ",
                    "----- PRIMEIRA VIA CLIENTE -----",
                    "                                ",
                    "   -- CONTRA VALE PRESENTE --   ",
                    "                                ",
                    "Sr(a). Cliente, este comprovante",
                    "vale como dinheiro para futuras ",
                    "compras em nosso estabelecimento",
                    "Nao nos responsabilizamos por   ",
                    "perda ou rasuras ao mesmo.      ",
                    "                                ",
                    $"CODIGO VALE: {vale.Documento}",
                    "                                ",
                    $"VALOR C/VALE: {vale.Valor:C2}",
                    $"[ {valorPorExtenso} ]",
                    "                                ",
                    "                                ",
                    "                                ",
                    " ______________________________ ",
                    "RESPONSAVEL PELO ESTABELECIMENTO",
                    "                                ",
                    "                                ",
                    "                                ",
                    "---------X Corte aqui X---------",
                    "                                ",
                    "                                ",
                    "                                ",
                    "-- SEGUNDA VIA ESTABELECIMENTO -",
                    "                                ",
                    "   -- CONTRA VALE PRESENTE --   ",
                    "                                ",
                    "                                ",
                    $"CODIGO VALE: {vale.Documento}",
                    "                                ",
                    $"VALOR C/VALE: {vale.Valor:C2}",
                    $"[ {valorPorExtenso} ]",
                    "                                ",
                    "                                ",
                    "                                ",
                    " ______________________________ ",
                    "RESPONSAVEL PELO ESTABELECIMENTO"
                };
            }
            else
            {
                // Wide layout, using the longer labels "CODIGO VALE PRESENTE" and "VALOR DO CONTRA
                // VALE".
                dados = new List<string>
                {
                    "                                       ",
                    "                                       ",
                    "-------- PRIMEIRA VIA CLIENTE ---------",
                    "                                       ",
                    "      -- CONTRA VALE PRESENTE --       ",
                    "                                       ",
                    "Sr(a). Cliente, este comprovante vale  ",
                    "como dinheiro para futuras compras em  ",
                    "nosso estabelecimento. Nao nos         ",
                    "responsabilizamos por perda ou rasuras ",
                    "ao mesmo.                              ",
                    "                                       ",
                    $"CODIGO VALE PRESENTE: {vale.Documento}",
                    "                                       ",
                    $"VALOR DO CONTRA VALE: {vale.Valor:C2}",
                    $"[ {valorPorExtenso} ]",
                    "                                       ",
                    "                                       ",
                    "                                       ",
                    "_______________________________________",
                    "   RESPONSAVEL PELO ESTABELECIMENTO    ",
                    "                                       ",
                    "                                       ",
                    "                                       ",
                    "-----------X Corte aqui X--------------",
                    "                                       ",
                    "                                       ",
                    "                                       ",
                    "----- SEGUNDA VIA ESTABELECIMENTO -----",
                    "                                       ",
                    "      -- CONTRA VALE PRESENTE --       ",
                    "                                       ",
                    "                                       ",
                    $"CODIGO VALE PRESENTE: {vale.Documento}",
                    "                                       ",
                    $"VALOR DO CONTRA VALE: {vale.Valor:C2}",
                    $"[ {valorPorExtenso} ]",
                    "                                       ",
                    "                                       ",
                    "                                       ",
                    "_______________________________________",
                    "   RESPONSAVEL PELO ESTABELECIMENTO    "
                };
            }

            // Returns the list of lines for the chosen layout. The amount is shown both as
            // currency and in words in each copy.
            return dados;
        }
    }
}
