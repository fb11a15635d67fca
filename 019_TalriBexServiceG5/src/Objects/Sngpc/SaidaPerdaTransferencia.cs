/*
 * Loss or transfer outflow tied to a movement id, with an exit date, a free-text TipoSaida and a
 * MotivoPerda reason.
 */
using TalriBex.ServiceG5.Types;
using System;

namespace TalriBex.ServiceG5.Objects.Sngpc
{
    public class SaidaPerdaTransferencia
    {
        public int Id { get; set; }

        public DateTime DataSaida { get; set; }

        public string TipoSaida { get; set; }

        public MotivoPerda Motivo { get; set; }

        public int MovimentacaoId { get; set; }
    }
}
