/*
 * Builds three combo boxes for a display (serial port, brand, model), selects entries that match
 * the stored display configuration, and writes a new display configuration into a larger settings
 * object. The constructor fills the options: port names from the machine, and brand and model from
 * their enums. ProjectedAsViewModel runs next and either matches the Dto by description text or,
 * with no Dto, adds a "Nenhuma" entry with code -1. AtualizarDto builds a configuration only when
 * a real port is selected, and passes null otherwise.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using System.IO.Ports;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class DisplayViewModel : ViewModelDtoBase<ConfiguracaoDisplay>
    {
        public DisplayViewModel(ConfiguracaoDisplay dto) : base(dto)
        {
            var portasComNumeros = SerialPort.GetPortNames();
            portasComNumeros = portasComNumeros.ToArray();


            // Port codes are list positions, not port numbers: ports COM1 and COM3 get codes 0 and
            // 1, so later matching has to use Descricao.
            Porta = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Porta",
                Valor = 0,
                Opcoes = portasComNumeros.Select((t, i) => new CodigoDescricaoDto() { Codigo = i, Descricao = t }).ToList()
            });

            Porta.ComboBox.PosicionarNoPrimeiro();



            Marca = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Marca",
                Valor = 0,
                Opcoes = HelperEnum.ObterParDeValores<MarcaDisplay>()
                            .Select(x =>
                            new CodigoDescricaoDto
                            {
                                Codigo = (int)x.Value,
                                Descricao = x.Value.RetornarDescricao()
                            })
            });

            Marca.ComboBox.PosicionarNoPrimeiro();

            Modelo = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Modelo",
                Valor = 0,
                Opcoes = HelperEnum.ObterParDeValores<ModeloDisplay>()
                            .Select(x =>
                            new CodigoDescricaoDto
                            {
                                Codigo = (int)x.Value,
                                Descricao = x.Value.RetornarDescricao()
                            })
            });

            Modelo.ComboBox.PosicionarNoPrimeiro();
        }

        #region Propriedade
        public ComboBoxViewModel Porta { get; protected set; }
        public ComboBoxViewModel Marca { get; protected set; }
        public ComboBoxViewModel Modelo { get; protected set; }
        #endregion

        #region Metodo

        public override void ProjectedAsViewModel()
        {
            if (Dto == null)
            {
                // The -1 entry goes in at index 0, so the following PosicionarNoPrimeiro selects
                // it; AtualizarDto reads code -1 as "no display".
                Porta.ComboBox.Inserir(0, new CodigoDescricaoDto { Codigo = -1, Descricao = "Nenhuma" });
                Porta.ComboBox.PosicionarNoPrimeiro();
                return;
            }

            // Matching compares stored strings with option descriptions, so a stored port name
            // must equal a current port name exactly.
            Porta.ComboBox.Posicionar(x => x.Descricao == Dto.Porta);
            Marca.ComboBox.Posicionar(x => x.Descricao == Dto.Marca);
            Modelo.ComboBox.Posicionar(x => x.Descricao == Dto.Modelo);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracoes = dto as ConfiguracaoDto;
            ConfiguracaoDisplay display = null;

            // A display configuration is built only when a port other than the -1 "Nenhuma" entry
            // is selected; otherwise display stays null.
            if (Porta.ComboBox.PossuiItemSelecionado && Porta.ComboBox.ItemSelecionado.Codigo != -1)
            {
                display = ConfiguracaoDisplay.Criar()

                    .ComPorta(Porta.ComboBox.ItemSelecionado.Descricao)
                    .ComMarca(Marca.ComboBox.ItemSelecionado.Descricao)
                    .ComModelo(Modelo.ComboBox.ItemSelecionado.Descricao);

            }

            // When T is not ConfiguracaoDto the cast yields null and the built configuration is
            // discarded.
            if (configuracoes == null)
                return;

            // display is null here when no port or the "Nenhuma" entry is selected.
            configuracoes.ConfiguracaoClient.SetarDisplay(display);
        }
        #endregion

    }
}
