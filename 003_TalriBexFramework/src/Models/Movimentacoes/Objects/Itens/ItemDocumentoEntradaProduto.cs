/*
 * Models a product item on an inbound document. The constructor hands all pricing, tax and
 * descriptive values to the product base, then resolves an optional conversion factor by id. The
 * tax hooks build entry-side IPI, PIS and COFINS objects tagged with the Entrada CST type. Each
 * stock override first runs the base stock logic. Unless the movement or the item is cancelled, it
 * then adds a complementary stock entry built from the item's stock id, stock quantity, net total
 * and unit price.
 */
using TalriBex.Framework.Models.Cadastros.FatoresConversao.Objects;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Estoque;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Tanques;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais;
using TalriBex.Framework.Services.Dados;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    /// <summary>
    /// Product item for entry documents. Its stock overrides share one rule: the complementary
    /// stock entry is added only after the base call returns, so it reads Estoque as the base left
    /// it.
    /// </summary>
    public class ItemDocumentoEntradaProduto : ItemDocumentoProduto
    {
        // Propriedades publicas
        public Cadastros.FatoresConversao.Objects.Fator FatorConversao { get; set; } = new FatorNull();

        // Construtores
        public ItemDocumentoEntradaProduto(decimal quantidade, int decimaisQuantidade,
            decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional, decimal frete, decimal seguro, decimal totalLiquido, decimal totalBruto,  System.DateTime dataHora,
            string observacao, int idProdutoServico, string ncmNbs, int idFatorConversao, bool cancelado, int cfop, string observacaoDigitada, string codigoEspecificadorSubstituicaoTributaria,
            TipoIndicadorEscalaRelevante indicadorEscalaRelevante = TipoIndicadorEscalaRelevante.NaoAplicavel, string cnpjFabricante = "", string codigoBeneficioFiscal = "")
            : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado,
                    outrasDespesasProporcional, frete, seguro, totalLiquido, totalBruto, dataHora, observacao, idProdutoServico, ncmNbs, cancelado, cfop, observacaoDigitada, 
                    codigoEspecificadorSubstituicaoTributaria, indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscal)
        {
            // Runs after the base constructor has finished, so the factor is resolved last. If the
            // id is not positive, FatorConversao keeps the FatorNull default from its initializer.
            SetarFatorConversao(idFatorConversao);
        }
        
        // Metodos Privados
        private void SetarFatorConversao(int idFatorConversao)
        {
            // Only a positive id triggers a lookup; zero or a negative id leaves the null-object
            // factor in place. For a positive id, the entry under that key is reduced with
            // SingleOrDefault. That call throws if the sequence holds more than one element and
            // yields the default if it is empty, and the result is what the Fator constructor
            // receives.
            if (idFatorConversao > 0)
                FatorConversao = new Cadastros.FatoresConversao.Objects.Fator(InformacaoPropriedade.FatoresConversao[idFatorConversao].SingleOrDefault());
        }
        // Metodos publicos
        public override void CriarIpiPadrao()
        {
            // The default IPI for an entry item is an empty entry-side IPI object, not a generic
            // one.
            Ipi = new IpiItemEntrada();
        }

        /// <summary>
        /// Builds a new entry IPI object from the given CST, rates, base and value, with the CST
        /// type fixed to Entrada. Any previous Ipi is replaced, not merged.
        /// </summary>
        public override void SetarIpi(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, int codigoEnquadramento, decimal valorBaseCalculo, decimal valor, int tipoMovimentacao)
        {
            Ipi = new IpiItemEntrada(Enums.TributacoesFederais.TipoCstIpi.Entrada, codigoCst, percentualBaseCalculo, percentual, valorUnidade, codigoEnquadramento, valorBaseCalculo, valor);
        }

        /// <summary>
        /// The default PIS is an empty entry-side PIS/COFINS object.
        /// </summary>
        public override void CriarPisPadrao()
        {
            Pis = new PisCofinsItemEntrada();
        }

        /// <summary>
        /// The default COFINS uses the same entry-side PIS/COFINS type as PIS.
        /// </summary>
        public override void CriarCofinsPadrao()
        {
            Cofins = new PisCofinsItemEntrada();
        }

        /// <summary>
        /// Replaces Pis with an entry-side object typed Entrada, passing the CST, the normal and
        /// substitution rates and bases, and the values in the same order they arrive.
        /// </summary>
        public override void SetarPis(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, decimal valorBaseCalculo, decimal valor, decimal valorBaseCalculoSt, decimal valorSt, int codigoNaturezaReceita = 0)
        {
            Pis = new PisCofinsItemEntrada(Enums.TributacoesFederais.TipoCstPisCofins.Entrada, codigoCst, percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria, valorBaseCalculo, valor, valorBaseCalculoSt, valorSt);
        }

        /// <summary>
        /// Mirrors SetarPis for COFINS: same argument order, same Entrada CST type, and the result
        /// is stored in Cofins.
        /// </summary>
        public override void SetarCofins(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, decimal valorBaseCalculo, decimal valor, decimal valorBaseCalculoSt, decimal valorSt, int codigoNaturezaReceita = 0)
        {
            Cofins = new PisCofinsItemEntrada(Enums.TributacoesFederais.TipoCstPisCofins.Entrada, codigoCst, percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria, valorBaseCalculo, valor, valorBaseCalculoSt, valorSt);
        }

        public override void SetarEstoqueNormal(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, System.DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            // The base call must come first, because the complementary entry below reads
            // Estoque.Id and Estoque.Quantidade after it returns.
            base.SetarEstoqueNormal(quantidade, quantidadeMaxima, quantidadeMinima, dataHoraMovimentacao, movimentacaoCancelada);

            // A cancelled movement or a cancelled item gets the base stock handling but no
            // complementary entry. Either flag alone is enough to skip it.
            if (movimentacaoCancelada || Cancelado)
                return;

            // Records the complementary stock entry from the stock id and quantity, the item's net
            // total, the movement time, DateTime.MinValue as the fifth argument, and the unit
            // price. For example, with TotalLiquido 25.00 and PrecoUnitario 2.50, those two values
            // pass through unchanged.
            EstoqueComplementar.AdicionarEstoqueComplementar(Estoque.Id, Estoque.Quantidade, TotalLiquido, dataHoraMovimentacao, System.DateTime.MinValue, PrecoUnitario);
        }
        
        /// <summary>
        /// Lot-controlled variant; it follows the same order as SetarEstoqueNormal: the base call
        /// first, then the cancellation check, then the complementary entry.
        /// </summary>
        public override void SetarEstoqueLoteNormal(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, bool medicamento, IEnumerable<object> lotes, System.DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            base.SetarEstoqueLoteNormal(quantidade, quantidadeMaxima, quantidadeMinima, medicamento, lotes, dataHoraMovimentacao, movimentacaoCancelada);

            if (movimentacaoCancelada || Cancelado)
                return;

            EstoqueComplementar.AdicionarEstoqueComplementar(Estoque.Id, Estoque.Quantidade, TotalLiquido, dataHoraMovimentacao, System.DateTime.MinValue, PrecoUnitario);
        }

        /// <summary>
        /// Grid variant of the same three-step pattern. The grades are used only by the base call,
        /// and the complementary entry does not depend on them.
        /// </summary>
        public override void SetarEstoqueGrade(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidaeMinima, IEnumerable<object> grades, System.DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            base.SetarEstoqueGrade(quantidade, quantidadeMaxima, quantidaeMinima, grades, dataHoraMovimentacao, movimentacaoCancelada);

            if (movimentacaoCancelada || Cancelado)
                return;

            EstoqueComplementar.AdicionarEstoqueComplementar(Estoque.Id, Estoque.Quantidade, TotalLiquido, dataHoraMovimentacao, System.DateTime.MinValue, PrecoUnitario);
        }

        /// <summary>
        /// Serial-number variant. The seriais go only to the base, and the complementary entry is
        /// built exactly as in the other stock overrides.
        /// </summary>
        public override void SetarEstoqueSerial(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, IEnumerable<string> seriais, System.DateTime dataHoraMovimentacao, bool movimentacaoCancelada)
        {
            base.SetarEstoqueSerial(quantidade, quantidadeMaxima, quantidadeMinima, seriais, dataHoraMovimentacao, movimentacaoCancelada);

            if (movimentacaoCancelada || Cancelado)
                return;

            EstoqueComplementar.AdicionarEstoqueComplementar(Estoque.Id, Estoque.Quantidade, TotalLiquido, dataHoraMovimentacao, System.DateTime.MinValue, PrecoUnitario);
        }

    }
}
