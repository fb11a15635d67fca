/*
 * Describes the SAT system and links it to a device-specific Sat object. Setting Marca builds the
 * matching Sat subclass by reflection. Instalar copies that object's DLL folder into the install
 * folder after the base cabinet install, while update and removal use only the base helpers.
 */
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas.Sats;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using System;
using System.Windows;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class ServidorSat : SistemaBase
    {
        private readonly IArquivoService _arquivoService;

        public ServidorSat(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService,
            IRegistroWindowsService registroWindowsService) : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
            _arquivoService = arquivoService;
        }

        public override string NomeArquivoConfiguracao => "SatG6.xml";

        public override Visibility MostrarIniciarComWindows => Visibility.Visible;

        public override Visibility MostrarDadosSat => Visibility.Visible;

        public override string DiretorioSistema => ConstantesDeNomes.DiretorioServidorSat;

        public override string Descricao => "S@T CF-e G6";

        /// <summary>
        /// Set from Marca or assigned directly. It stays null when no brand was chosen and nothing
        /// else assigned it.
        /// </summary>
        public Sat Sat { get; set; }

        public override string NomeExecutavel => "SatG6.exe";

        public override string NomeArquivoInstalacao => "DATA0013.CAB";

        public override string Icone => "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/Icone_sat.ico";

        public MarcaSat Marca {
            get => GetProperty(() => Marca);
            set => SetProperty(() => Marca, value, () =>
            {
                            try
                            {
                                // The enum value's name picks the class: a brand named X loads
                                // LordeTia.Infraestrutura.Models.Sistemas.Sats.X through its
                                // parameterless constructor. If no type matches, Type.GetType
                                // returns null and CreateInstance throws, and the empty catch
                                // leaves Sat at its previous value.
                                object ItemSat = Activator.CreateInstance(Type.GetType("LordeTia.Infraestrutura.Models.Sistemas.Sats." + Marca));
                                this.Sat = (Sat)ItemSat;
                            }
                            catch (Exception)
                            {
                            }
                        });
        }

        public override void Instalar()
        {
            VerificarSistemaEmUsoETerminar("SatG6");
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
            InstalarSistema(this, ProgressoInstalacao);
            // The DLLs are copied only during install; Atualizar does not copy them again.
            if (HelperObject.IsNotNull(Sat))
                _arquivoService.CopiarDiretorio(Sat.DiretorioDll, DiretorioSistema);
        }

        public override void Atualizar()
        {
            VerificarSistemaEmUsoETerminar("SatG6");
            AtualizarSistema(this, ProgressoInstalacao);
        }

        public override void Remover()
        {
            Desinstalar(this);
        }
    }
}
