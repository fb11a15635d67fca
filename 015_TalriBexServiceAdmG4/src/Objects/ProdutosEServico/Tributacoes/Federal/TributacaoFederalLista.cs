/*
 * Turns each Estoque row into one TributacaoFederal, built eagerly in the constructor. For every
 * row it builds entry and exit IPI settings and entry and exit PIS and COFINS settings, converting
 * double rates to decimal and string CSTs to nullable ints, then pairs them with the row's Codigo.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal
{
    public class TributacaoFederalLista
    {
        public TributacaoFederalLista(IEnumerable<Estoque> estoques)
        {
            TributacoesFederais = GerarTributacoesFederais(estoques);
        }

        private IEnumerable<TributacaoFederal> GerarTributacoesFederais(IEnumerable<Estoque> estoques)
        {
            // ToList runs every conversion once here, so TributacoesFederais keeps one result per
            // row in input order and does not re-read the source.
            return estoques.Select(CriarTributacaoFederal).ToList();
        }

        private TributacaoFederal CriarTributacaoFederal(Estoque estoque)
        {
            return new TributacaoFederal(CriarTributacaoIpi(estoque), CriarTributacaoPisCofins(estoque), estoque.Codigo);
        }

        private TributacaoPisCofins CriarTributacaoPisCofins(Estoque estoque)
        {
            // Entry settings come from the _Entrada fields and exit settings from the unsuffixed
            // ones.
            var pisEntrada = CriarPisCofins(estoque.Pis_Base_Entrada, estoque.Pis_Aliq_Entrada,
                estoque.Pis_Sub_Base_Entrada, estoque.Pis_Sub_Aliq_Entrada, estoque.Pis_St_Entrada);

            var pisSaida = CriarPisCofins(estoque.Pis_Base, estoque.Pis_Aliq, estoque.Pis_Sub_Base,
                estoque.Pis_Sub_Aliq, estoque.Pis_St);

            var cofinsEntrada = CriarPisCofins(estoque.Cofins_Base_Entrada, estoque.Cofins_Aliq_Entrada,
                estoque.Cofins_Sub_Base_Entrada, estoque.Cofins_Sub_Aliq_Entrada, estoque.Cofins_St_Entrada);

            var cofinsSaida = CriarPisCofins(estoque.Cofins_Base, estoque.Cofins_Aliq, estoque.Cofins_Sub_Base,
                estoque.Cofins_Sub_Aliq, estoque.Cofins_St);

            return new TributacaoPisCofins(pisEntrada, pisSaida, cofinsEntrada, cofinsSaida);
        }

        private PisCofins CriarPisCofins(double percentualBaseCalculo, double percentual, double percentualBaseCalculoSt, double percentualSt, string cst)
        {
            // Arguments map one-to-one onto PisCofins: base, rate, St base, St rate, then the CST
            // through ToNullableInt.
            return new PisCofins(percentualBaseCalculo.ToDecimal(), percentual.ToDecimal(), percentualBaseCalculoSt.ToDecimal(), percentualSt.ToDecimal(), cst.ToNullableInt());
        }

        private TributacaoIpi CriarTributacaoIpi(Estoque estoque)
        {
            // Entry uses the purchase IPI rate and exit the sale rate; both share the
            // enquadramento code, which is 0 when CodigosEnquadramentoIpi is null.
            var ipiEntrada = CriarIpi(estoque.Per_Ipi_Compra, estoque.CodigosEnquadramentoIpi.IsNotNull() ? estoque.CodigosEnquadramentoIpi.Codigo.ToInt() : 0, estoque.Ipi_St_Entrada);
            var ipiSaida = CriarIpi(estoque.Per_Ipi_Venda, estoque.CodigosEnquadramentoIpi.IsNotNull() ? estoque.CodigosEnquadramentoIpi.Codigo.ToInt() : 0, estoque.Ipi_St_Saida);

            return new TributacaoIpi(ipiEntrada, ipiSaida);
        }

        private Ipi CriarIpi(double percentual, int codigoEnquadramento, string cst)
        {
            // Unlike PIS and COFINS, the rate goes through ToDecimalAndRound(0), and the per-unit
            // value is always 0.
            return new Ipi(percentual.ToDecimalAndRound(0), 0, codigoEnquadramento, cst.ToNullableInt());
        }

        public IEnumerable<TributacaoFederal> TributacoesFederais { get; }
    }
}
