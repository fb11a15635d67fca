/*
 * Selection list of the two operation types, with Acréscimo first and Desconto last. It positions
 * on Desconto when the DTO's Desconto flag is true, otherwise on Acréscimo.
 */
namespace Otus.Modulo.TabelasPreco.ViewModels.Tipos
{
    using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class TipoComboBoxViewModel : Lista<Tipo>
    {
        public TipoComboBoxViewModel(TipoOperacaoDto dto)
        {
            Adicionar(new Acrescimo());
            Adicionar(new Desconto());

            if (dto.Desconto)
            {
                PosicionarNoUltimo();
                return;
            }

            PosicionarNoPrimeiro();
        }
    }
}
