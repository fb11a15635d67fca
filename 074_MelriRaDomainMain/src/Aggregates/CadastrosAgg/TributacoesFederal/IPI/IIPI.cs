/*
 * Core IPI contract: exposes the CST and the enquadramento code, and accepts an IItemProduto
 * through SetarItem or SetarItemSemAdicionarImposto, two setters whose signatures differ only in
 * their names.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosEnquadramentoIPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public interface IIPI
    {
        ICSTIPI CstIPI { get; }

        CodigoEnquadramentoIPI CodigoEnquadramentoIPI { get; }

        void SetarItem(IItemProduto item);
        void SetarItemSemAdicionarImposto(IItemProduto item);
    }
}
