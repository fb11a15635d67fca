/*
 * Binds IndicadorLocalOperacaoDto items from IndicadorLocalOperacaoValueObjectService to
 * IndicadorLocalOperacaoViewModel rows. All list behaviour lives in the ListaValueObject base,
 * which receives the injected source.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.IndicadoresLocalOperacao;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class IndicadorLocalOperacaoListaViewModel : ListaValueObject<IndicadorLocalOperacaoDto, IndicadorLocalOperacaoViewModel, IndicadorLocalOperacaoValueObjectService>
    {
        public IndicadorLocalOperacaoListaViewModel(IValueObjectTodos<IndicadorLocalOperacaoValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
