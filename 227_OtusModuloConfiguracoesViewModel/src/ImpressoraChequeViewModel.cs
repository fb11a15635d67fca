/*
 * Builds the cheque printer settings screen from two combo boxes: printer brands taken from the
 * ChequeTipo.Marcas enum, and the machine's serial ports listed after a "Nenhuma" entry.
 * ProjectedAsViewModel selects the stored brand and port by matching descriptions. AtualizarDto
 * writes a new ConfiguracaoImpressoraCheque, built from the selected descriptions, back into the
 * client configuration. Both directions match on text, so the description strings are what gets
 * persisted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class ImpressoraChequeViewModel : ViewModelDtoBase<ConfiguracaoImpressoraCheque>
    {
        public ImpressoraChequeViewModel(ConfiguracaoImpressoraCheque dto)
            : base(dto)
        {
            // Codes are positions in the enum pair list (0, 1, 2, ...), not the enum values; only
            // Descricao is used later, so the codes matter only inside the combo.
            var marcas = HelperEnum.ObterParDeValores<ChequeTipo.Marcas>()
                                   .Select((pair, i) => new CodigoDescricaoDto
                                                        {
                                                            Descricao = HelperEnum.RetornarDescricao(pair.Value),
                                                            Codigo = i
                                                        });
            Marca = new ComboBoxViewModel(new ComboBoxDto
                                          {
                                              Titulo = "Marca",
                                              Valor = 0,
                                              Opcoes = marcas
                                          });
            // Starts on the first option, so a selection exists for AtualizarDto even when
            // ProjectedAsViewModel returns early on a null Dto.
            Marca.ComboBox.PosicionarNoPrimeiro();
            // Port names are read once, at construction; a port attached afterwards appears only
            // in a new instance.
            var portas = System.IO.Ports.SerialPort.GetPortNames();

            // "Nenhuma" takes code 0 and ports are shifted by one, so ports COM1 and COM3 get
            // codes 1 and 2.
            var countries = new List<CodigoDescricaoDto> { new CodigoDescricaoDto { Codigo = 0, Descricao = "Nenhuma" } };
            countries.AddRange(portas.Select((t, i) => new CodigoDescricaoDto { Codigo = i + 1, Descricao = t }));

            Porta = new ComboBoxViewModel(new ComboBoxDto
                                          {
                                              Titulo = "Porta",
                                              Valor = 0,
                                              Opcoes = countries
                                          });
            Porta.ComboBox.PosicionarNoPrimeiro();
        }

        public ComboBoxViewModel Marca { get; set; }

        public ComboBoxViewModel Porta { get; set; }

        public override void ProjectedAsViewModel()
        {
            if (Dto == null) return;

            // Both matches compare against the descriptions that AtualizarDto stores.
            Marca.ComboBox.Posicionar(x => x.Descricao == Dto.Marca);
            Porta.ComboBox.Posicionar(x => x.Descricao == Dto.Porta);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var cds = dto as ConfiguracaoDto;
            // Choosing the "Indefinida" brand or the "Nenhuma" port clears the cheque printer by
            // passing null. If dto is not a ConfiguracaoDto, cds is null and nothing is written.
            if (Marca.ComboBox.ItemSelecionado.Descricao == "Indefinida" || Porta.ComboBox.ItemSelecionado.Descricao == "Nenhuma")
                cds?.ConfiguracaoClient.SetarImpressoraCheque(null);
            else
            {
                cds?.ConfiguracaoClient.SetarImpressoraCheque(ConfiguracaoImpressoraCheque.Criar().ComPorta(Porta.ComboBox.ItemSelecionado.Descricao)
                                                                                           .ComMarca(Marca.ComboBox.ItemSelecionado.Descricao));
            }
        }
    }
}
