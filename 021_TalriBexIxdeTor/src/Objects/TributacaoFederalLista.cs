/*
 * Turns each stock item into one TributacaoFederal, without filtering and in input order, by
 * building its IPI settings and its PIS and COFINS settings from the item's fields. Blank CST
 * fields fall back to the exempt code for the matching direction, and a missing IPI enquadramento
 * code falls back to 999. The list is built once in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.IxdeTor.Objects
{
    public class TributacaoFederalLista
    {
        public IEnumerable<TributacaoFederal> TributacoesFederais { get; }

        public TributacaoFederalLista(IEnumerable<Estoque> estoques)
        {
            TributacoesFederais = GerarTributacoesFederais(estoques);
        }

        private IEnumerable<TributacaoFederal> GerarTributacoesFederais(IEnumerable<Estoque> estoques)
            => estoques.Select(CriarTributacaoFederal).ToList();

        private TributacaoFederal CriarTributacaoFederal(Estoque estoque)
        {
            return new TributacaoFederal(CriarTributacaoIpi(estoque), CriarTributacaoPisCofins(estoque), estoque.Registro.ToInt());
        }

        /// <summary>
        /// PIS and COFINS read the same entrada and saida CST fields and differ only in the rate,
        /// so a blank Cst_Pis_Cofins_Entrada sends both entrada values to the exempt code.
        /// </summary>
        private TributacaoPisCofins CriarTributacaoPisCofins(Estoque estoque)
        {
            var pisEntrada = CriarPisCofins(estoque.Aliq_Pis_Entrada, estoque.Cst_Pis_Cofins_Entrada, TipoCstPisCofins.Entrada);
            var pisSaida = CriarPisCofins(estoque.Aliq_Pis_Saida, estoque.Cst_Pis_Cofins_Saida, TipoCstPisCofins.Saida);
            var cofinsEntrada = CriarPisCofins(estoque.Aliq_Cofins_Entrada, estoque.Cst_Pis_Cofins_Entrada, TipoCstPisCofins.Entrada);
            var cofinsSaida = CriarPisCofins(estoque.Aliq_Cofins_Saida, estoque.Cst_Pis_Cofins_Saida, TipoCstPisCofins.Saida);


            return new TributacaoPisCofins(pisEntrada, pisSaida, cofinsEntrada, cofinsSaida);
        }

        private PisCofins CriarPisCofins(double percentual, string cst, TipoCstPisCofins tipoCstPisCofins)
        {
            // The CST is tested after whitespace removal; when nothing is left, the exempt code
            // for the given direction is used, and otherwise the cleaned text is converted with
            // ToInt.
            var codigoCst = cst.RemoverEspacosEmBranco().IsNullOrEmpty() ? tipoCstPisCofins == TipoCstPisCofins.Entrada ? CstPisCofins.PisCofinsEntradaIsento.CodigoCst : CstPisCofins.PisCofinsSaidaIsenta.CodigoCst : cst.RemoverEspacosEmBranco().ToInt();

            return new PisCofins(percentual.ToDecimal(), codigoCst);
        }

        /// <summary>
        /// Entrada and saida are built from the same rate, CST and enquadramento fields, so the
        /// only way they can differ is the fallback CST used when Cst_Ipi is blank.
        /// </summary>
        private TributacaoIpi CriarTributacaoIpi(Estoque estoque)
        {
            var ipiEntrada = CriarIpi(estoque.Ipi, estoque.Cst_Ipi, estoque.Enq_Ipi, TipoCstIpi.Entrada);
            var ipiSaida = CriarIpi(estoque.Ipi, estoque.Cst_Ipi, estoque.Enq_Ipi, TipoCstIpi.Saida);

            return new TributacaoIpi(ipiEntrada, ipiSaida);
        }

        private Ipi CriarIpi(double percentual, string cst, string codigoEnquadramentoIpi, TipoCstIpi tipoCstIpi)
        {
            var codigoCst = cst.RemoverEspacosEmBranco().IsNullOrEmpty() ? tipoCstIpi == TipoCstIpi.Entrada ? CstIpi.IpiEntradaIsenta.CodigoCst : CstIpi.IpiSaidaIsenta.CodigoCst : cst.RemoverEspacosEmBranco().ToInt();

            // The enquadramento is tested without whitespace removal, and 999 is used only when it
            // is null or empty.
            return new Ipi(percentual.ToDecimal(), codigoEnquadramentoIpi.IsNullOrEmpty() ? 999 : codigoEnquadramentoIpi.ToInt(), codigoCst);
        }
    }
}
