/*
 * Edits a scale configuration: a brand combo box built from BalancaTipo.MarcasBalancas drives a
 * model combo box, and the serial-port fields come from the SerialViewModel base. The model combo
 * is rebuilt from scratch by the brand combo's selection handler whenever the brand changes.
 * ProjectedAsViewModel moves the brand combo to the saved brand. RetornarBalanca reads the current
 * selections into a new ConfiguracaoBalanca, which AtualizarDto hands to the client configuration.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Balanca.Types;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class BalancaViewModel : SerialViewModel
    {
        #region Campos

        /// <summary>
        /// Saved configuration being edited; may be null, in which case projection restores nothing
        /// and new model lists start on their first entry.
        /// </summary>
        private readonly ConfiguracaoBalanca _balanca;

        #endregion Campos

        #region Construtor

        /// <summary>
        /// With no saved configuration the base receives a null serial configuration through the
        /// null-conditional access.
        /// </summary>
        public BalancaViewModel(ConfiguracaoBalanca balanca) : base(balanca?.Serial)
        {
            _balanca = balanca;
            // Each brand's Codigo is its enum value cast to int; the selection handler looks the
            // brand back up by that same code.
            var marcas = BalancaTipo.MarcasBalancas.Select(x => new CodigoDescricaoDto { Descricao = x.Balanca.RetornarDescricao(), Codigo = (int)x.Balanca });
            Marca = new ComboBoxViewModel(new ComboBoxDto { Opcoes = marcas, Titulo = "Marca", Valor = 0 }, "");
            // The handler is attached before the first positioning, so that initial selection can
            // reach it and build the model list.
            Marca.ComboBox.AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent;
            Marca.ComboBox.PosicionarNoPrimeiro();
        }

        #endregion Construtor

        #region Propriedades

        public ComboBoxViewModel Marca { get; protected set; }

        public ComboBoxViewModel Modelo { get => GetProperty(() => Modelo); set => SetProperty(() => Modelo, value); }

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Replaces the model combo with the models of the newly selected brand.
        /// </summary>
        private void OnAlterouItemSelecionadoEvent(object sender, CodigoDescricaoDto marcaSelecionada)
        {
            // The old model combo is disposed and cleared first, so a brand without models leaves
            // Modelo null instead of keeping the previous brand's list.
            if (Modelo.IsNotNull())
            {
                Modelo.Dispose();
                Modelo = null;
            }

            // Finds the brand entry whose enum value, as int, equals the selected code.
            var modelos = BalancaTipo.MarcasBalancas.FirstOrDefault(x => ((int)x.Balanca).Equals(marcaSelecionada.Codigo)).ListaModelo;
            if (!modelos.Any())
                return;

            var modelosViewModels = modelos.Select(x => new CodigoDescricaoDto { Codigo = (int)x, Descricao = x.RetornarDescricao() });
            Modelo = new ComboBoxViewModel(new ComboBoxDto { Opcoes = modelosViewModels, Titulo = "Modelo", Valor = 0 }, "");

            // With a saved configuration the model is matched by description against the saved
            // Modelo text, and first-entry positioning is skipped.
            if (_balanca.IsNotNull())
            {
                Modelo.ComboBox.Posicionar(x => x.Descricao == _balanca.Modelo);
                return;
            }

            Modelo.ComboBox.PosicionarNoPrimeiro();
        }

        public override void ProjectedAsViewModel()
        {
            if (_balanca is null)
                return;

            // Brands are matched by description, the same text RetornarBalanca stores.
            Marca.ComboBox.Posicionar(x => x.Descricao == _balanca.Marca);

            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a ConfiguracaoDto is updated; any other type fails the cast and the call does
            // nothing.
            var dtoTemp = dto as MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto;
            dtoTemp?.ConfiguracaoClient.SetarBalanca(RetornarBalanca());
        }

        public override void Dispose()
        {
            // Detaches the handler so the brand combo no longer rebuilds models on this instance.
            Marca.ComboBox.AlterouItemSelecionadoEvent -= OnAlterouItemSelecionadoEvent;
            base.Dispose();
        }

        public ConfiguracaoBalanca RetornarBalanca()
        {
            // The "Indefinida" brand means no scale, so null is returned and passed on to
            // SetarBalanca.
            if (Marca.ComboBox.ItemSelecionado.Descricao == "Indefinida")
                return null;

            // When the brand had no models, Modelo is null and the Indefinido description is
            // stored.
            var modelo = Modelo?.ComboBox.ItemSelecionado.Descricao ?? BalancaTipo.Modelos.Indefinido.RetornarDescricao();

            // Port "Nenhuma" keeps brand and model but stores no serial settings.
            if (Porta.ComboBox.ItemSelecionado.Descricao == "Nenhuma")
                return ConfiguracaoBalanca.Criar()
                    .ComMarca(Marca.ComboBox.ItemSelecionado.Descricao)
                    .ComModelo(modelo)
                    .ComSerial(null);

            // Serial settings are read from the base class fields; combo fields contribute their
            // selected description.
            var serial = ConfiguracaoSerial.Criar()
                .ComBitsDeDado(BitsDeDado.Valor)
                .ComBitsDeParada(BitsDeParada.ComboBox.ItemSelecionado.Descricao)
                .ComBitsPorSegundo(BitsPorSegundo.Valor)
                .ComParidade(Paridade.ComboBox.ItemSelecionado.Descricao)
                .ComPorta(Porta.ComboBox.ItemSelecionado.Descricao)
                .ComTempoLimiteDeEspera(TempoLimiteDeEspera.Valor);

            return ConfiguracaoBalanca.Criar()
                .ComMarca(Marca.ComboBox.ItemSelecionado.Descricao)
                .ComModelo(modelo)
                .ComSerial(serial);
        }

        #endregion Métodos
    }
}
