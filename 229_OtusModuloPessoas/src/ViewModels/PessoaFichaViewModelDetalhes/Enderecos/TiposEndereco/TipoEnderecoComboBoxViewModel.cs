/*
 * Fills the type combo with the available types and positions it on the address's own type. With
 * no type it goes to the first item, and with a listed Codigo to that item. Otherwise the
 * address's type is appended to the items, which covers a used Principal (7) filtered out of the
 * available types.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.TiposEndereco
{
    public class TipoEnderecoComboBoxViewModel : Lista<TipoEndereco>
    {
        public TipoEnderecoComboBoxViewModel(Endereco endereco, IEnumerable<TipoEndereco> tiposEnderecoDisponiveis)
        {
            Adicionar(tiposEnderecoDisponiveis);
            if (endereco.TipoEndereco.IsNull())
            {
                PosicionarNoPrimeiro();
                return;
            }

            var codigo = endereco.TipoEndereco.Codigo;
            if (Itens.Any(x => x.Codigo == codigo))
            {
                Posicionar(x => x.Codigo == codigo);
                return;
            }

            Adicionar(endereco.TipoEndereco);
        }
    }
}
