/*
 * Combo-box list of transport options. The constructor adds eight options in display order and
 * positions the list on an entry whose Codigo equals dto.Codigo, and Dto() turns the current
 * selection back into a DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public class MeiosTransporteViewComboBoxModel : Lista<MeioTransporte>
    {
        public MeiosTransporteViewComboBoxModel(MeioTransporteDto dto)
        {
            Adicionar(new Onibus());
            Adicionar(new Automovel());
            Adicionar(new Aviao());
            Adicionar(new Moto());
            Adicionar(new NavioBarco());
            Adicionar(new Pe());
            Adicionar(new Trem());
            Adicionar(new Bicicleta());

            // Requires a non-null dto. For code 1, both Pe and Bicicleta carry that code.
            Posicionar(x => x.Codigo.Equals(dto.Codigo));
        }

        public MeioTransporteDto Dto()
        {
            // Reads ItemSelecionado, so a selection must exist, and builds a new DTO on every
            // call.
            return new MeioTransporteDto()
              {
                  Codigo = ItemSelecionado.Codigo,
                  Descricao = ItemSelecionado.Descricao,
              };
        }
    }
}
