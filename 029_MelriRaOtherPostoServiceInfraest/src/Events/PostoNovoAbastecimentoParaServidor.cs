/*
 * Wraps one IAbastecimento, received at construction, in a read-only property so it can be passed
 * along as a single message object.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
namespace MelriRa.Other.PostoService.Infraestrutura.Events
{
    public class PostoNovoAbastecimentoParaServidor
    {
 
        public IAbastecimento Abastecimento { get;  }

        public PostoNovoAbastecimentoParaServidor(IAbastecimento abastecimento)
        {
            Abastecimento = abastecimento ;
        }
    }
}
