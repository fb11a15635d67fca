/*
 * Binds the generic value-object list to BancoDto items displayed as BancoViewModel rows and
 * supplied by BancoBoletoValueObjectService. The constructor only forwards the injected source to
 * the ListaValueObject base.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class BancoBoletoListaViewModel : ListaValueObject<BancoDto, BancoViewModel, BancoBoletoValueObjectService>
    {
        public BancoBoletoListaViewModel(IValueObjectTodos<BancoBoletoValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
