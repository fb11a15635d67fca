/*
 * Interaction item whose value is a string InteracaoComando; its code matches the long command
 * item apart from the type.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoTextoComando : ItemInteracaoBase<ItemInteracaoTextoComando, InteracaoComando<string>>
    {
        public ItemInteracaoTextoComando()
        {
        }

        public ItemInteracaoTextoComando(string descricao, InteracaoComando<string> valor) : base(descricao, valor)
        {
        }

        public override void Limpar()
        {
            // string.Empty is the value the clearing factory supplies.
            Valor.Limpar(() => string.Empty);
        }
    }
}
