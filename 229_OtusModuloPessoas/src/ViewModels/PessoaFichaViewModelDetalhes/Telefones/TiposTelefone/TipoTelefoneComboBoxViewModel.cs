/*
 * Choices for one entry: the available types, then Celular, then the entry's own type if it has
 * one. A type excluded as already in use therefore stays selectable for the entry that holds it.
 * With no type, the first item is selected.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone
{
    public class TipoTelefoneComboBoxViewModel : Lista<TipoTelefone>
    {
        public TipoTelefoneComboBoxViewModel(Telefone dto, IEnumerable<TipoTelefone> tiposTelefoneDisponiveis)
        {
            Adicionar(tiposTelefoneDisponiveis);
            Adicionar(new Celular());
            if (dto.TipoTelefone.IsNull())
                PosicionarNoPrimeiro();
            else
                Adicionar(dto.TipoTelefone);
        }
    }
}
