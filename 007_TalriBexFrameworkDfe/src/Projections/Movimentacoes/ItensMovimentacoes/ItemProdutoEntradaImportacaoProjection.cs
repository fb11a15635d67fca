/*
 * Builds an ItemDocumentoEntradaProdutoImportacao from a movement item. The constructor receives
 * the item's quantities, values and tax codes plus its import tax figures. Each import
 * declaration, with its additions, is then attached. Finally the stock, product history, PIS,
 * COFINS, IPI and percentage projections are each handed this same object before it is returned.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Importacoes;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoEntradaImportacaoProjection
    {
        /// <summary>
        /// Extension on MovimentacaoItem. origemMovimentacao reaches the IPI and percentage
        /// projections, ufCodigoIbgePessoa only the percentage one, and movimentacaoCancelada only
        /// the stock one. item.Historico and item.ImpostoImportacao are dereferenced without
        /// checks, so both must be non-null.
        /// </summary>
        public static ItemDocumentoEntradaProdutoImportacao CriarItemProdutoEntradaImportacao(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // Quantity and price use three decimal places, and the ICMS base reducer, accessory
            // expenses and item order are fixed at zero. A DataHora equal to DateTime.MinValue
            // counts as unset, so an item with default(DateTime) takes dataHoraMovimentacao as its
            // change date.
            var itemDocumentoEntradaProduto = new ItemDocumentoEntradaProdutoImportacao
            (
                quantidade: item.Quantidade,
                casasDecimais: 3,
                preco: item.Preco,
                precisao: 3,
                valorRedutorBaseCalculoIcms: decimal.Zero,
                valorDesconto: item.DescontoCalculado,
                despesasAcessoria: decimal.Zero,
                outrasDespesas: item.OutrasDespesas,
                frete: item.Frete,
                seguro: item.Seguro,
                total: item.Total,
                totalBruto: item.TotalBruto,
                dataHoraAlteracao: item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao,
                item.Observacao,
                produtoServicoCodigo: item.Historico.IdProdutoServico,
                ncm: item.Historico.CodigoNcm,
                ordemItemMovimentacao: 0,
                movimentacaoItemCancelada: item.Cancelado,
                cfop: item.Cfop,
                observacao: item.Observacao,
                cest: item.Historico.Cest,
                baseCalculoImpostoImportacao: item.ImpostoImportacao.ValorBaseCalculo,
                valorDespesaAduaneira: item.ImpostoImportacao.ValorDespesaAduaneira,
                valorImpostoImportacao: item.ImpostoImportacao.Valor,
                valorIof: item.ImpostoImportacao.ValorIof,
                fci: item.NumeroFci,
                indicadorEscalaRelevante: item.IndicadorEscalaRelevante,
                cnpjFabricante: item.CnpjFabricante,
                codigoBeneficioFiscal: item.CodigoBeneficioFiscal
            );

            // Nothing below reassigns the variable, so the returned object is the one built above
            // with the declarations already attached.
            SetarDeclaracaoImportacao(itemDocumentoEntradaProduto, item.DeclaracoesImportacao);

            EstoqueProjection.CriarEstoque(itemDocumentoEntradaProduto, item, dataHoraMovimentacao, movimentacaoCancelada);

            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemDocumentoEntradaProduto, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemDocumentoEntradaProduto, item.Pis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemDocumentoEntradaProduto, item.Cofins);
            ItemIpiProjection.ProjetarItemItemIpiProduto(itemDocumentoEntradaProduto, item.Ipi, origemMovimentacao);
            ItemPercentualProjection.ProjetarItemPercentualProduto(itemDocumentoEntradaProduto, item, origemMovimentacao, ufCodigoIbgePessoa);

            return itemDocumentoEntradaProduto;
        }

        /// <summary>
        /// Adds one declaration per element, in enumeration order. An empty sequence returns before
        /// the loop and adds nothing. A null sequence is not accepted, because Any throws on null.
        /// </summary>
        private static void SetarDeclaracaoImportacao(ItemDocumentoEntradaProdutoImportacao itemDocumentoFiscalProduto, IEnumerable<ItemDeclaracaoImportacao> declaracoesImportacao)
        {
            if (declaracoesImportacao.Any() == false)
            {
                return;
            }

            foreach (var declaracaoImportacao in declaracoesImportacao)
            {
                // Transport route and intermediation type are passed as enum names via
                // GetNameEnum, not as numbers. Additions are built per declaration, so each call
                // receives only its own additions.
                itemDocumentoFiscalProduto.AdicionarDeclaracaoImportacao(numero: declaracaoImportacao.Numero, data: declaracaoImportacao.Data, localDesembaraco: declaracaoImportacao.LocalDesembaraco, siglaUf: declaracaoImportacao.SiglaUf, cnpjUfEncomendante: declaracaoImportacao.CnpjUfEncomendante, siglaUfEncomendante: declaracaoImportacao.SiglaUfEncomendante, dataDesembaraco: declaracaoImportacao.DataDesembaraco, tipoViaTransporte: declaracaoImportacao.TipoViaTransporte.GetNameEnum(), intermedio: declaracaoImportacao.TipoIntermedio.GetNameEnum(), codigoExportador: declaracaoImportacao.CodigoExportador, adicoesDeclaracaoImportacao: CriarAdicoesDeclaracaoImportacao(declaracaoImportacao));
            }
        }

        /// <summary>
        /// Copies each addition's Numero, Sequencia and CodigoFabricante into a new ExpandoObject,
        /// with ValorDesconto always zero and NumeroDrawback always string.Empty. The list is
        /// filled eagerly and keeps count and order, so two additions yield two records and an
        /// empty Adicoes yields an empty list.
        /// </summary>
        private static IEnumerable<dynamic> CriarAdicoesDeclaracaoImportacao(ItemDeclaracaoImportacao itemDeclaracaoImportacao)
        {
            List<dynamic> adicoesImportacao = new List<dynamic>();
            
            foreach (var adicao in itemDeclaracaoImportacao.Adicoes)
            {
                dynamic adicaoImportacao = new ExpandoObject();
                adicaoImportacao.Numero = adicao.Numero;
                adicaoImportacao.Sequencia = adicao.Sequencia;
                adicaoImportacao.CodigoFabricante = adicao.CodigoFabricante;
                adicaoImportacao.ValorDesconto = decimal.Zero;
                adicaoImportacao.NumeroDrawback = string.Empty;

                adicoesImportacao.Add(adicaoImportacao);
            }

            return adicoesImportacao;
        }
    }
}
