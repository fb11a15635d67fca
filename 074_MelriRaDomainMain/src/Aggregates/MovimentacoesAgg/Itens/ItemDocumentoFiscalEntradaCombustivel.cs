/*
 * Represents an incoming fiscal document item for fuel. It behaves as an
 * ItemDocumentoFiscalEntradaProduto and also keeps a list of TanqueCombustivel entries and works
 * out the UF of consumption. The constructor takes the tank list off, forwards all remaining
 * arguments to the base, and then stores the tanks. UfConsumo is not stored; it is recomputed on
 * each read from the Destinatario and Empresa held by the base, preferring the recipient.
 * ItemDocumentoFiscalEntradaDigitadoCombustivel repeats the same two members on a different base.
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
    /// Shares IItemDocumentoFiscalEntradaCombustivel with
    /// ItemDocumentoFiscalEntradaDigitadoCombustivel, which has identical TanquesCombustivel and
    /// UfConsumo code, so keep the two in step when changing either.
    /// </summary>
    public class ItemDocumentoFiscalEntradaCombustivel : ItemDocumentoFiscalEntradaProduto, IItemDocumentoFiscalEntradaCombustivel
    {
        /// <summary>
        /// tanquesCombustivel comes first and is the only parameter not passed up. Here percentual
        /// and ipi come before pis and cofins, while ItemDocumentoFiscalEntradaDigitadoCombustivel
        /// takes pis and cofins first, so positional callers must follow each class's own
        /// signature.
        /// </summary>
        public ItemDocumentoFiscalEntradaCombustivel(
            IEnumerable<TanqueCombustivel> tanquesCombustivel,
            Estoque estoque,
            int decimaisQuantidade,
            decimal precoUnitario,
            int decimaisPrecoUnitario,
            decimal descontoDigitado,
            decimal descontoProporcional,
            decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional,
            decimal frete,
            decimal seguro,
            DateTime dataHora,
            string observacao,
            ProdutoServicoHistorico produtoServico,
            ObjectId produtoServicoEmpresaReferencia,
            NCMNBS ncmNbs,
            FatorConversao fatorConversao,
            PessoaHistorico empresa,
            PessoaHistorico destinatario,
            bool cancelado, 
            string observacaoDigitada, 
            OperacaoFiscal operacaoFiscal,
            IPercentual percentual,
            IIPI ipi,
            IPISCOFINS pis,
            IPISCOFINS cofins,
            IEnumerable<Autorizacao> autorizacoes,
            string codigoEspecificadorSubstituicaoTributaria,
            string numeroPedidoCompra,
            string numeroItemPedidoCompra,
            decimal pesoBruto,
            decimal pesoLiquido,
            IndicadorEscalaRelevante indicadorEscalaRelevante,
            string cnpjFabricante,
            string codigoBeneficioFiscalUf,
            PessoaHistorico vendedor,
            bool bloquearAlteracaoOperacaoFiscal,
            bool descontarValorIcmsDesonerado,
            FormulaDifal formulaDifal,
            string numeroFci,
            decimal valorStIncidirCusto,
            IPercentualReformaTributaria percentualReformaTributaria,
            Segmentacao segmentacao,
            decimal valorPisCofinsStIncidirTotal,
            string chaveAcessoDfeReferenciado,
            int numeroItemDfeReferenciado) : base(estoque, decimaisQuantidade, precoUnitario,decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, fatorConversao, empresa, destinatario, cancelado, observacaoDigitada, operacaoFiscal, percentual, ipi, pis, cofins, autorizacoes, codigoEspecificadorSubstituicaoTributaria, numeroPedidoCompra, numeroItemPedidoCompra, pesoBruto, pesoLiquido, indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscalUf, vendedor, bloquearAlteracaoOperacaoFiscal, descontarValorIcmsDesonerado, formulaDifal, numeroFci, valorStIncidirCusto, percentualReformaTributaria, segmentacao, valorPisCofinsStIncidirTotal, chaveAcessoDfeReferenciado, numeroItemDfeReferenciado)
        {
            // Runs after the base constructor has finished. The helper's result, rather than the
            // caller's sequence itself, is what gets stored.
            var tanquesCombustivelList = tanquesCombustivel.ToListEmptyWhenNull();

            TanquesCombustivel = tanquesCombustivelList;
        }

        /// <summary>
        /// Exposed as IEnumerable but assigned the list built in the constructor; the protected
        /// setter keeps reassignment within this class hierarchy.
        /// </summary>
        public virtual IEnumerable<TanqueCombustivel> TanquesCombustivel { get; protected set; }

        /// <summary>
        /// Example: if Destinatario's EnderecoPrincipal yields a sigla, that value is returned and
        /// Empresa is never consulted. If Destinatario, its EnderecoPrincipal or the sigla is null,
        /// the Empresa chain is tried, and if that also yields null, UfConsumo is null. Because it
        /// reads the current Destinatario and Empresa on every access, it reflects any later change
        /// to them.
        /// </summary>
        public virtual string UfConsumo => Destinatario?.EnderecoPrincipal?.ObterSiglaUfComExterior() ?? Empresa?.EnderecoPrincipal?.ObterSiglaUfComExterior() ?? null;

        /// <summary>
        /// Builds an empty item whose TanquesCombustivel stays null, not an empty list, so code
        /// reading an item created this way must handle null.
        /// </summary>
        public ItemDocumentoFiscalEntradaCombustivel()
        {
        }
    }
}
