/*
 * Service item for a fiscal coupon that exposes IndiceAliquotaEcf and a separate subtotal and
 * total that use only the discount and other expenses the user typed in.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    using CadastrosAgg.NsCMNsBS;
    using CadastrosAgg.OperacoesFiscal;
    using CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
    using CadastrosAgg.TabelasPreco;
    using CadastrosAgg.TributacoesFederal.PISCOFINS;
    using CadastrosAgg.TributacoesMunicipal;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.Enum;
    using MongoDB.Bson;
    using PessoasHistorico;
    using ProdutosServicosHistorico;
    using CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using AuxiliaresAgg.Autorizacoes;

    public class ItemDocumentoFiscalSaidaServicoCupomFiscal : ItemDocumentoFiscalSaidaServico, IItemCupomFiscal
    {
        public virtual decimal SubTotalR => ((PrecoUnitario * Quantidade).TruncarDuasCasasDecimais());

        /// <summary>
        /// Uses the typed discount and other-expense values, not the proportional ones. For
        /// example, SubTotalR 10.00 with DescontoDigitado 1.50 and OutrasDespesasDigitado 0.25
        /// gives 8.75.
        /// </summary>
        public virtual decimal TotalR => (SubTotalR - DescontoDigitado) + OutrasDespesasDigitado;

        private int _indiceAliquotaEcf;
        public virtual int IndiceAliquotaEcf
        {
            get => _indiceAliquotaEcf;
            protected set => _indiceAliquotaEcf = value;
        }

        /// <summary>
        /// Uses the same formula as SubTotalR, so as defined here the two properties return the
        /// same value.
        /// </summary>
        public override decimal TotalBruto => (PrecoUnitario * Quantidade).TruncarDuasCasasDecimais();

        public ItemDocumentoFiscalSaidaServicoCupomFiscal()
        {
            this.DefaultForRepository();
        }
    }
}
