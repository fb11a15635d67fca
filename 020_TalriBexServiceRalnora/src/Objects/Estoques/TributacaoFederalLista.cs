/*
 * Turns a sequence of stock items into federal tax records, one per item, when the object is
 * constructed. The constructor hands the items to GerarTributacoesFederais, which maps each one
 * through CriarTributacaoFederal. That method builds an IPI part with CriarTributacaoIpi and
 * CriarIpi, and a PIS/COFINS part with CriarTributacaoPisCofins and CriarPisCofins, then tags the
 * result with the item's Codigo. Both builders clean the CST text and substitute an exempt CST
 * code when nothing usable remains.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class TributacaoFederalLista
    {
        public TributacaoFederalLista(IEnumerable<Estoque> estoques)
        {
            TributacoesFederais = GerarTributacoesFederais(estoques);
        }

        public IEnumerable<TributacaoFederal> TributacoesFederais { get; }

        private IEnumerable<TributacaoFederal> GerarTributacoesFederais(IEnumerable<Estoque> estoques)
        {
            // ToList runs the projection once, inside the constructor, so TributacoesFederais is a
            // materialized list in input order rather than a query re-run on each enumeration;
            // items with the same Codigo yield separate entries.
            return estoques.Select(CriarTributacaoFederal).ToList();
        }

        private TributacaoFederal CriarTributacaoFederal(Estoque estoque)
        {
            return new TributacaoFederal(CriarTributacaoIpi(estoque), CriarTributacaoPisCofins(estoque), estoque.Codigo);
        }

        private TributacaoPisCofins CriarTributacaoPisCofins(Estoque estoque)
        {
            // The PisE_ and CofinsE_ fields go with TipoCstPisCofins.Entrada and the plain Pis_
            // and Cofins_ fields with Saida; the direction only matters when the CST is blank and
            // a default has to be picked.
            var pisEntrada = CriarPisCofins(estoque.PisE_Base_Nor, estoque.PisE_Aliq_Nor, estoque.PisE_Base_Sub, estoque.PisE_Aliq_Sub, estoque.PisE_Codigo, TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.Entrada);
            var pisSaida = CriarPisCofins(estoque.Pis_Base_Nor, estoque.Pis_Aliq_Nor, estoque.Pis_Base_Sub, estoque.Pis_Aliq_Sub, estoque.Pis_Codigo, TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.Saida);
            var cofinsEntrada = CriarPisCofins(estoque.CofinsE_Base_Nor, estoque.CofinsE_Aliq_Nor, estoque.CofinsE_Base_Sub, estoque.CofinsE_Aliq_Sub, estoque.CofinsE_Codigo, TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.Entrada);
            var cofinsSaida = CriarPisCofins(estoque.Cofins_Base_Nor, estoque.Cofins_Aliq_Nor, estoque.Cofins_Base_Sub, estoque.Cofins_Aliq_Sub, estoque.Cofins_Codigo, TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.Saida);
            return new TributacaoPisCofins(pisEntrada, pisSaida, cofinsEntrada, cofinsSaida);
        }
        
        private PisCofins CriarPisCofins(double percentualBaseCalculo, double percentual, double percentualBaseCalculoSt, double percentualSt, string cst, TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins tipoCstPisCofins)
        {
            // The CST text goes through the cleanup helper chain. If nothing remains, Entrada
            // falls back to PisCofinsEntradaIsento.CodigoCst and Saida to
            // PisCofinsSaidaIsenta.CodigoCst; otherwise the cleaned text is converted with ToInt.
            // Example: a blank CST with Saida yields the exempt exit code.
            var cstInt = cst.RemoverAcentos().RemoverLetras().RetirarCaracterEspecial().RemoverEspacosEmBranco().IsNullOrEmpty() ? tipoCstPisCofins == TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.Entrada ? TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.CstPisCofins.PisCofinsEntradaIsento.CodigoCst : TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.CstPisCofins.PisCofinsSaidaIsenta.CodigoCst : cst.RemoverAcentos().RemoverLetras().RetirarCaracterEspecial().RemoverEspacosEmBranco().ToInt();
            return new PisCofins(percentualBaseCalculo.ToDecimal(), percentual.ToDecimal(), percentualBaseCalculoSt.ToDecimal(), percentualSt.ToDecimal(), cstInt);
        }

        private TributacaoIpi CriarTributacaoIpi(Estoque estoque)
        {
            // Both Ipi values share Val_Ipi_Uni and the EnqIpi code; when EnqIpi is null the ?.
            // operator yields null, and CriarIpi then substitutes 999.
            var ipiSaida = CriarIpi(estoque.Aliq_Ipi_Venda, estoque.Val_Ipi_Uni, estoque.Ipi_Codigo_Venda, estoque.EnqIpi?.Codigo, TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstIpi.Entrada);
            var ipiEntrada = CriarIpi(estoque.Aliq_Ipi, estoque.Val_Ipi_Uni, estoque.Ipi_Codigo, estoque.EnqIpi?.Codigo, TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstIpi.Saida);
            return new TributacaoIpi(ipiSaida, ipiEntrada);
        }

        private Ipi CriarIpi(double percentual, double valorUnidade, string cst, string codigoEnquadramentoIpi, TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstIpi tipoCstIpi)
        {
            // Same cleanup and fallback as CriarPisCofins, choosing between IpiEntradaIsenta and
            // IpiSaidaIsenta according to tipoCstIpi.
            var cstInt = cst.RemoverAcentos().RemoverLetras().RetirarCaracterEspecial().RemoverEspacosEmBranco().IsNullOrEmpty() ? tipoCstIpi == TalriBex.Framework.Models.Enums.TributacoesFederais.TipoCstIpi.Entrada ? TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.CstIpi.IpiEntradaIsenta.CodigoCst : TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.CstIpi.IpiSaidaIsenta.CodigoCst : cst.RemoverAcentos().RemoverLetras().RetirarCaracterEspecial().RemoverEspacosEmBranco().ToInt();
            // Rates are converted from double to decimal with ToDecimal. A null or empty
            // enquadramento code becomes 999; any other code is parsed with ToInt.
            return new Ipi(percentual.ToDecimal(), valorUnidade.ToDecimal(), codigoEnquadramentoIpi.IsNullOrEmpty() ? 999 : codigoEnquadramentoIpi.ToInt(),  cstInt);
        }
    }
}
