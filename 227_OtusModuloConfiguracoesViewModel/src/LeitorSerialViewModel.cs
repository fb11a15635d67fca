/*
 * Saves serial reader settings, using the port and line controls inherited from SerialViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class LeitorSerialViewModel : SerialViewModel
    {
        public LeitorSerialViewModel(ConfiguracaoSerial dto) : base(dto)
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var cds = dto as ConfiguracaoDto;
            // The "Nenhuma" port clears the serial reader configuration with null. Any other port
            // builds a full serial configuration from the inherited controls, with stop bits,
            // parity and port stored as their description text.
            if (Porta.ComboBox.ItemSelecionado.Descricao == "Nenhuma")
                cds?.ConfiguracaoClient.SetarLeitorSerial(null);
            else
            {
                cds?.ConfiguracaoClient.SetarLeitorSerial(ConfiguracaoLeitorSerial.Criar()
                    .ComSerial(ConfiguracaoSerial.Criar()
                    .ComBitsDeDado(BitsDeDado.Valor)
                    .ComBitsDeParada(BitsDeParada.ComboBox.ItemSelecionado.Descricao)
                    .ComBitsPorSegundo(BitsPorSegundo.Valor)
                    .ComParidade(Paridade.ComboBox.ItemSelecionado.Descricao)
                    .ComPorta(Porta.ComboBox.ItemSelecionado.Descricao)
                    .ComTempoLimiteDeEspera(TempoLimiteDeEspera.Valor)));
            }
        }
    }
}
