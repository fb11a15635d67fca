/*
 * Builds the fiscal printer settings: a port picker and a national identification code field, then
 * writes them into a settings object. Port options join serial port names with the captions of the
 * machine's USB hubs, read through WMI. ProjectedAsViewModel selects the stored port, or adds a -1
 * "Nenhuma" entry when there is no Dto. AtualizarDto creates a configuration, passing the AES
 * crypto instance made in the constructor, only when a real port is selected.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using System.IO.Ports;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class EcfViewModel : ViewModelDtoBase<ConfiguracaoEcf>
    {
        #region Attribute

        /// <summary>
        /// Created in the constructor and used only by AtualizarDto through ComExecucaoZero.
        /// </summary>
        private readonly ICrypto _aesCrypto;
        #endregion

        #region Construtor
        public EcfViewModel(ConfiguracaoEcf dto) : base(dto)
        {
            // The factory is switched to AES before Create, so swapping these two lines would
            // create the instance from whatever factory was current before.
            CryptoFactory.SetCurrent(new AESCryptoFactory());
            _aesCrypto = CryptoFactory.Create();

            // Queries WMI for every USB hub; each hub's Caption becomes a port option.
            var searcher = new ManagementObjectSearcher("Select * From Win32_USBHub");

            var drives = searcher.Get()
                .Cast<ManagementBaseObject>()
                .Select(device => device["Caption"]
                .ToString()).ToList();

            var portasComNumeros = SerialPort.GetPortNames();
            // Union keeps serial names first, then hub captions, and drops duplicates; for COM1
            // plus one hub caption the codes are 0 and 1.
            portasComNumeros = portasComNumeros.Union(drives).ToArray();
            Porta = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Porta",
                Valor = 0,
                Opcoes = portasComNumeros.Select((t, i) => new CodigoDescricaoDto() { Codigo = i, Descricao = t }).ToList()
            });


            Porta.ComboBox.PosicionarNoPrimeiro();

            // The value 6 is passed to the max-length text view model, and a null dto starts the
            // field empty.
            CodigoNacionalIdentificacao = new TextoMaxLenghtViewModel(new TextoDto
            {
                Titulo = "Código nacional de identificação",
                Valor = dto?.CodigoNacionalIdentificacao ?? string.Empty
            },
            6);
        }

        #endregion

        #region Propriedade
        public ComboBoxViewModel Porta { get; protected set; }
        public TextoMaxLenghtViewModel CodigoNacionalIdentificacao { get; protected set; }
        #endregion

        #region Metodo
        public override void ProjectedAsViewModel()
        {
            if (Dto == null)
            {
                Porta.ComboBox.Inserir(0, new CodigoDescricaoDto { Codigo = -1, Descricao = "Nenhuma" });
                Porta.ComboBox.PosicionarNoPrimeiro();
                return;
            }

            Porta.ComboBox.Posicionar(x => x.Descricao == Dto.Porta);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracoes = dto as ConfiguracaoDto;

            ConfiguracaoEcf ecf = null;

            // A port other than the -1 "Nenhuma" entry must be selected; otherwise ecf stays null.
            if (Porta.ComboBox.PossuiItemSelecionado && Porta.ComboBox.ItemSelecionado.Codigo != -1)
            {
                ecf = ConfiguracaoEcf.Criar()
                    .ComPorta(Porta.ComboBox.ItemSelecionado.Descricao)
                    .ComCodigoNacionalIdentificacao(CodigoNacionalIdentificacao.Valor)
                    .ComExecucaoZero(_aesCrypto);

            }

            // When T is not ConfiguracaoDto the built configuration is dropped.
            if (configuracoes == null)
                return;
            configuracoes.ConfiguracaoClient.SetarEcf(ecf);

        }
        #endregion
    }
}
