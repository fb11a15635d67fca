/*
 * Models a service item on an inbound document. Every value, including the municipality IBGE code,
 * price table id and CFOP, goes straight to the service base. The class then overrides only the
 * PIS and COFINS hooks so that both taxes use the entry-side PIS/COFINS type with the Entrada CST.
 * Unlike the entry product item, it defines no IPI hook, no conversion factor and no stock
 * overrides, so whatever the service base does for those applies unchanged.
 */
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    /// <summary>
    /// Service counterpart of the entry product item. Its PIS and COFINS handling matches that
    /// class line for line.
    /// </summary>
    public class ItemDocumentoEntradaServico : ItemDocumentoServico
    {
        /// <summary>
        /// The last three parameters are optional. If omitted, the indicator defaults to
        /// NaoAplicavel and the manufacturer CNPJ and benefit code default to empty strings, and
        /// all three are forwarded to the base.
        /// </summary>
        public ItemDocumentoEntradaServico(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete, decimal seguro, decimal totalLiquido, decimal totalBruto,
            System.DateTime dataHora, string observacao, int codigoIbgeMunicipioOcorrencia, int idProdutoServico, string ncmNbs, bool cancelado, string observacaoDigitada, int idTabelaPreco, int cfop, 
            TipoIndicadorEscalaRelevante indicadorEscalaRelevante = TipoIndicadorEscalaRelevante.NaoAplicavel, string cnpjFabricante = "", string codigoBeneficioFiscal="")
            : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, totalLiquido, totalBruto,
                dataHora, observacao, codigoIbgeMunicipioOcorrencia, idProdutoServico, ncmNbs, cancelado, observacaoDigitada, idTabelaPreco, cfop, indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscal)
        {
        }

        /// <summary>
        /// The default PIS for an entry service is an empty entry-side PIS/COFINS object.
        /// </summary>
        public override void CriarPisPadrao()
        {
            Pis = new PisCofinsItemEntrada();
        }

        /// <summary>
        /// The default COFINS uses the same entry-side type as PIS.
        /// </summary>
        public override void CriarCofinsPadrao()
        {
            Cofins = new PisCofinsItemEntrada();
        }

        /// <summary>
        /// Replaces Pis with a new entry object typed Entrada. It passes the CST, the normal and
        /// substitution-tax rates and bases, and the values in the order received.
        /// </summary>
        public override void SetarPis(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, decimal valorBaseCalculo, decimal valor, decimal valorBaseCalculoSt, decimal valorSt, int codigoNaturezaReceita = 0)
        {
            Pis = new PisCofinsItemEntrada(Enums.TributacoesFederais.TipoCstPisCofins.Entrada, codigoCst, percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria, valorBaseCalculo, valor, valorBaseCalculoSt, valorSt);
        }

        /// <summary>
        /// Same construction as SetarPis, stored in Cofins, so both taxes on a service entry always
        /// carry the Entrada CST type.
        /// </summary>
        public override void SetarCofins(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, decimal valorBaseCalculo, decimal valor, decimal valorBaseCalculoSt, decimal valorSt, int codigoNaturezaReceita = 0)
        {
            Cofins = new PisCofinsItemEntrada(Enums.TributacoesFederais.TipoCstPisCofins.Entrada, codigoCst, percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria, valorBaseCalculo, valor, valorBaseCalculoSt, valorSt);
        }

    }
}
