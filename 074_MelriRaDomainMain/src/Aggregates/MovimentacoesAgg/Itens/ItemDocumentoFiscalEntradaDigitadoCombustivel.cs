/*
 * Represents the fuel form of an incoming fiscal document item built on
 * ItemDocumentoFiscalEntradaProdutoDigitado. It adds a list of TanqueCombustivel entries and a
 * computed UF of consumption. Unlike ItemDocumentoFiscalEntradaCombustivel, its base takes total
 * and totalBruto directly and no decimal-place counts for quantity or unit price, while the fuel
 * members are written the same way. The constructor peels off the tank list, passes the rest up
 * and then stores the tanks; UfConsumo is derived on every read.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Implements IItemDocumentoFiscalEntradaCombustivel with member code matching
    /// ItemDocumentoFiscalEntradaCombustivel, though the two classes extend different bases.
    /// </summary>
    public class ItemDocumentoFiscalEntradaDigitadoCombustivel : ItemDocumentoFiscalEntradaProdutoDigitado, IItemDocumentoFiscalEntradaCombustivel
    {
        /// <summary>
        /// Parameter order differs from ItemDocumentoFiscalEntradaCombustivel: fatorConversao,
        /// frete and seguro come after the tax parameters, and empresa and destinatario sit near
        /// the end. Positional calls therefore cannot be copied between the two classes. total and
        /// totalBruto are passed to the base as given rather than derived in this class.
        /// </summary>
        public ItemDocumentoFiscalEntradaDigitadoCombustivel(
            IEnumerable<TanqueCombustivel> tanquesCombustivel,
            Estoque estoque,
            decimal precoUnitario,
            decimal descontoDigitado,
            decimal descontoProporcional,
            decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional,
            DateTime dataHora,
            string observacao,
            ProdutoServicoHistorico produtoServico,
            ObjectId produtoServicoEmpresaReferencia,
            NCMNBS ncmNbs,
            IPISCOFINS pis,
            IPISCOFINS cofins,
            IPercentual percentual,
            IIPI ipi,
            FatorConversao fatorConversao,
            decimal frete,
            decimal seguro,
            decimal total,
            decimal totalBruto,
            bool cancelado,
            OperacaoFiscal operacaoFiscal,
            string observacaoDigitada,
            IEnumerable<Autorizacao> autorizacoes,
            string codigoEspecificadorSubstituicaoTributaria,
            string numeroPedidoCompra,
            string numeroItemPedidoCompra,
            decimal pesoBruto,
            decimal pesoLiquido,
            IndicadorEscalaRelevante indicadorEscalaRelevante,
            string cnpjFabricante,
            string codigoBeneficioFiscalUf,
            bool bloquearAlteracaoOperacaoFiscal,
            PessoaHistorico empresa,
            PessoaHistorico destinatario,
            bool descontarValorIcmsDesonerado,
            FormulaDifal formulaDifal,
            PessoaHistorico vendedor,
            string numeroFci,
            decimal valorStIncidirCusto,
            IPercentualReformaTributaria percentualReformaTributaria,
            Segmentacao segmentacao,
            decimal valorPisCofinsStIncidirTotal,
            string chaveAcessoDfeReferenciado,
            int numeroItemDfeReferenciado) : base(estoque, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, pis, cofins, percentual, ipi, fatorConversao, frete, seguro, total, totalBruto, cancelado, operacaoFiscal, observacaoDigitada, autorizacoes, codigoEspecificadorSubstituicaoTributaria, numeroPedidoCompra, numeroItemPedidoCompra, pesoBruto, pesoLiquido, indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscalUf, bloquearAlteracaoOperacaoFiscal, empresa, destinatario, descontarValorIcmsDesonerado, formulaDifal, vendedor, numeroFci, valorStIncidirCusto, percentualReformaTributaria, segmentacao, valorPisCofinsStIncidirTotal, chaveAcessoDfeReferenciado, numeroItemDfeReferenciado)
        {
            // The list produced by the helper replaces the caller's sequence and is set only after
            // the base constructor has already run.
            var tanquesCombustivelList = tanquesCombustivel.ToListEmptyWhenNull();

            TanquesCombustivel = tanquesCombustivelList;
        }

        /// <summary>
        /// Holds the stored list behind an IEnumerable surface; only this class hierarchy can
        /// reassign it.
        /// </summary>
        public virtual IEnumerable<TanqueCombustivel> TanquesCombustivel { get; protected set; }

        /// <summary>
        /// Uses the same rule as the other fuel item: the recipient's principal address first, then
        /// the company's, otherwise null. Example: with Destinatario null and an Empresa whose
        /// address gives a sigla, the item reports the company's sigla.
        /// </summary>
        public virtual string UfConsumo => Destinatario?.EnderecoPrincipal?.ObterSiglaUfComExterior() ?? Empresa?.EnderecoPrincipal?.ObterSiglaUfComExterior() ?? null;

        /// <summary>
        /// Parameterless construction leaves TanquesCombustivel null rather than an empty list, so
        /// code that enumerates it on such an item must guard against null.
        /// </summary>
        public ItemDocumentoFiscalEntradaDigitadoCombustivel()
        {
        }
    }
}
