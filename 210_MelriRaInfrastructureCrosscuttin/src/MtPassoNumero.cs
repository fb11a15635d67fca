/*
 * Table or account number step that rejects numbers above the configured maximum or present in the
 * blocked list.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MtPassoNumero : MtPasso
    {
        protected readonly IEnumerable<MesaContaClienteBloqueadaMicroTerminal> MesasContasBloqueadas;
        protected readonly int NumeroMaximoMesasContasCliente;

        public MtPassoNumero(IEnumerable<MesaContaClienteBloqueadaMicroTerminal> mesasContasBloqueadas, int numeroMaximoMesasContasCliente)
        {
            this.MesasContasBloqueadas = mesasContasBloqueadas;
            this.NumeroMaximoMesasContasCliente = numeroMaximoMesasContasCliente;
        }

        public override string PrimeiraLinha => "INFORME O NUMERO: ";

        public override void SetarSegundaLinha(string dado)
        {
            base.SetarSegundaLinha(dado);
            // The parse result is ignored: non-numeric text leaves numero at 0, which never
            // exceeds the limit.
            int.TryParse(dado, out var numero);
            // A maximum of 0 or less disables the check; with a maximum of 50, "51" is rejected.
            if (this.NumeroMaximoMesasContasCliente > 0 && numero > this.NumeroMaximoMesasContasCliente)
            {
                throw new MicroTerminalNumeroForaLimiteDefinido();
            }
            // Blocked entries are compared as text against each Numero.ToString().
            if (this.MesasContasBloqueadas.Any(x => x.Numero.ToString().Equals(dado)))
            {
                throw new MicroTerminalMesaContaBloqueada(dado);
            }
        }
    }
}
