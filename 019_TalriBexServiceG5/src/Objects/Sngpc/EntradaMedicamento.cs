/*
 * Medicine entry event with a date, tied by its id to a fiscal-document movement.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Sngpc
{
    public class EntradaMedicamento
    {
        public int Id { get; set; }

        public DateTime Data { get; set; }

        public int MovimentacaoDocumentoFiscalId { get; set; }
    }
}
