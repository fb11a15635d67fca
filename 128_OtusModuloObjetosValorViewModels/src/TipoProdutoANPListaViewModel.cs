/*
 * Declares the ANP product-type list view model by closing ListaValueObject over
 * TipoProdutoANPDto, TipoProdutoANPViewModel and TipoProdutoANPValueObjectService, and everything
 * beyond the constructor is inherited.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposProdutoANP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class TipoProdutoANPListaViewModel : ListaValueObject<TipoProdutoANPDto, 
                                                                 TipoProdutoANPViewModel, 
                                                                 TipoProdutoANPValueObjectService>
    {
        /// <summary>
        /// Hands the injected IValueObjectTodos to the base without changes.
        /// </summary>
        public TipoProdutoANPListaViewModel(IValueObjectTodos<TipoProdutoANPValueObjectService> valueObjectTodos)
            : base(valueObjectTodos) { }
    }
}
