/*
 * Produces the Registro4710 item records of one fiscal coupon, one per entry in ItensCupomFiscal
 * and in that order. The coupon is set through ComCupomFiscal after Criar and read back from
 * CupomFiscal. For each item the method takes the product-item and fuel-item views of the item.
 * For fuel items it looks up the fueling record through ArquivoDominioBuilder. It then copies
 * quantities, values and the ICMS, PIS and COFINS figures into the record, using zero or null
 * where a view does not apply.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro4710Builder
    {
        //Variáveis de Propriedades
        private CupomFiscal cupomFiscal;


        //Contrutores da Classe
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro4710Builder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro4710Builder(CupomFiscal cupomfiscal)
        {
            CupomFiscal = cupomfiscal;
        }

        //Métodos da Classe
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro4710Builder Build()
        {
            return new Registro4710Builder(CupomFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro4710Builder Criar()
        {
            return new Registro4710Builder();
        }

        //Métodos de Acesso SET
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro4710Builder ComCupomFiscal(CupomFiscal cupomfiscal)
        {
            CupomFiscal = cupomfiscal;
            // The coupon is stored on this instance and then copied into the new builder that
            // Build returns.
            return Build();
        }

        //MÉTODOS DA CLASSASE 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Registro4710> CriarRegistro4710()
        {
            // The PIS/COFINS base reduction written for each item is this value minus the item's
            // PIS base percentage.
            const int maximupPercentualReducaoBaseCalculoPisCofins = 100;

            var registros4710 = new List<Registro4710>();
            // A builder made by Criar without ComCupomFiscal has no coupon, so this line throws
            // NullReferenceException.
            foreach (var item in CupomFiscal.ItensCupomFiscal)
            {
                var itemCupomFiscalProdutoServico = item.To<ItemDocumentoFiscalSaidaProdutoCupomFiscal>();
                // When the item is not a product item, percentual stays null, and the ICMS base,
                // rate and value all fall back to zero.
                var percentual = itemCupomFiscalProdutoServico?.Percentual.To<IPercentualTributado>();

                // Stays null for non-fuel items, which leaves the nozzle and tank fields null.
                RegistroAbastecimento abastecimento = null;
                var itemCombustivel = item.To<IItemSaidaCombustivel>();
                // This guard means only items seen as fuel sales query fueling records.
                if (itemCombustivel.IsNotNull())
                {
                    // The fueling record is looked up by the item's fueling reference within the
                    // coupon's company.
                    abastecimento = ArquivoDominioBuilder.GetInstance().ActionObterAbastecimentoPorId(itemCombustivel.AbastecimentoReferencia, CupomFiscal.EmpresaReferencia);
                }

                // A cancelled item reports its full quantity and net total as cancelled; otherwise
                // both are zero. The net total also fills the ICMS-exempt field for Isenta or
                // IsentaTributado, and the non-incidence field for NaoTributavel or
                // NaoIncidenciaTributado. The per-unit taxable quantity is the item quantity only
                // when the tax is IPISCOFINSPorUnidade. In the last argument, subtraction binds
                // before ??, so a PIS base of 60 gives 100 - 60 = 40. A PIS that is not
                // IPISCOFINSTributado makes the difference null, which yields zero.
                registros4710.Add(Registro4710.Criar().ComCodigoProduto(item.ProdutoServico.CodigoInterno).ComQuantidade(item.Quantidade).ComQuantidadeCancelada(item.Cancelado ? item.Quantidade : decimal.Zero).ComUnidadeMedidaComercializada(item.ProdutoServico.UnidadeMedida.Sigla).ComValorUnitario(item.PrecoUnitario).ComValorTotalBruto(item.TotalBruto).ComValorDescontoSobreCupom(item.DescontoDigitado).ComValorCancelamentos(item.Cancelado ? item.TotalLiquido : decimal.Zero).ComValorLiquido(item.TotalLiquido).ComSituacaoTributaria(item.Tributacao.RetornarDescricaoPeloValor<SiglaPafAttribute>()).ComCfop(item.OperacaoFiscal.Cfop.Codigo).ComSituacaoTributaria(itemCupomFiscalProdutoServico?.Percentual.SituacaoTributaria.Codigo.ToString()).ComBaseCalculoIcms(percentual?.ValorBaseCalculo ?? decimal.Zero).ComAliquotaIcms(percentual?.PercentualIcms ?? decimal.Zero).ComValorImpostoIcms(percentual?.Valor ?? decimal.Zero).ComBaseCalculoPis(item.PIS.To<IPISCOFINSTributado>()?.PercentualBaseCalculo ?? decimal.Zero).ComAliquotaPis(item.PIS.To<IPISCOFINSTributado>()?.Percentual ?? decimal.Zero).ComValorImpostoPis(item.PIS.To<IPISCOFINSTributado>()?.Valor ?? decimal.Zero).ComBaseCalculoCofins(item.COFINS.To<IPercentualTributado>()?.ValorBaseCalculo ?? decimal.Zero).ComAliquotaCofins(item.COFINS.To<IPISCOFINSTributado>()?.Valor ?? decimal.Zero).ComAliquotaCofins(item.COFINS.To<IPISCOFINSTributado>()?.Percentual ?? decimal.Zero).ComValorAcrescimos(item.OutrasDespesasDigitado).ComValorIsentosIcms(item.Tributacao == Tributacao.Isenta || item.Tributacao == Tributacao.IsentaTributado ? item.TotalLiquido : decimal.Zero).ComValorNaoIncidenciaIcms(item.Tributacao == Tributacao.NaoTributavel || item.Tributacao == Tributacao.NaoIncidenciaTributado ? item.TotalLiquido : decimal.Zero).ComValorAdquiridaSubtriDF(decimal.Zero).ComValorIssqnDF(decimal.Zero).ComCstPis(item.PIS.CstPISCOFINS.Codigo).ComCstCofins(item.COFINS.CstPISCOFINS.Codigo).ComNumeroBico(abastecimento?.Abastecimento.NumeroDoBicoNoSoftware.ToString()).ComQuantidadeTributadaPisPorUnidadeMedida(item.PIS.Is<IPISCOFINSPorUnidade>() ? item.Quantidade : decimal.Zero).ComValorUnidadePisPorUnidadeMedida(item.PIS.To<IPISCOFINSPorUnidade>()?.ValorUnidade ?? decimal.Zero).ComValorPisPorUnidadeMedida(item.PIS.To<IPISCOFINSPorUnidade>()?.Valor ?? decimal.Zero).ComQuantidadeTributadaCofinsPorUnidadeMedida(item.COFINS.Is<IPISCOFINSPorUnidade>() ? item.Quantidade : decimal.Zero).ComValorUnidadeCofinsPorUnidadeMedida(item.COFINS.To<IPISCOFINSPorUnidade>()?.ValorUnidade ?? decimal.Zero).ComValorCofinsPorUnidadeMedida(item.COFINS.To<IPISCOFINSPorUnidade>()?.Valor ?? decimal.Zero).ComNaturezaReceitaPis(item.PIS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo.ToString()).ComNaturezaReceitaCofins(item.COFINS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo.ToString()).ComExclusaoCooperativa(decimal.Zero).ComNumeroTanque(abastecimento?.Abastecimento.NumeroDoTanque).ComCodigoRecolhimentoPis(null).ComCodigoRecolhimentoCofins(null).ComPercentualReducaoBaseCalculoPisCofins(maximupPercentualReducaoBaseCalculoPisCofins - item.PIS.To<IPISCOFINSTributado>()?.PercentualBaseCalculo ?? decimal.Zero));
            }

            // A coupon with no items returns an empty list.
            return registros4710;
        }


        //Propriedades da Classe
        public virtual CupomFiscal CupomFiscal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => cupomFiscal;

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => cupomFiscal = value;
        }
    }
}
