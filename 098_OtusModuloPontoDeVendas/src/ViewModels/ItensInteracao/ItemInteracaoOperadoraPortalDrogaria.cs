/*
 * Interaction item holding an Operadora with a description; Limpar is empty, so clearing leaves
 * the chosen operator unchanged.
 */
using XamlFilter.View;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoOperadoraPortalDrogaria : ItemInteracaoBase<ItemInteracaoOperadoraPortalDrogaria, Operadora>
    {
        public ItemInteracaoOperadoraPortalDrogaria()
        {
        }

        public ItemInteracaoOperadoraPortalDrogaria(string descricao, Operadora valor) : base(descricao, valor)
        {
        }

        public override void Limpar()
        {
        }
    }
}
