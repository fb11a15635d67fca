/*
 * Connects IndicadorOperacaoIbsCbsValueObjectService to a list of IndicadorOperacaoIbsCbsDto items
 * shown as IndicadorOperacaoIbsCbsViewModel rows. The constructor only forwards the injected
 * source to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.IndicadoresOperacaoIbsCbs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.IndicadoresOperacaoIbsCbs;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class IndicadorOperacaoIbsCbsListaViewModel : ListaValueObject<IndicadorOperacaoIbsCbsDto, IndicadorOperacaoIbsCbsViewModel, IndicadorOperacaoIbsCbsValueObjectService>
    {
        public IndicadorOperacaoIbsCbsListaViewModel(IValueObjectTodos<IndicadorOperacaoIbsCbsValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
