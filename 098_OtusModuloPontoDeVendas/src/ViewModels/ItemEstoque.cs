/*
 * ItemCheckBox with an added string Id, so that a checkable stock entry can be matched back to its
 * record by that key.
 */
using MelriRa.Application.Main.Dto.PlanoantoTO.Estoques;
using MelriRa.Application.Main.Dto.PlanoantoTO.Planoatos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Produtos;
using MelriRa.Domain.Main.Aggregates.PlanoatosAgg.Planoatos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Produtos;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ItemEstoque : ItemCheckBox
    {
        public string Id { get; set; }
    }
}
