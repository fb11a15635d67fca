/*
 * One pending item: a code hidden from generated fields, plus a read-only description and count
 * shown with display labels.
 */
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    public class Pendencia
    {
        [Display(AutoGenerateField = false)]
        public string Codigo { get; set; }

        [Display(Name = "Descrição da pendência")]
        [Editable(false)]
        public string Descricao { get; set; }

        [Display(Name = "Qtd")]
        [Editable(false)]
        public int Quantidade { get; set; }
    }
}
