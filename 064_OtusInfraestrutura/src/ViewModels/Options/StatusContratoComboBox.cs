/*
 * Contract status options for a combo box in a fixed order, with the label of the
 * under-thirty-days entry given here; this constructor selects no entry.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Model.StatusContrato;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class StatusContratoComboBox : Lista<TipoStatusContrato>
    {
        public StatusContratoComboBox()
        {
            Adicionar(new Valido());
            Adicionar(new VenceTrintaDias("Menos de 30 dias"));
            Adicionar(new Vencido());
            Adicionar(new Cancelado());
            Adicionar(new Todos());
        }
    }
}
