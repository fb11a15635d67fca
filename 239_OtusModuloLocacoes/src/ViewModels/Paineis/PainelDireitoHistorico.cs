/*
 * Right-side panel showing a rental's history. Preencher stores the LocacaoDto and sets the title,
 * and the close command asks the shared right selector to go back to its previous panel. Load and
 * UnLoad do nothing, and PodeVoltar always allows leaving, so Locacao stays null until Preencher
 * runs.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Windows.Input;

namespace Otus.Modulo.Locacoes.ViewModels.Paineis
{
    public class PainelDireitoHistorico : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Shared with the owning screen; only Voltar is called on it.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;

        #region Construtores

        public PainelDireitoHistorico(Seletor<IPainel> seletorDireito)
        {
            _seletorDireito = seletorDireito;
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        #endregion

        #region Propriedades
        public ICommand FecharCommand { get; set; }

        public LocacaoDto Locacao { get; set; }
        #endregion

        #region Implementação de IPainel

        public void Preencher(LocacaoDto locacaoDto)
        {
            Locacao = locacaoDto;
            Titulo = "Histórico da locação";
        }

        public string Titulo { get; set; }       

        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        public void Load()
        {
        }

        #region Unload

        public void UnLoad()
        {
        }

        #endregion

        #region PodeVoltar

        public bool PodeVoltar()
        {
            return true;
        }

        #endregion

        #endregion
    }
}
