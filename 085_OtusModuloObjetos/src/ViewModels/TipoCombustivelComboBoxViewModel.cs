/*
 * Lists every fuel type from the value-object repository as a TipoCombustivelDto and positions the
 * list on the entry whose Codigo matches the given DTO.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TipoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposCombustivel;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class TipoCombustivelComboBoxViewModel : Lista<TipoCombustivelDto>
    {
        public TipoCombustivelComboBoxViewModel(TipoCombustivelDto tipoCombustivelDto)
        {
            // Each repository item is copied into a new DTO carrying only Codigo and Descricao.
            Adicionar(ValueObjectService<TipoCombustivel, TipoCombustivelValueObjectRepository>.ValueObjectRepository.Dados.Select(item => new TipoCombustivelDto
            {
                Codigo = item.Codigo,
                Descricao = item.Descricao
            }).ToListEmptyWhenNull());
            // Matching is by Codigo only, so the given instance need not be one of the listed
            // items.
            Posicionar(x => x.Codigo == tipoCombustivelDto.Codigo);
        }
    }
}
