/*
 * Presents the printer roll width for 40-column prints as a combo box filled from the
 * TamanhoBobina enum and writes the chosen width back into the client configuration. Options and
 * stored values are matched only by their description text. This happens both when positioning the
 * combo box from the configuration and when turning the selected item back into an enum value.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class TamanhoBobinaViewModel : ViewModelDtoBase<ConfiguracaoTamanhoBobina>
    {
        private readonly ConfiguracaoTamanhoBobina _tamanhoBobina;

        public ComboBoxViewModel TamanhoBobina { get; protected set; }

        public TamanhoBobinaViewModel(ConfiguracaoTamanhoBobina tamanhoBobina) : base(tamanhoBobina)
        {
            _tamanhoBobina = tamanhoBobina;

            // Codigo is the option's index in the enumerated pairs, not the enum value itself.
            var opcoes = HelperEnum.ObterParDeValores<TamanhoBobina>().Select((pair, i) => new CodigoDescricaoDto
            {
                Descricao = pair.Value.RetornarDescricao(),
                Codigo = i
            });

            TamanhoBobina = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Largura da bobina da impressora para impressos '40 colunas'", Opcoes = opcoes, Valor = 0 });
            TamanhoBobina.ComboBox.PosicionarNoPrimeiro();
        }

        public override void ProjectedAsViewModel()
        {
            // Checks the configuration passed to the constructor rather than Dto; with none, the
            // combo box stays where the constructor positioned it.
            if (_tamanhoBobina == null)
                return;

            TamanhoBobina.ComboBox.Posicionar(w => w.Descricao == _tamanhoBobina.TamanhoBobina.RetornarDescricao());
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            (dto as MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto)?.ConfiguracaoClient.SetarTamanhoBobina(RetornarTamanhoBobina());
        }

        private ConfiguracaoTamanhoBobina RetornarTamanhoBobina()
        {
            // Parses the selected item's description back into the enum, so it has to match one
            // enum description exactly.
            var tamanhoBobina = TamanhoBobina.ComboBox.ItemSelecionado.Descricao.RetornarValorPelaDescription<TamanhoBobina>();
            return ConfiguracaoTamanhoBobina.Criar().ComTamanhoBobina(tamanhoBobina);
        }
    }
}
