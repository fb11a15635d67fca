/*
 * Describes the Microterminal system for the installer: its fixed folder, executable, cabinet
 * DATA0012.CAB and icon. Install, update and removal are delegated to SistemaBase helpers, with
 * install and update first handling the running MicroTerminalG6 process.
 */
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class MicroTerminal : SistemaBase
    {

        /// <summary>
        /// Overrides the base default of Collapsed, so the start-with-Windows option is offered for
        /// this system.
        /// </summary>
        public override Visibility MostrarIniciarComWindows => Visibility.Visible;

        public override string NomeArquivoConfiguracao => "MicroTerminal.xml";

        public override string DiretorioSistema => ConstantesDeNomes.DiretorioMicroTerminal;

        public override string Descricao => "Microterminal G6";

        public override string NomeExecutavel => "MicroTerminalG6.exe";

        public override string NomeArquivoInstalacao => "DATA0012.CAB";

        public override string Icone =>
            "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/icone_micro_terminal.ico";

        public MicroTerminal(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService,
            IRegistroWindowsService registroWindowsService) : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
        }

        public override void Instalar()
        {
            // The process is named without the .exe extension. The indeterminate flag is cleared
            // before the cabinet install, and ProgressoInstalacao is passed to it by value.
            VerificarSistemaEmUsoETerminar("MicroTerminalG6");
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
            InstalarSistema(this, ProgressoInstalacao);
        }

        public override void Atualizar()
        {
            VerificarSistemaEmUsoETerminar("MicroTerminalG6");
            AtualizarSistema(this, ProgressoInstalacao);
        }

        public override void Remover()
        {
            Desinstalar(this);
        }
    }
}
