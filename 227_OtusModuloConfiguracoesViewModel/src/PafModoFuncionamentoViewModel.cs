/*
 * Offers the PAF operating mode as a combo box, preselects the mode passed to the constructor, and
 * writes the selected mode to the client configuration when AtualizarDto runs.
 */
using System;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.ProgramasAplicativosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class PafModoFuncionamentoViewModel : BindableBase
    {
        public PafModoFuncionamentoViewModel(ModoFuncionamento modoFuncionamento)
        {
            var pares = HelperEnum.ObterParDeValores<ModoFuncionamento>().Select((pair, i) => new { Pair = pair, Indice = i });
            // Option codes are list positions, not enum values, so preselecting by
            // (int)modoFuncionamento and casting the code back both rely on the enum members being
            // numbered 0, 1, 2 and so on in the order ObterParDeValores returns them.
            var pairs = pares.Select(pair => new CodigoDescricaoDto { Descricao = HelperEnum.RetornarDescricao((Enum)pair.Pair.Value), Codigo = pair.Indice });
            var modoFuncionamentoDto = new ComboBoxDto { Opcoes = pairs, Titulo = "Modo de funcionamento", Valor = 0};
            ModoFuncionamentoComboBox = new ComboBoxViewModel(modoFuncionamentoDto, "");
            ModoFuncionamentoComboBox.ComboBox.Posicionar(x => x.Codigo == (int)modoFuncionamento);
        }

        public ComboBoxViewModel ModoFuncionamentoComboBox { get; protected set; }

        public void AtualizarDto<T>(ref T dto)
        {
            ((dynamic)dto as ConfiguracaoDto)?.ConfiguracaoClient.SetarModoFuncionamentoPaf(ObterModoFuncionamento());
        }

        private ModoFuncionamento ObterModoFuncionamento()
        {
            // Any failure while reading the selection, such as having no item selected, falls back
            // to Producao.
            try
            {
                return (ModoFuncionamento)ModoFuncionamentoComboBox.ComboBox.ItemSelecionado.Codigo;
            }
            catch (Exception)
            {
                return ModoFuncionamento.Producao;
            }
        }
    }
}
