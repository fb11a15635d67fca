/*
 * Sells one item on the printer's open fiscal receipt: a tax code is looked up from the item's
 * taxation type and rate, code, unit and description go through LimparEspacos and CopiarTexto with
 * limits 14, 2 and 200, then named parameters are built and sent as one VendeItem command.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    public class ZpmDefault : ZpmBase
    {
        #region Venda de itens

        public override void VenderItemCupomFiscal(IEcfProdutoServico produtoServico)
        {
            var codigoAliquota = EncontrarAliquota(produtoServico.TipoTributacao, produtoServico.PercentualAliquota);
            var codigo = produtoServico.Codigo.LimparEspacos().CopiarTexto(14);
            var unidade = produtoServico.UnidadeMedida.LimparEspacos().CopiarTexto(2);
            var descricao = produtoServico.Descricao.LimparEspacos().CopiarTexto(200);

            // Runs before any AdicionarParametro so that parameters from an earlier command are
            // not sent with this one.
            LimparParametrosDoEcf();

            AdicionarParametro("CodAliquota", codigoAliquota.ToInt());
            AdicionarParametro("CodProduto", codigo);
            AdicionarParametro("NomeProduto", descricao);
            // Quantity and price each use their own decimal-place count from ZpmBase.
            AdicionarParametro("Quantidade", produtoServico.Quantidade, CasasDecimaisQuantidade);
            AdicionarParametro("PrecoUnitario", produtoServico.PrecoUnitario, CasasDecimaisPrecoUnitario);
            AdicionarParametro("Unidade", unidade);
            // Every item is sold under department 0.
            AdicionarParametro("CodDepartamento", 0);

            ExecutarComandoNoEcf("VendeItem");
        }

        #endregion
    }
}
