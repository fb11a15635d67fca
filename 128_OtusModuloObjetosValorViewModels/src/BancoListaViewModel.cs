/*
 * Uses the same list wiring as the boleto variant, but BancoValueObjectService feeds it. BancoDto
 * items become BancoViewModel rows, and the constructor only passes the injected source to the
 * ListaValueObject base.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class BancoListaViewModel : ListaValueObject<BancoDto, BancoViewModel, BancoValueObjectService>
    {
        public BancoListaViewModel(IValueObjectTodos<BancoValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
