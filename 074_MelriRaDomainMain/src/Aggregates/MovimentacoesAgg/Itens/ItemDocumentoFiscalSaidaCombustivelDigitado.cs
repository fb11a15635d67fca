/*
 * Models a typed-in fuel sale line on an outgoing fiscal document. It forwards every tax, price
 * and party argument unchanged to ItemDocumentoFiscalSaidaProdutoDigitado and keeps seven
 * pump-related values of its own. Those values are set in the full constructor. Because their
 * setters are protected, they can change afterwards only from this class or a subclass. The
 * consumption UF is not stored: it is recomputed from the destinatário and empresa addresses held
 * by the base item each time it is read.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class ItemDocumentoFiscalSaidaCombustivelDigitado : ItemDocumentoFiscalSaidaProdutoDigitado, IItemDocumentoFiscalSaidaCombustivel
    {
        /// <summary>
        /// The attribute keeps the JIT from inlining this constructor. The base call receives every
        /// argument except the seven pump fields, in the base's own parameter order, so a new base
        /// parameter must be added here and threaded through that call as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDocumentoFiscalSaidaCombustivelDigitado(string abastecimentoReferencia, int numeroBico, int numeroBomba, string numeroTanque, decimal encerranteInicial, decimal encerranteFinal, decimal valorAbastecimento, Estoque estoque, decimal precoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, System.DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, IPISCOFINS pis, IPISCOFINS cofins, IPercentual percentual, IIPI ipi, decimal frete, decimal seguro, string observacaoDigitada, decimal total, decimal totalBruto, bool cancelado, PessoaHistorico vendedor, TabelaPreco tabelaPreco, OperacaoFiscal operacaoFiscal, IEnumerable<Autorizacao> autorizacoes, string codigoEspecificadorSubstituicaoTributaria, ICondicaoEspecial condicaoEspecial, decimal limiteDesconto, string numeroPedidoCompra, string numeroItemPedidoCompra, decimal pesoBruto, decimal pesoLiquido, IndicadorEscalaRelevante indicadorEscalaRelevante, string cnpjFabricante, string codigoBeneficioFiscalUf, bool bloquearAlteracaoOperacaoFiscal, PessoaHistorico empresa, PessoaHistorico destinatario, bool descontarValorIcmsDesonerado, ObjectId departamentoReferencia, FormulaDifal formulaDifal, string codigoBeneficioFiscalCreditoPresumido, decimal percentualCreditoPresumido, FormulaCreditoPresumido formulaCreditoPresumido, string numeroFci, IPercentualReformaTributaria percentualReformaTributaria, bool vendaOrgaoGovernamental, decimal percentualReducaoAliquota, string chaveAcessoDfeReferenciado, int numeroItemDfeReferenciado, Segmentacao segmentacao)
            : base(estoque, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, pis, cofins, percentual, ipi, frete, seguro, observacaoDigitada, total, totalBruto, cancelado, vendedor, tabelaPreco, operacaoFiscal, autorizacoes, codigoEspecificadorSubstituicaoTributaria, condicaoEspecial, limiteDesconto, numeroPedidoCompra, numeroItemPedidoCompra, pesoBruto, pesoLiquido, indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscalUf, bloquearAlteracaoOperacaoFiscal, empresa, destinatario, descontarValorIcmsDesonerado, departamentoReferencia, formulaDifal, codigoBeneficioFiscalCreditoPresumido, percentualCreditoPresumido, formulaCreditoPresumido, numeroFci, percentualReformaTributaria, vendaOrgaoGovernamental, percentualReducaoAliquota, chaveAcessoDfeReferenciado, numeroItemDfeReferenciado, segmentacao)
        {
            // These assignments run only after the base constructor has finished. They store the
            // values exactly as passed: nothing compares encerranteFinal with encerranteInicial or
            // relates either to valorAbastecimento, and null strings stay null.
            AbastecimentoReferencia = abastecimentoReferencia;
            NumeroBico = numeroBico;
            NumeroBomba = numeroBomba;
            NumeroTanque = numeroTanque;
            EncerranteInicial = encerranteInicial;
            EncerranteFinal = encerranteFinal;
            ValorAbastecimento = valorAbastecimento;
        }

        /// <summary>
        /// Callers outside the class hierarchy can only read these virtual properties, and
        /// subclasses may override them.
        /// </summary>
        public virtual string AbastecimentoReferencia { get; protected set; }
        /// <summary>
        /// The destinatário's main address wins. The null-conditional chain falls back to the
        /// empresa when Destinatario, its EnderecoPrincipal or the returned sigla is null. For
        /// example, a customer registered without a main address yields the empresa's UF. The
        /// result is null only when neither side supplies one.
        /// </summary>
        public virtual string UfConsumo => Destinatario?.EnderecoPrincipal?.ObterSiglaUfComExterior() ?? Empresa?.EnderecoPrincipal?.ObterSiglaUfComExterior();
        public virtual int NumeroBico { get; protected set; }
        public virtual int NumeroBomba { get; protected set; }
        public virtual string NumeroTanque { get; protected set; }
        public virtual decimal EncerranteInicial { get; protected set; }
        public virtual decimal EncerranteFinal { get; protected set; }
        public virtual decimal ValorAbastecimento { get; protected set; }

        /// <summary>
        /// Skips the assignments above, so the pump fields keep their defaults, null for strings
        /// and zero for numbers, until something sets them through the protected setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDocumentoFiscalSaidaCombustivelDigitado()
        {

        }
    }
}
