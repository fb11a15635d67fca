/*
 * Read-only right-hand panel that lists the history of an InternacaoDto. Preencher keeps the
 * admission and builds Historicos from HistoricoService.ObterHistorico. Nothing is saved. F7 and
 * close both leave the panel and pass the unchanged admission to the left-hand
 * PainelEsquerdoInternacao, differing only in the order of those two steps.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using Otus.Modulo.Internacoes.Services;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class PainelDireitoHistorico : UpdateViewBindableBase, IPainel
    {
        #region Atributos
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;

        #endregion
        #region Construtor
        public PainelDireitoHistorico(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Titulo = "Histórico da internação";
            F7Command = new DelegateCommand(Gravar);
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        #endregion
        #region Metodos
        /// <summary>
        /// Leaves the panel before refreshing the left panel, the reverse of FecharMethod. An
        /// exception from either step is shown instead of propagating.
        /// </summary>
        private void Gravar()
        {
            try
            {
                _seletorDireito.Voltar();
                _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "");
            }
        }

        public void FecharMethod()
        {
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
            _seletorDireito.Voltar();
        }

        #endregion
        #region InterfacePainel
        /// <summary>
        /// Ao carregar o painel
        /// </summary>
        public void Preencher(InternacaoDto internacaoDto)
        {
            Internacao = internacaoDto;
            // A new HistoricoService is created on each fill, and its result is copied into a
            // fresh List, so every fill assigns a new instance and raises a change for Historicos.
            var service = new HistoricoService();
            Historicos = new List<Historico>(service.ObterHistorico(internacaoDto));
        }

        #endregion

        #region Propriedades

        public InternacaoDto Internacao
        {
            get { return GetProperty(() => Internacao); }
            set { SetProperty(() => Internacao, value); }
        }

        /// <summary>
        /// A plain List raises no notice when its items change, so the view only updates when the
        /// whole list is replaced, as Preencher does.
        /// </summary>
        public List<Historico> Historicos
        {
            get { return GetProperty(() => Historicos); }
            set { SetProperty(() => Historicos, value); }
        }
       
        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }
        #endregion

        #region InterfacePainel
        public void Load() { }

        public void UnLoad() { }

        /// <summary>
        /// Always true, so this panel never blocks going back.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }
        public System.Windows.Input.ICommand F7Command { get; set; }
        public System.Windows.Input.ICommand FecharCommand { get; set; }

        #endregion
      
    }

}
