/*
 * Builds the text lines of a 57-column bill preview (conference printout) for a table or customer
 * account, and stamps fiscal coupon data onto external requests in the background.
 * RetornarInformacoesParaEmissaoDeConta loads the company and its configuration, may merge items,
 * and sums the non-cancelled ones. It then fills one list by calling the static helpers in print
 * order: title, consumer, waiter, column header, each item with its extras, and the footer. The
 * helpers share nothing except that list and the column width. AtenderRequisicaoExterna checks the
 * emitter on the calling thread, then updates each matching request on a separate thread and logs
 * any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Classificacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Departamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DescontosAcrescimos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceiroAgg.ContasReceber;
using MelriRa.Domain.Main.Aggregates.FinanceiroAgg.FormaPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceiroAgg.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceiroAgg.Renegociacoes;
using MelriRa.Domain.Main.Aggregates.FinanceiroAgg.TituloRepasseHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.AtendimentoEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.CoberturaPisCofinsIcms;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Notas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Domain.Main.Aggregates.ProdutosServicoEmpresasAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Model.Nfe.Responses;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specifications;
using MongoDB.Bson;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfigurarMesaContaCliente;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enums;
using MelriRa.Domain.Main.Enums;
using MelriRa.Infrastructure.Crosscutting.Enum.Restaurante;
using MelriRa.Infrastructure.Crosscutting.Helper.HelperNFe;
using MelriRa.Infrastructure.Crosscutting.Helper.HelperOwin.Cookie;
using MelriRa.Infrastructure.Crosscutting.Helper.HelperReport;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.Relatorio.DataSetOrdenado;
using MelriRa.Infrastructure.Crosscutting.Report.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Emitente;
using MelriRa.Infrastructure.Crosscutting.Enum.Emitente.NFeNfCe;
using MelriRa.Infrastructure.Crosscutting.Enum.Emitente.Sat;
using MelriRa.Infrastructure.Crosscutting.Enum.TipoMesaContaCliente;
using MelriRa.Infrastructure.Crosscutting.Extensions.Advanced;
using MelriRa.Infrastructure.Crosscutting.Messages;
using MoreLinq;
using FormCliente = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfigurarMesaContaCliente.FormCliente;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {
        /// <summary>
        /// The emitter lookup runs on the caller's thread. The updates run on a thread that is
        /// started and never joined, so the caller returns before they finish and never sees their
        /// exceptions.
        /// </summary>
        private void AtenderRequisicaoExterna(string idEmpresa, long ccf, string numeroFabricacaoEcf,params long[] numeroMesasContas)
        {
    
                var emitente = _pessoaRepositoryRead.GetById(idEmpresa.TryParseReferencia()).To<Emitente>();

                // When there is no emitter, or its point of sale lists no ECF, nothing is recorded
                // and no thread is started.
                if (emitente.IsNot() || !emitente.PontoDeVenda.Ecfs.Any())
                {
                    return;
                }
            // The lambda captures the company id, CCF, manufacturing number and the array of
            // numbers, and uses them after this method has returned.
            var threadAtenderRequisicao = new Thread(() =>
            {
                try
                {
                    // The try wraps the whole loop, so an exception on one number also skips every
                    // number after it. A number with no matching request is simply skipped.
                    foreach (var numeroMesaConta in numeroMesasContas)
                    {
                        // Combines the company filter with the table/account number, so a number
                        // only matches requests of this company.
                        var specRequisicao =
                            RequisicaoExternaSpecification.PorNumeroMesaContaCliente(
                                EntityBaseEmpresaSpecification<RequisicaoExterna>.PorEmpresa(idEmpresa),
                                numeroMesaConta);

                        var requisicaoExterna = _requisicaoExternaRepositoryRead.FindOne(specRequisicao);

                        if (requisicaoExterna.IsNot())
                        {
                            continue;
                        }

                        // The coupon data are set on the loaded entity first, and only persisted
                        // by the Update that follows.
                        requisicaoExterna.AdicionarDadosCupomFiscal(ccf, numeroFabricacaoEcf);

                        _requisicaoExternaRepositoryWrite.Update(requisicaoExterna);
                    }
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Falha ao gerar requisição externa: " + ex.Message, ex);
                }
            });

            threadAtenderRequisicao.Start();
        }


        /// <summary>
        /// Returns the printout as an ordered list of lines, each at most 57 characters where the
        /// helpers pad or truncate. Credits already added are subtracted in the footer's amount
        /// due.
        /// </summary>
        private IEnumerable<string> RetornarInformacoesParaEmissaoDeConta(IEnumerable<ItemMesaConta> itens, decimal valorCreditosJaAdicionados, string idEmpresa)
        {

            var empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(idEmpresa));
            var emitente = empresa.To<Emitente>();

            // Uses the restaurant activity's table/account type, falls back to the hotel's, and
            // defaults to MesaConta when neither is set.
            var tipoMesaContaCliente = emitente?.RamoAtividade.To<Restaurante>()?.TipoMesaContaCliente ??
                                       (empresa.To<Emitente>().RamoAtividade.To<Hotel>()?.TipoMesaContaCliente ??
                                        TipoMesaContaCliente.MesaConta);

            // Only the Mesa type is labelled "MESA"; MesaConta and every other type print "CONTA
            // DE CLIENTE" in transfer lines.
            var descricaoConta = tipoMesaContaCliente == TipoMesaContaCliente.Mesa
                            ? "MESA"
                            : "CONTA DE CLIENTE";

            // A missing configuration at any level of this chain counts as "don't group".
            var agrupar = _configuracaoRepositoryRead
                .Get(idEmpresa)?.Saida?.AgruparItensConferenciaMesaContaCliente?.Valor ?? false;

            // Items that match on code, description, unit price, cancellation, table, product
            // reference and origin table become one line. That line keeps the earliest time and
            // the summed quantity; e.g. 2 + 3 units of one product at 10.00 print as one line of
            // 5. A few fields are copied from the group's first item. The other constructor
            // arguments are passed as empty ids, empty strings, zero or false, so data outside the
            // key and the copied fields do not survive grouping.
            var itensAuxiliar = agrupar
                ? itens.GroupBy(g => new { g.Codigo, g.Descricao, g.ValorUnitario, g.Cancelado, g.NumeroMesaConta , g.ProdutoServicoEmpresaReferencia , g.NumeroMesaContaOrigem}).Select(s =>

                    new ItemMesaConta(
                                s.Min(i => i.DataHora),
                                 s.Key.Descricao,
                                 ObjectId.Empty,
                                 ObjectId.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 decimal.Zero,
                                 false,
                                 s.Key.Cancelado,
                                 ObjectId.Empty,
                                 ObjectId.Empty,
                                 s.Key.NumeroMesaConta,
                            s.FirstOrDefault().NumeroMesaContaPedirMenu,
                                 DecimalExtension.StatusSenhaMesa.Liberada,
                                 s.Key.NumeroMesaContaOrigem,
                                 Enumerable.Empty<string>(),
                                 s.Key.ProdutoServicoEmpresaReferencia,
                                 s.Sum(i => i.Quantidade),
                                 s.Key.Codigo,
                                 s.FirstOrDefault().Unidade,
                                 s.Key.ValorUnitario,
                                 SituacaoMesaConta.Finalizada,
                                 empresa.Id.TryParseReferencia(),
                                 s.FirstOrDefault().GeradoItemPedido,
                                 s.FirstOrDefault().Adicionais,
                                 s.FirstOrDefault().Delivery,
                                 s.FirstOrDefault().DataHoraEntregaRetirada,
                                 s.FirstOrDefault().ComponentesRemovidos,
                                 s.FirstOrDefault().DepartamentoReferencia,
                                 s.FirstOrDefault().PessoaTabelaPrecoReferencia,
                                 s.FirstOrDefault().PessoaTabelaPrecoDescricao,
                                 s.FirstOrDefault().TituloAutoAtendimento,
                                 s.FirstOrDefault().Frete,
                                 s.FirstOrDefault().ItemBase,
                                 s.FirstOrDefault().NomeUsuarioAutorizouCancelamento,
                                 string.Empty,
                                 s.FirstOrDefault().DescontoPedirMenu
                        )
                ) :
                itens;

             
            // Account number and customer data are read from the first item of the possibly
            // grouped sequence.
            var numeroConta = itensAuxiliar.FirstOrDefault().NumeroMesaConta;
            var nomeCliente = itensAuxiliar.FirstOrDefault().PessoaNome;
            var celularCliente = itensAuxiliar.FirstOrDefault().PessoaCelular;
            var cpfCliente = itensAuxiliar.FirstOrDefault().PessoaCpf;
            
            // All totals skip cancelled items, so a cancelled line still prints but adds nothing
            // to the footer.
            var totalComissao =
                itensAuxiliar.Where(i => i.Cancelado == false).Sum(i => i.ValorComissao);
            var totalTaxaEntrega =
                itensAuxiliar.Where(i => i.Cancelado == false).Sum(i => i.Frete);
            var totalDescontoPedirMenu =
                itensAuxiliar.Where(i => i.Cancelado == false).Sum(i => i.DescontoPedirMenu);

            var total =
                itensAuxiliar.Where(i => i.Cancelado == false).Sum(i => i.TotalBruto);

            var totalAdicionais =
                itensAuxiliar.Where(i => i.Cancelado == false).Sum(i => i.TotalAdicionais);
            // Waiters come from the ungrouped items, because grouping does not copy the waiter
            // reference. Distinct non-empty references are then loaded in a single query.
            var garcomReferencias =
                itens.Where(x => x.GarcomReferencia.IsNotDefaultOrEmpty())
                    .Select(x => x.GarcomReferencia)
                    .Distinct();

            var garcons = _pessoaRepositoryRead.GetIn(x => x.Id, garcomReferencias);

            var impresso = new List<string>();
            
            // 57 is the column width used for every block and separator of this printout.
            AdicionarTituloImpressoConferencia(57, numeroConta, impresso, (tipoMesaContaCliente == TipoMesaContaCliente.Mesa));

            AdicionarConsumidorImpressoConferencia(57, nomeCliente, celularCliente, cpfCliente,
                impresso);

            AdicionarGarcomImpressoConferencia(57, string.Join("/", garcons.Select(x => x.Nome)), impresso);

            AdicionarCabecalhoItensImpressoraConferencia(57, impresso);

            // Per item, in order: the item line, its extras, an optional cancellation mark, an
            // optional transfer-origin line, then a dashed separator.
            foreach (var itemMesaConta in itensAuxiliar)
            {
                AdicionarItemImpressoConferencia(57, impresso, itemMesaConta);

                AdicionarItensAdicionaisImpressoConferencia(57, impresso,
                    itemMesaConta);

                if (itemMesaConta.Cancelado)
                {
                    impresso.Add("*** CANCELADO ***");
                }

                if (itemMesaConta.NumeroMesaContaOrigem > 0)
                {
                    impresso.Add($"TRANSF. {descricaoConta} {itemMesaConta.NumeroMesaContaOrigem}");
                }

                impresso.Add("".PadRight(57, '-'));
            }

            // The artistic cover charge comes from the exit settings and is added once to the
            // bill, not per item.
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            AdicionarRodapeImpressoConferencia(totalComissao, total, totalAdicionais,
                valorCreditosJaAdicionados, impresso, totalTaxaEntrega,
                configuracao.Saida.CouvertArtistico.Valor, totalDescontoPedirMenu);

            return impresso;

        }
        /// <summary>
        /// Appends the footer. Consumption is printed with "n2" after a literal "R$", while the
        /// other amounts use the culture's currency format. Each extra charge or credit line
        /// appears only when its value is positive. The amount due appears only when commission,
        /// extras, credits, delivery or cover is positive; a discount alone does not trigger it.
        /// Example: 100 + 10 commission + 5 extras + 8 cover - 3 discount - 20 credits = 100.
        /// </summary>
        private static void AdicionarRodapeImpressoConferencia(decimal totalComissao, decimal total, decimal totalAdicionais, decimal valorCreditosJaAdicionados, ICollection<string> impresso, decimal taxaEntrega, decimal couvertArtistico, decimal descontoPedirMenu)
        {
            impresso.Add($"VALOR DO CONSUMO: R$ {total.ToString("n2")}");
            
            if (totalAdicionais > decimal.Zero)
            {
                impresso.Add($"ADICIONAIS: {totalAdicionais:c2}");
            }

            if (totalComissao > decimal.Zero)
            {
                impresso.Add($"TAXA DE SERVICO: {totalComissao:c2}");
            }

            if (valorCreditosJaAdicionados > decimal.Zero)
            {
                impresso.Add($"CREDITOS ADICIONADOS: {valorCreditosJaAdicionados:c2}");
            }
            
            if (taxaEntrega > decimal.Zero)
            {
                impresso.Add($"TAXA DE ENTREGA: {taxaEntrega:c2}");
            }

            if (descontoPedirMenu > 0)
            {
                impresso.Add($"DESCONTO: {descontoPedirMenu:c2}");
            }

            if (couvertArtistico > decimal.Zero)
            {
                impresso.Add($"COUVERT ARTÍSTICO: {couvertArtistico:c2}");
            }

            if (totalComissao > decimal.Zero ||  totalAdicionais > decimal.Zero || valorCreditosJaAdicionados > decimal.Zero || taxaEntrega > decimal.Zero
                || couvertArtistico > decimal.Zero)
            {

                impresso.Add($"VALOR A PAGAR: {total + totalComissao + totalAdicionais + taxaEntrega + couvertArtistico - descontoPedirMenu - valorCreditosJaAdicionados:c2}");
            }
        }

        /// <summary>
        /// Cancelled items print no extras. Each extra's total depends on the parent item's
        /// quantity. The "+"-prefixed name is cut and padded so that the value ends exactly at the
        /// column width. When any extras exist, the item's Total follows, right-aligned, as a
        /// subtotal.
        /// </summary>
        private static void AdicionarItensAdicionaisImpressoConferencia(int caracteres, ICollection<string> impresso, ItemMesaConta item)
        {
            if (item.Cancelado)
            {
                return;
            }

            foreach (var itemMesaContaAdicional in item.Adicionais)
            {
                var totalAdicional = $"{itemMesaContaAdicional.ObterValorTotal(item.Quantidade):c2}";

                var nomeAdicional = $"+{itemMesaContaAdicional.DescricaoTela.CopiarTexto(caracteres - totalAdicional.Length)}".PadRight(caracteres - totalAdicional.Length);

                impresso.Add($"{nomeAdicional}{totalAdicional}");
            }

            if (item.Adicionais.Any())
            {
                impresso.Add($"{item.Total:c2}".PadLeft(caracteres, ' '));
            }
        }

        /// <summary>
        /// Prints code and description left-aligned with the quantity × price = total part on the
        /// right, if both fit on one line. Otherwise, e.g. 40 + 25 = 65 &gt; 57 characters, the
        /// description is cut to the width and the quantity part goes right-aligned on the next
        /// line.
        /// </summary>
        private static void AdicionarItemImpressoConferencia(int caracteres, ICollection<string> impresso, ItemMesaConta item)
        {
            var parteInferior = $"{item.Quantidade:0.##}{item.Unidade} x {item.ValorUnitario:c2} = {item.TotalBruto:c2}";
            var parteSuperior = $"{item.Codigo} - {item.Descricao}";

            if (parteInferior.Length + parteSuperior.Length <= caracteres)
            {
                impresso.Add($"{parteSuperior.PadRight(caracteres - parteInferior.Length)}{parteInferior}");
            }
            else
            {
                impresso.Add(parteSuperior.CopiarTexto(caracteres));
                impresso.Add(parteInferior.PadLeft(caracteres, ' '));
            }
        }

        /// <summary>
        /// The column labels string is 24 characters long, so at width 57 the left label is padded
        /// to 33 and both fit on one line. PadRight never shortens, so at width 30 the 18-character
        /// label stays 18 long, 18 + 24 &gt; 30, and the labels move to a second right-aligned
        /// line.
        /// </summary>
        private static void AdicionarCabecalhoItensImpressoraConferencia(int caracteres, ICollection<string> impresso)
        {
            var cabecalho = "CODIGO - DESCRICAO".PadRight(caracteres - "QTD   VL UNIT   VL FINAL".Length, ' ');

            if (cabecalho.Length + "QTD   VL UNIT   VL FINAL".Length <= caracteres)
            {
                impresso.Add($"{cabecalho}{"QTD   VL UNIT   VL FINAL"}");
            }
            else
            {
                impresso.Add(cabecalho);
                impresso.Add("QTD   VL UNIT   VL FINAL".PadLeft(caracteres, ' '));
            }

            impresso.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// The block is skipped entirely without a customer name. The name prints without accents,
        /// and CPF and mobile number each print only when present.
        /// </summary>
        private static void AdicionarConsumidorImpressoConferencia(int caracteres, string nomeCliente, string celularCliente, string cpfCliente, ICollection<string> impresso)
        {
            if (string.IsNullOrEmpty(nomeCliente))
            {
                return;
            }

            impresso.Add($"CONSUMIDOR");

            impresso.Add(nomeCliente.RemoverAcentos(false));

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
        /// Receives the waiter names already joined with "/", and prints nothing when no waiter was
        /// found.
        /// </summary>
        private static void AdicionarGarcomImpressoConferencia(int caracteres, string garcons, ICollection<string> impresso)
        {
            if (string.IsNullOrEmpty(garcons))
            {
                return;
            }

            impresso.Add("GARÇOM");

            impresso.Add(garcons.RemoverAcentos(false));

            impresso.Add("".PadRight(caracteres, '-'));
        }


    }
}
