/*
 * Turns one sale item row (Itevendas) or purchase item row (Itecompras) into a movement item,
 * converting text amounts to decimals and attaching ICMS, PIS, COFINS and IPI parts. Both
 * constructors follow the same steps. The sale constructor also records the seller and copies the
 * row's cancelled flag, while the purchase constructor always sets Cancelado to false. In both,
 * IPI uses the CST and enquadramento code from IpiSaida of the given TributacaoIpi.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Types;
using System;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class MovimentacaoItem
    {
        public MovimentacaoItem(Itevendas iteVenda, ProdutoServico produtoEServico, TributacaoIpi tributacaoIpi, PessoaHistorico vendedor)
        {
            CodigoInterno = iteVenda.Codigo;
            Quantidade = iteVenda.Qtd.ToDecimal();
            Preco = iteVenda.Valor_Unita.ToDecimal();
            DataHora = iteVenda.Data_Emissao;
            Cancelado = iteVenda.Cancelada;
            Historico = new ItemHistorico(produtoEServico);
            // The CFOP text is passed through RetirarCaracterEspecial before integer conversion.
            CodigoCfop = iteVenda.Cfop.RetirarCaracterEspecial().ToInt();
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = iteVenda.Valor_Desco.ToDecimal();
            Total = iteVenda.Valor_Total.ToDecimal();
            // The gross value is unit price times quantity before discount, e.g. 2.50 × 4 = 10.00.
            // Total is taken as stored, not recomputed.
            TotalBruto = iteVenda.Valor_Unita.ToDecimal() * iteVenda.Qtd.ToDecimal();
            OutrasDespesas = iteVenda.Valor_OutDe.ToDecimal();
            Frete = iteVenda.Valor_Frete.ToDecimal();
            Seguro = iteVenda.Valor_Segur.ToDecimal();
            ItemIcms = new ItemIcms(iteVenda, produtoEServico.Cest);

            // PIS and COFINS parts are only created when their ST field has content after
            // whitespace removal; otherwise ItemPis or ItemCofins stays null.
            if (iteVenda.Pis_St.RemoverEspacosEmBranco().IsNotNullOrEmpty())
                ItemPis = new ItemPisCofins(iteVenda, TipoPisCofins.Pis);

            if (iteVenda.Cofins_St.RemoverEspacosEmBranco().IsNotNullOrEmpty())
                ItemCofins = new ItemPisCofins(iteVenda, TipoPisCofins.Cofins);

            // IPI is always built, so tributacaoIpi and its IpiSaida must be non-null.
            ItemIpi = new ItemIpi(iteVenda, tributacaoIpi.IpiSaida.Cst, tributacaoIpi.IpiSaida.CodigoEnquadramento);

            Quantidade = iteVenda.Qtd.ToDecimal();
            Vendedor = vendedor;
        }

        public MovimentacaoItem(Itecompras itecompras, ProdutoServico produtoEServico, TributacaoIpi tributacaoIpi)
        {
            CodigoInterno = itecompras.Codigo;
            Quantidade = itecompras.Qtd.ToDecimal();
            Preco = itecompras.Valor_Unita.ToDecimal();
            DataHora = itecompras.Data_Emissao;
            Cancelado = false;
            Historico = new ItemHistorico(produtoEServico);
            CodigoCfop = itecompras.Cfop.RetirarCaracterEspecial().ToInt();
            CodigoUnidadeMedida = produtoEServico.IdUnidadeMedida;
            DescontoCalculado = itecompras.Valor_Desco.ToDecimal();
            Total = itecompras.Valor_Total.ToDecimal();
            TotalBruto = itecompras.Valor_Unita.ToDecimal() * itecompras.Qtd.ToDecimal();
            OutrasDespesas = itecompras.Valor_OutDe.ToDecimal();
            Frete = itecompras.Valor_Frete.ToDecimal();
            Seguro = itecompras.Valor_Segur.ToDecimal();
            ItemIcms = new ItemIcms(itecompras, produtoEServico.Cest);

            if (itecompras.Pis_St.RemoverEspacosEmBranco().IsNotNullOrEmpty())
                ItemPis = new ItemPisCofins(itecompras, TipoPisCofins.Pis);

            if (itecompras.Cofins_St.RemoverEspacosEmBranco().IsNotNullOrEmpty())
                ItemCofins = new ItemPisCofins(itecompras, TipoPisCofins.Cofins);

            // The purchase item also takes IPI data from IpiSaida.
            ItemIpi = new ItemIpi(itecompras, tributacaoIpi.IpiSaida.Cst, tributacaoIpi.IpiSaida.CodigoEnquadramento);

            Quantidade = itecompras.Qtd.ToDecimal();
        }
        public string CodigoInterno { get; }
        public decimal Quantidade { get; }
        public decimal Preco { get; }
        public DateTime DataHora { get; }
        public bool Cancelado { get; }
        public ItemHistorico Historico { get; }
        public int CodigoCfop { get; }
        public int CodigoUnidadeMedida { get; }
        public decimal DescontoCalculado { get; }
        public decimal Total { get; }
        public decimal TotalBruto { get; }
        public decimal OutrasDespesas { get; }
        public decimal Frete { get; }
        public decimal Seguro { get; }
        /// <summary>
        /// The seller comes only from the sale constructor. Tecnico is set by neither constructor,
        /// so it is null unless assigned afterwards.
        /// </summary>
        public PessoaHistorico Vendedor { get; set; }
        public PessoaHistorico Tecnico { get; set; }
        public ItemIcms ItemIcms { get; }
        public ItemPisCofins ItemPis { get; }
        public ItemPisCofins ItemCofins { get; }
        public ItemIpi ItemIpi { get; }

    }
}
