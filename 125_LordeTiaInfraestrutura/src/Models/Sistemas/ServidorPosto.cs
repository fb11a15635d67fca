/*
 * Describes the Posto system: its folder, executable PostoG6.exe, cabinet DATA0011.CAB and icon.
 * Install, update and removal are handed to SistemaBase after the running process has been passed
 * to VerificarSistemaEmUsoETerminar.
 */
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class ServidorPosto : SistemaBase
    {
        public ServidorPosto(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService,
            IRegistroWindowsService registroWindowsService) : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
        }

        public override string NomeArquivoConfiguracao => "PostoG6.xml";

        public override Visibility MostrarIniciarComWindows => Visibility.Visible;

        public override string DiretorioSistema => ConstantesDeNomes.DiretorioServidorPosto;

        public override string Descricao => "Posto G6";

        public override string NomeExecutavel => "PostoG6.exe";

        public override string NomeArquivoInstalacao => "DATA0011.CAB";

        public override string Icone =>
            "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/icone_posto.ico";

        public override void Instalar()
        {
            // Install and update pass the process name without an extension, while Remover passes
            // NomeExecutavel, which includes ".exe".
            VerificarSistemaEmUsoETerminar("PostoG6");
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
            InstalarSistema(this, ProgressoInstalacao);
        }

        public override void Atualizar()
        {
            VerificarSistemaEmUsoETerminar("PostoG6");
            AtualizarSistema(this, ProgressoInstalacao);
        }

        public override void Remover()
        {
            // Unlike Remover in MicroTerminal, Servidor and ServidorSat, this method calls
            // VerificarSistemaEmUsoETerminar before uninstalling.
            VerificarSistemaEmUsoETerminar(NomeExecutavel);
            Desinstalar(this);
        }
    }
}
