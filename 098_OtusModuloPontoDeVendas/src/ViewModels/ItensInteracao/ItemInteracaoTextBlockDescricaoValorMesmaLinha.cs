/*
 * Interaction item holding a plain string value beside its description.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoTextBlockDescricaoValorMesmaLinha : ItemInteracaoBase<ItemInteracaoTextBlockDescricaoValorMesmaLinha, string>
    {
        public ItemInteracaoTextBlockDescricaoValorMesmaLinha()
        {
        }

        public ItemInteracaoTextBlockDescricaoValorMesmaLinha(string descricao, string valor) : base(descricao, valor)
        {
        }

        public override void Limpar()
        {
            // Clearing sets an empty string rather than null.
            Valor = string.Empty;
        }
    }
}
