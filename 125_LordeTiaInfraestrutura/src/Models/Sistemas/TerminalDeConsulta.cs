/*
 * Describes the terminal package: its folder, executable, configuration file, package file and
 * icon, plus install, update and remove steps built on SistemaBase methods. Each of the three
 * operations first calls VerificarSistemaEmUsoETerminar with "ConsultaPrecoG6", which matches
 * NomeExecutavel without its extension, before touching any files.
 */
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class TerminalDeConsulta : SistemaBase
    {
        public TerminalDeConsulta(IEventosDeInstalacaoService eventosDeInstalacaoService,
            IArquivoService arquivoService,
            IRegistroWindowsService registroWindowsService)
            : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {

        }

        public override Visibility MostrarIniciarComWindows => Visibility.Visible;


        public override string NomeArquivoConfiguracao => "Consulta.xml";
        public override string DiretorioSistema => ConstantesDeNomes.DiretorioTerminalConsulta;
        public override string Descricao => "Terminal de consulta G6";
        public override string NomeExecutavel => "ConsultaPrecoG6.exe";

        public override string NomeArquivoInstalacao => "DATA0003.CAB";

        public override string Icone =>
            "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/icone_terminal_consulta.ico";

        /// <summary>
        /// Unlike Sistema.Instalar, this handles the running process before the
        /// indeterminate-progress call and extracts nothing beyond the base package.
        /// </summary>
        public override void Instalar()
        {
            VerificarSistemaEmUsoETerminar("ConsultaPrecoG6");

            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
            InstalarSistema(this, ProgressoInstalacao);
        }

        public override void Atualizar()
        {
            VerificarSistemaEmUsoETerminar("ConsultaPrecoG6");
            AtualizarSistema(this, ProgressoInstalacao);
        }

        /// <summary>
        /// Unlike Sistema.Remover, this handles the running process before uninstalling.
        /// </summary>
        public override void Remover()
        {
            VerificarSistemaEmUsoETerminar("ConsultaPrecoG6");
            Desinstalar(this);
        }
    }
}
