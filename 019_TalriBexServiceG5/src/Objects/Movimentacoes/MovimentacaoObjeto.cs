/*
 * Attaches an object to a movimentação with defect and diagnosis text and a warranty end date that
 * may be null.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoObjeto
    {
        public int Id { get; set; }
        public int ObjetoId { get; set; }
        public DateTime? DataFinalGarantia { get; set; }
        public string Defeito { get; set; }
        public string Diagnostico { get; set; }
        public int MovimentacaoId { get; set; }
    }
}
