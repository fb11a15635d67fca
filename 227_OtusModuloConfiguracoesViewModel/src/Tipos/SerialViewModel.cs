/*
 * Edits a serial-port configuration by building one child view model for each field: port, speed,
 * data bits, timeout, parity and stop bits. The constructor fills these with choices and defaults.
 * ProjectedAsViewModel then overwrites them from the ConfiguracaoSerial DTO when one is present.
 * The combo boxes are matched to the DTO by their description text, not by their code, so the
 * stored port, parity and stop-bit values are texts such as a port name or "Even".
 */
using System.Linq;
using System.IO.Ports;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class SerialViewModel : ViewModelDtoBase<ConfiguracaoSerial>
    {
        public ComboBoxViewModel Porta { get; set; }
        public InteiroViewModel BitsPorSegundo { get; set; }
        public InteiroViewModel BitsDeDado { get; set; }
        public InteiroViewModel TempoLimiteDeEspera { get; set; }
        public ComboBoxViewModel Paridade { get; set; }
        public ComboBoxViewModel BitsDeParada { get; set; }

        public SerialViewModel(ConfiguracaoSerial dto)
            : base(dto)
        {
            // The port list comes from the machine at construction time, so ports attached later
            // are missing until a new view model is built.
            var ports = SerialPort.GetPortNames();

            // Codes 0 to 4 follow the order of the System.IO.Ports Parity values None, Odd, Even,
            // Mark and Space.
            var listParity = new List<CodigoDescricaoDto> { new CodigoDescricaoDto { Codigo = 0, Descricao = "None" }, new CodigoDescricaoDto { Codigo = 1, Descricao = "Odd" }, new CodigoDescricaoDto { Codigo = 2, Descricao = "Even" }, new CodigoDescricaoDto { Codigo = 3, Descricao = "Mark" }, new CodigoDescricaoDto { Codigo = 4, Descricao = "Space" } };

            var listPorts = new List<CodigoDescricaoDto> { new CodigoDescricaoDto { Codigo = 0, Descricao = "Nenhuma" } };
            // Code 0 is reserved for "Nenhuma", so each detected port gets its index plus one. For
            // example, the names COM1 and COM3 become codes 1 and 2.
            listPorts.AddRange(ports.Select((t, i) => new CodigoDescricaoDto { Codigo = i + 1, Descricao = t }));

            var porta = new ComboBoxDto() { Titulo = "Porta", Opcoes = listPorts, Valor = 0 };
            Porta = new ComboBoxViewModel(porta);
            Porta.ComboBox.PosicionarNoPrimeiro();

            // The defaults 9600 bps, 8 data bits and a 3-second timeout remain when the DTO is
            // null.
            var bitsPorSegundo = new InteiroDto() { Titulo = "Bits por segundo (velocidade)", Valor = 9600 };
            BitsPorSegundo = new InteiroViewModel(bitsPorSegundo);

            var bitsDeDado = new InteiroDto() { Titulo = "Bits de dados", Valor = 8 };
            BitsDeDado = new InteiroViewModel(bitsDeDado);

            var tempoLimiteDeResposta = new InteiroDto() { Titulo = "Tempo limite de resposta (segundos)", Valor = 3 };
            TempoLimiteDeEspera = new InteiroViewModel(tempoLimiteDeResposta);

            var paridade = new ComboBoxDto() { Titulo = "Paridade", Opcoes = listParity, Valor = 0 };
            Paridade = new ComboBoxViewModel(paridade);
            Paridade.ComboBox.PosicionarNoPrimeiro();

            var itensBitsDeParada = new List<CodigoDescricaoDto> { new CodigoDescricaoDto { Codigo = 0, Descricao = "1" }, new CodigoDescricaoDto { Codigo = 1, Descricao = "2" }, new CodigoDescricaoDto { Codigo = 2, Descricao = "1.5" } };

            var bitsDeParada = new ComboBoxDto() { Titulo = "Bits de parada", Opcoes = itensBitsDeParada, Valor = 1 };
            BitsDeParada = new ComboBoxViewModel(bitsDeParada);
            BitsDeParada.ComboBox.PosicionarNoPrimeiro();
        }

        public override void ProjectedAsViewModel()
        {
            // With no DTO, the defaults set in the constructor stay unchanged.
            if (Dto == null) return;
            Porta.ComboBox.Posicionar(x => x.Descricao == Dto.Porta);
            BitsPorSegundo.Valor = Dto.BitsPorSegundo;
            BitsDeDado.Valor = Dto.BitsDeDado;
            TempoLimiteDeEspera.Valor = Dto.TempoLimiteDeEspera;
            Paridade.ComboBox.Posicionar(x => x.Descricao == Dto.Paridade);
            BitsDeParada.ComboBox.Posicionar(x => x.Descricao == Dto.BitsDeParada);
        }
    }
}
