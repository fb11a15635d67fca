/*
 * One flat row of the slave editing form: a single nozzle with its slave, pump, concentrator and
 * software numbers and the slave's operating mode.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public class SlaveViewModel
    {
        public ModoOperacaoBomba ModoOperacao { get; set; }
        public int NumeroSlave { get; set; }
        public int NumeroBomba { get; set; }
        public int NumeroBicoNoConcentrador { get; set; }
        public int NumeroBicoNoSoftware { get; set; }
    }
}
