/*
 * Backs the card reader settings with three combo boxes for serial port, brand and model, and maps
 * them to and from a ConfiguracaoLeitorCartao. Port options come from the serial ports found when
 * the view model is built. Brand and model options come from enum values and their descriptions.
 * ProjectedAsViewModel selects stored values by description, and AtualizarDto saves the selected
 * descriptions into the client configuration, or null when no real port is chosen.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using System.Linq;
using System.IO.Ports;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Config;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class LeitorCartaoViewModel : ViewModelDtoBase<ConfiguracaoLeitorCartao>
    {
        public LeitorCartaoViewModel(ConfiguracaoLeitorCartao dto) : base(dto)
        {
            var portas = SerialPort.GetPortNames();

            var dados = portas.ToArray();
            var opcoesPorta = new List<CodigoDescricaoDto>();
            // Port codes are list positions, not port numbers. With ports COM3 and COM5 the
            // options are 0=COM3 and 1=COM5, which is why the description, not the code, is what
            // gets saved.
            opcoesPorta.AddRange(dados.Select((t, i) => new CodigoDescricaoDto { Codigo = i, Descricao = t }));
            var listaPorta = new ComboBoxDto { Opcoes = opcoesPorta, Titulo = "Porta", Valor = 0 };
            Porta = new ComboBoxViewModel(listaPorta);
            Porta.ComboBox.PosicionarNoPrimeiro();

            // Brand and model codes are the enum's integer values, and their text comes from
            // HelperEnum.RetornarDescricao.
            var opcoesMarca = HelperEnum.ObterParDeValores<MarcaLeitorCartao>()
                                        .Select(x => new CodigoDescricaoDto
                                        {
                                            Codigo = (int)x.Value,
                                            Descricao = HelperEnum.RetornarDescricao(x.Value)
                                        });
            var listaMarca = new ComboBoxDto { Opcoes = opcoesMarca, Titulo = "Marca", Valor = 0 };
            Marca = new ComboBoxViewModel(listaMarca);
            Marca.ComboBox.PosicionarNoPrimeiro();

            var opcoesModelo = HelperEnum.ObterParDeValores<ModeloLeitorCartao>()
                                         .Select(x => new CodigoDescricaoDto
                                         {
                                             Codigo = (int)x.Value,
                                             Descricao = HelperEnum.RetornarDescricao(x.Value)
                                         });
            var listaModelo = new ComboBoxDto { Opcoes = opcoesModelo, Titulo = "Modelo", Valor = 0 };
            Modelo = new ComboBoxViewModel(listaModelo);
            Modelo.ComboBox.PosicionarNoPrimeiro();
        }

        public ComboBoxViewModel Porta { get; protected set; }

        public ComboBoxViewModel Marca { get; protected set; }

        public ComboBoxViewModel Modelo { get; protected set; }

        public override void ProjectedAsViewModel()
        {
            if (Dto == null)
            {
                // With no saved configuration, a "Nenhuma" entry with code -1 is put first and
                // selected. AtualizarDto reads code -1 as "no reader".
                Porta.ComboBox.Inserir(0, new CodigoDescricaoDto { Codigo = -1, Descricao = "Nenhuma" });
                Porta.ComboBox.PosicionarNoPrimeiro();
                return;
            }

            // Items are matched by description because descriptions are what AtualizarDto stores.
            Porta.ComboBox.Posicionar(x => x.Descricao == Dto.Porta);
            Marca.ComboBox.Posicionar(x => x.Descricao == Dto.Marca);
            Modelo.ComboBox.Posicionar(x => x.Descricao == Dto.Modelo);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoBase = dto as ConfiguracaoDto;

            ConfiguracaoLeitorCartao gravadorCartao = null;
            // Only a selected port other than the -1 entry produces a configuration. Brand and
            // model are taken from whatever is currently selected in their combo boxes.
            if (Porta.ComboBox.PossuiItemSelecionado
                && Porta.ComboBox.ItemSelecionado.Codigo != -1)
            {
                gravadorCartao = ConfiguracaoLeitorCartao.Criar()
                                                         .ComPorta(Porta.ComboBox.ItemSelecionado.Descricao)
                                                         .ComMarca(Marca.ComboBox.ItemSelecionado.Descricao)
                                                         .ComModelo(Modelo.ComboBox.ItemSelecionado.Descricao);
            }

            // If the passed object is not a ConfiguracaoDto, the built value is discarded and
            // nothing is written.
            if (dtoBase == null)
                return;

            // The value is null here when no real port was selected.
            dtoBase.ConfiguracaoClient.SetarGravadorCartao(gravadorCartao);
        }
    }
}
