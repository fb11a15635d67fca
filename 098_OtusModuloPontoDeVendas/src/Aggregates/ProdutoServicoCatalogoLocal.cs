/*
 * Base class for catalog items: its protected constructor passes the selector and company record
 * to ProdutoServicoLocal with an empty search text and a null last argument.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MongoDB.Bson.Serialization.Attributes;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ProdutoServicoCatalogoLocal : ProdutoServicoLocal
    {
        protected ProdutoServicoCatalogoLocal(Seletor<IPainel> seletor, ProdutoServicoEmpresa produtoServicoEmpresa)
            : base(seletor, string.Empty, produtoServicoEmpresa, null)
        {
        }
    }
}
