/*
 * Holds one terminal's settings: manufacturer, IP, scanner port, step sequence, and a scale
 * factory chosen from the scale brand.
 */
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Bematech;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Elgin;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Filizola;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Systel;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Alnolor;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Urano;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Welmy;
using MelriRa.Infrastructure.Crosscutting.Balanca.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Balanca.Types;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Types;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MtConfiguracao
    {
        public MtConfiguracao(
            FabricantesMicroTerminal fabricantesMicroTerminal,
            string ipTerminal,
            BalancaTipo.Marcas marca,
            BalancaTipo.Modelos modelo,
            string portaBalanca,
            string portaLeitor,
            Passos passos)
        {
            this.FabricantesMicroTerminal = fabricantesMicroTerminal;
            this.IpTerminal = ipTerminal;
            this.PortaLeitor = portaLeitor;
            this.Passos = passos;

            // Seven scale brands map to a BalancaFactory of that brand's type, built with the
            // given model. Any other brand leaves Balanca null, and CapturarPeso reports that as
            // MicroTerminalBalancaNaoConfiguradaException.
            switch (marca)
            {
                case BalancaTipo.Marcas.Alnolor:
                    this.Balanca = new BalancaFactory<Alnolor>(modelo);
                    break;
                case BalancaTipo.Marcas.Filizola:
                    this.Balanca = new BalancaFactory<Filizola>(modelo);
                    break;
                case BalancaTipo.Marcas.Urano:
                    this.Balanca = new BalancaFactory<Urano>(modelo);
                    break;
                case BalancaTipo.Marcas.Bematech:
                    // Fully qualified because, inside this namespace, the name Bematech resolves
                    // first to the child namespace MicroTerminal.Classes.Bematech rather than the
                    // scale class.
                    this.Balanca = new BalancaFactory<global::MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Bematech.Bematech>(modelo);
                    break;
                case BalancaTipo.Marcas.Elgin:
                    this.Balanca = new BalancaFactory<Elgin>(modelo);
                    break;
                case BalancaTipo.Marcas.Welmy:
                    this.Balanca = new BalancaFactory<Welmy>(modelo);
                    break;
                case BalancaTipo.Marcas.Systel:
                    this.Balanca = new BalancaFactory<Systel>(modelo);
                    break;
            }

            // The scale port is only stored when a factory was created.
            if (this.Balanca != null)
                this.Balanca.Porta = portaBalanca;
        }

        public FabricantesMicroTerminal FabricantesMicroTerminal { get; protected set; }
        public string IpTerminal { get; protected set; }
        public IBalancaFactory Balanca { get; protected set; }
        /// <summary>
        /// A value of "Nenhuma" makes the terminal skip scanner reads.
        /// </summary>
        public string PortaLeitor { get; set; }
        public Passos Passos { get; protected set; }
    }
}
