/*
 * Describes the main system package and installs, updates and removes it using SistemaBase
 * methods. Setting MarcaEcf replaces Ecf with the matching brand object. Instalar extracts that
 * brand's file into DiretorioSistema after the base package and DATA0020.CAB. Instalar and
 * Atualizar both copy the PAF\Sistema folder from the installer's base directory over the system
 * folder.
 */
using System;
using System.IO;
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas.Ecfs;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class Sistema : SistemaBase
    {
        private readonly IArquivoService _arquivoService;

        public Sistema(IEventosDeInstalacaoService eventosDeInstalacaoService,
            IArquivoService arquivoService,
            IRegistroWindowsService registroWindowsService)
            : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
            _arquivoService = arquivoService;
        }

        public Ecf Ecf { get; set; }

        public override string NomeArquivoConfiguracao => "Sistema.xml";
        public override string DiretorioSistema => ConstantesDeNomes.DiretorioSistema;
        public override string Descricao => "Sistema G6";
        public override string NomeExecutavel => "SistemaG6.exe";
        public override Visibility MostrarDadosEcf => Visibility.Visible;

        public override Visibility MostrarIniciarComWindows => Visibility.Visible;
        public override string NomeArquivoInstalacao => "DATA0002.CAB";

        public override string Icone =>
            "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/icone_sistema.ico";

        public override int TamanhoInstalado => 245000;

        /// <summary>
        /// Setting the brand also swaps Ecf: the SetProperty callback instantiates the Ecfs class
        /// named after the current MarcaEcf, so MarcaEcf.Epson yields an Epson carrying
        /// DATA0006.CAB. If a brand has no class of the same name, Type.GetType returns null,
        /// CreateInstance throws, and Ecf falls back to Indefinida.
        /// </summary>
        public MarcaEcf MarcaEcf
        {
            get { return GetProperty(() => MarcaEcf); }
            set
            {
                SetProperty(() => MarcaEcf, value,
                    () =>
                    {
                        try
                        {
                            var obj = Activator.CreateInstance(Type.GetType($"LordeTia.Infraestrutura.Models.Sistemas.Ecfs.{MarcaEcf}"));
                            Ecf = (Ecf)obj;
                        }
                        catch (Exception)
                        {
                            Ecf = new Indefinida();
                        }    
                    });
            }
        }

        public override void Instalar()
        {
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);

            VerificarSistemaEmUsoETerminar("SistemaG6");
            InstalarSistema(this, ProgressoInstalacao);
            DescompactarTuesPechkin();

            // If no brand is chosen, or the brand is Indefinida, no brand file is extracted.
            if (Ecf != null && Ecf.GetType() != typeof(Indefinida))
            {
                Descompactar(Ecf.NomeArquivoInstalacao, DiretorioSistema, ProgressoInstalacao);
            }

            // Source paths are built from the installer's base directory, not the current working
            // directory.
            _arquivoService.CopiarDiretorio(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PAF", "Sistema"),
                DiretorioSistema);

            _arquivoService.CopiarArquivo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PAF", "Auxiliar.xml"),
                DiretorioSistema);

            RegistrarArquivoDelivery();
        }

        /// <summary>
        /// Unlike Instalar, this skips the indeterminate-progress call, the brand file,
        /// Auxiliar.xml and the delivery script.
        /// </summary>
        public override void Atualizar()
        {
            VerificarSistemaEmUsoETerminar("SistemaG6");
            AtualizarSistema(this, ProgressoInstalacao);
            DescompactarTuesPechkin();

            _arquivoService.CopiarDiretorio(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PAF", "Sistema"),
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

        /// <summary>
        /// Runs RegistrarDelivery.bat from the system folder without a visible window. Any
        /// exception, such as a missing file, is swallowed, so Instalar still returns normally.
        /// </summary>
        private void RegistrarArquivoDelivery()
        {
            try
            {
                var arquivo = Path.Combine(DiretorioSistema, "RegistrarDelivery.bat");

                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(arquivo)
                {
                    UseShellExecute = false,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    Verb = "runas"
                });

            }
            catch (Exception)
            {

            }
        }
    }
}
