/*
 * Installs and updates the Servidor system. The base helpers unpack DATA0001.CAB, and then a
 * second cabinet, DATA0020.CAB, and the bundled PAF\Servidor folder from the application directory
 * are laid into the same DiretorioSistema. Both paths first hand the running ServidorG6 process to
 * the base helper, and only installation creates the Dados subfolder. Removal goes straight to the
 * base Desinstalar.
 */
using System;
using System.IO;
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class Servidor : SistemaBase
    {
        /// <summary>
        /// Holds the same IArquivoService instance that is handed to the base constructor.
        /// </summary>
        private readonly IArquivoService _arquivoService;

        public override string NomeArquivoConfiguracao => "Servidor.xml";

        public override Visibility MostrarIniciarComWindows => Visibility.Visible;

        public override string DiretorioSistema => ConstantesDeNomes.DiretorioServidor;

        public override string Descricao => "Servidor G6";

        public override string NomeExecutavel => "ServidorG6.exe";

        public override string NomeArquivoInstalacao => "DATA0001.CAB";

        public override int TamanhoInstalado => 450000;

        public override string Icone =>
            "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/icone_servidor.ico";

        public Servidor(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService,
            IRegistroWindowsService registroWindowsService) : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
            _arquivoService = arquivoService;
        }

        public override void Instalar()
        {
            VerificarSistemaEmUsoETerminar("ServidorG6");
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
            // The extra cabinet and the PAF files go in after the main cabinet, into the same
            // DiretorioSistema.
            InstalarSistema(this, ProgressoInstalacao);

            DescompactarTuesPechkin();

            _arquivoService.CopiarDiretorio(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PAF", "Servidor"),
                DiretorioSistema);

            var downloadDiretorio = Path.Combine(DiretorioSistema, "Dados");
            // The folder is created only when absent; CreateDirectory would also succeed if it
            // already existed.
            if (!Directory.Exists(downloadDiretorio))
            {
                Directory.CreateDirectory(downloadDiretorio);
            }
        }

        public override void Atualizar()
        {
            VerificarSistemaEmUsoETerminar("ServidorG6");
            AtualizarSistema(this, ProgressoInstalacao);

            DescompactarTuesPechkin();

            // The update repeats the PAF copy but does not recreate the Dados folder.
            _arquivoService.CopiarDiretorio(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PAF", "Servidor"),
                DiretorioSistema);
        }

        private void DescompactarTuesPechkin()
        {
            Descompactar("DATA0020.CAB", DiretorioSistema, ProgressoInstalacao);
        }

        public override void Remover()
        {
            Desinstalar(this);
        }
    }
}
