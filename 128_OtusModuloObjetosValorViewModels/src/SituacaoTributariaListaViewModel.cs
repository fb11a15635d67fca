/*
 * Declares the list view model for tax situations by closing ListaValueObject over
 * SituacaoTributariaDto, the SituacaoTributariaViewModel item type and
 * SituacaoTributariaValueObjectService, and all list behaviour comes from that base.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class SituacaoTributariaListaViewModel : ListaValueObject<SituacaoTributariaDto,
                                                                     SituacaoTributariaViewModel,
                                                                     SituacaoTributariaValueObjectService>
    {
        /// <summary>
        /// The injected IValueObjectTodos is handed to the base unchanged.
        /// </summary>
        public SituacaoTributariaListaViewModel(IValueObjectTodos<SituacaoTributariaValueObjectService> valueObjectTodos)
            : base(valueObjectTodos) { }
    }
}
