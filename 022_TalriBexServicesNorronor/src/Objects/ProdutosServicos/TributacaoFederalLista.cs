/*
 * Builds one federal tax record per stock row in the constructor, deriving IPI and PIS/COFINS
 * settings for both entry and exit. Each CST text is stripped of whitespace. When nothing remains,
 * the isenta CST constant for that direction is used; otherwise the stripped text is converted
 * with ToInt.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using static TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.CstIpi;
using static TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.CstPisCofins;
using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class TributacaoFederalLista {
        public TributacaoFederalLista(IEnumerable<TEstoque> estoques) {
            TributacoesFederais = GerarTributacoesFederais(estoques);
        }

        /// <summary>
        /// ToList creates the records once, so Ids later set through SetarId survive
        /// re-enumeration.
        /// </summary>
        private IEnumerable<TributacaoFederal> GerarTributacoesFederais(IEnumerable<TEstoque> estoques) => estoques
            .Select(CriarTributacaoFederal).ToList();

        private TributacaoFederal CriarTributacaoFederal(TEstoque estoque)
            => new TributacaoFederal(CriarTributacaoIpi(estoque), CriarTributacaoPisCofins(estoque), estoque.controle);

        private TributacaoPisCofins CriarTributacaoPisCofins(TEstoque estoque) {
            // Entry and exit share the same rate and CST text; only the default for an empty CST
            // differs by direction.
            var pisEntrada = CriarPisCofins(estoque.percpis, estoque.codtributacaopis, TipoCstPisCofins.Entrada);
            var pisSaida = CriarPisCofins(estoque.percpis, estoque.codtributacaopis, TipoCstPisCofins.Saida);
            var cofinsEntrada = CriarPisCofins(estoque.perccofins, estoque.codtributacaocofins, TipoCstPisCofins.Entrada);
            var cofinsSaida = CriarPisCofins(estoque.perccofins, estoque.codtributacaocofins, TipoCstPisCofins.Saida);
            return new TributacaoPisCofins(pisEntrada, pisSaida, cofinsEntrada, cofinsSaida);
        }

        private PisCofins CriarPisCofins(decimal percentual, string cst, TipoCstPisCofins tipoCstPisCofins) {
            // For example, " 01 " is stripped to "01" and converted, while "" or " " picks
            // PisCofinsEntradaIsento or PisCofinsSaidaIsenta depending on direction.
            var codigoCst = cst.RemoverEspacosEmBranco().IsNullOrEmpty() ?
                tipoCstPisCofins == TipoCstPisCofins.Entrada ? PisCofinsEntradaIsento.CodigoCst : PisCofinsSaidaIsenta.CodigoCst :
                cst.RemoverEspacosEmBranco().ToInt();
            return new PisCofins(percentual, codigoCst);
        }

        private TributacaoIpi CriarTributacaoIpi(TEstoque estoque) {
            var ipiEntrada = CriarIpi(estoque.percipi, estoque.codtributacaoipi, estoque.codigoenquadramentoipi, TipoCstIpi.Entrada);
            var ipiSaida = CriarIpi(estoque.percipi, estoque.codtributacaoipi, estoque.codigoenquadramentoipi, TipoCstIpi.Saida);
            return new TributacaoIpi(ipiEntrada, ipiSaida);
        }

        private Ipi CriarIpi(decimal percentual, string cst, string codigoEnquadramentoIpi, TipoCstIpi tipoCstIpi) {
            var codigoCst = cst.RemoverEspacosEmBranco().IsNullOrEmpty() ?
                tipoCstIpi == TipoCstIpi.Entrada ? IpiEntradaIsenta.CodigoCst : IpiSaidaIsenta.CodigoCst :
                cst.RemoverEspacosEmBranco().ToInt();
            // An empty classification code becomes 999. Unlike the CST, this code is not stripped,
            // so whitespace-only text goes to ToInt unchanged.
            return new Ipi(percentual, codigoEnquadramentoIpi.IsNullOrEmpty() ? 999 : codigoEnquadramentoIpi.ToInt(), codigoCst);
        }

        public IEnumerable<TributacaoFederal> TributacoesFederais { get; }
    }
}
