/*
 * Combo list of five fixed value types in the order they are added. It positions on the item whose
 * Codigo matches the given DTO, or on the first entry when the DTO is a TipoValorDtoNull. Dto()
 * rebuilds a DTO from the selected item.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;


namespace Otus.Modulo.TiposPersonalizado.ViewModels
{
    public class TipoValorComboBoxViewModel : Lista<ITipoValor>
    {
        public TipoValorComboBoxViewModel(TipoValorDto dto)
        {
            Adicionar(new Texto());
            Adicionar(new DataHora());
            Adicionar(new Inteiro());
            Adicionar(new Numerico());
            Adicionar(new Booleano());

            if (HelperObject.Is<TipoValorDtoNull>(dto))
            {
                // Here that is Texto, since it is added first.
                PosicionarNoPrimeiro();
                return;
            }

            Posicionar(x => x.Codigo.Equals(dto.Codigo));
        }

        public TipoValorDto Dto()
        {
            return new TipoValorDto
                   {
                       Codigo = ItemSelecionado.Codigo,
                       Descricao = ItemSelecionado.Descricao
                   };
        }
    }
}
