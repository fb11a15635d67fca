/*
 * Builds one Registro64 record from a single fiscal document item, carrying its freight, other
 * expenses, PIS/COFINS base, values and rates, and fund-for-combating-poverty (FCP) amounts.
 * Callers start from Criar, attach the item with ComItem, then call CriarRegistro64 on the builder
 * that ComItem returns.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;

using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

using MelriRa.Infrastructure.Crosscutting.Helper;

using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro64Builder
    {
        public virtual IItemDocumentoFiscal Item { get; protected set;}
        
        /// <summary>
        /// Returns a fresh builder holding the same Item, so each fluent step hands back a new
        /// instance instead of this one.
        /// </summary>
        protected virtual Registro64Builder Build()
        {
            return new Registro64Builder(Item);
        }

        Registro64Builder()
        { }
        
        Registro64Builder(IItemDocumentoFiscal item)
        {
 
            Item = item;
        }

        public static Registro64Builder Criar()
        {
            return new Registro64Builder();
        }

        /// <summary>
        /// Item is set on the current builder before it is copied, so both the original and the
        /// returned builder end up holding the item.
        /// </summary>
        public virtual Registro64Builder ComItem(IItemDocumentoFiscal item)
        {
            Item = item;

            return Build();
        }

        /// <summary>
        /// Item must already be set through ComItem. Each PIS or COFINS figure is read only when
        /// that tax object converts to IPISCOFINSTributado, and any null conversion yields 0. The
        /// FCP amounts need Item to convert to a product item whose Percentual converts to the
        /// matching percentual interface, again falling back to 0. The NTN abatement and FCP
        /// retention fields are always 0.
        /// </summary>
        public virtual Registro64 CriarRegistro64()
        {

            return Registro64.Criar()      
											.ComFrete(Item.Frete)
											.ComOutrasDespesas(Item.TotalOutrasDespesas)  
											.ComBasePisCofins((HelperObject.To<IPISCOFINSTributado>(Item.PIS)?.ValorBaseCalculo ?? 0))
											.ComValorPis(HelperObject.To<IPISCOFINSTributado>(Item.PIS)?.Valor ?? 0)  
											.ComValorCofins((HelperObject.To<IPISCOFINSTributado>(Item.COFINS)?.Valor ?? 0))
											.ComAliquotaPis((HelperObject.To<IPISCOFINSTributado>(Item.PIS)?.Percentual ?? 0))               
											.ComAliquotaCofins((HelperObject.To<IPISCOFINSTributado>(Item.COFINS)?.Percentual ?? 0))  
											.ComAbatimentoNTNComercial(0) 
											.ComFcpOperacaoPropria(HelperObject.To<IPercentualFundoCombatePobreza>(HelperObject.To<IItemDocumentoFiscalProduto>(Item)?.Percentual)?.ValorICMSFundoCombatePobreza ?? 0)  
											.ComFcpSubstituicaoTributaria(HelperObject.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(HelperObject.To<IItemDocumentoFiscalProduto>(Item)?.Percentual)?.ValorFundoCombatePobrezaStInterno ?? 0) 
											.ComFcpRetencao(0);
        }   
    }
}
