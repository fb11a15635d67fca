/*
 * Right-hand panel that offers print previews for an InternacaoDto. Preencher only stores the
 * admission. Two commands build the ResumoDeInternacao and MapaDeExecucoes reports from it and
 * open their previews behind a loading indicator. F7 and close both leave the panel and pass the
 * unchanged admission to the left-hand PainelEsquerdoInternacao. Both print commands are available
 * only while Internacao is set and is not an InternacaoDtoNull.
 */
using System;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using Otus.Modulo.Internacoes.Reports;
using System.Windows;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class PainelDireitoImprimir : UpdateViewBindableBase, IPainel
    {
        #region Atributos
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;

        #endregion
        #region Construtor
        public PainelDireitoImprimir(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Titulo = "Impressões";
            F7Command = new DelegateCommand(Gravar);
            FecharCommand = new DelegateCommand(FecharMethod);
            // Both report commands use the same availability rule, which depends only on
            // Internacao.
            ImprimirResumoInternacaoCommand = new DelegateCommand(ImprimirResumoInternacao, PodeImprimirResumoInternacao);
            ImprimirMapaDeExecucaoCommand = new DelegateCommand(ImprimirMapaDeExecucao, PodeImprimirMapaDeExecucao);
        }

        /// <summary>
        /// Nothing is saved or printed here; the method only leaves the panel, then refreshes the
        /// left panel with the held admission.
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

        private void ImprimirResumoInternacao()
        {
            try
            {
                // The loader is shown before the report is built. The finally hides it on every
                // path, including when building or previewing throws. Since ShowPreviewDialog is
                // modal, the loader is hidden only after the preview closes.
                LoaderProcessoService.MostrarLoader("Imprimindo resumo de internação...");
                new ResumoDeInternacao(Internacao).Processar().ShowPreviewDialog();

            }
            catch (Exception ex)
            {
                // Only the exception message is shown, in a confirmation dialog rather than
                // through HelperException as Gravar does.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally {
                LoaderProcessoService.EsconderLoader();
            }
                
        }
        /// <summary>
        /// Returns false both for null and for an InternacaoDtoNull instance, so the command stays
        /// disabled until a real admission is loaded.
        /// </summary>
        private bool PodeImprimirResumoInternacao()
        {
            return Internacao != null && Internacao.IsNot<InternacaoDtoNull>();
        }
        

        private void ImprimirMapaDeExecucao()
        {
            try
            {
                // Same loader, preview and error pattern as ImprimirResumoInternacao, applied to
                // the MapaDeExecucoes report.
                LoaderProcessoService.MostrarLoader("Imprimindo mapa de execuções...");

                new MapaDeExecucoes(Internacao).Processar().ShowPreviewDialog();

            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }

        }
        /// <summary>
        /// Same rule as PodeImprimirResumoInternacao.
        /// </summary>
        private bool PodeImprimirMapaDeExecucao()
        {
            return Internacao != null && Internacao.IsNot<InternacaoDtoNull>();
        }

        #endregion
        #region InterfacePainel
        /// <summary>
        /// Ao carregar o painel
        /// </summary>
        public void Preencher(InternacaoDto internacaoDto)
        {
            // Reports are built only when a print command runs, so they reflect Internacao as it
            // is at that moment.
            Internacao = internacaoDto;
        }

        #endregion

        #region Propriedades

        public InternacaoDto Internacao
        {
            get { return GetProperty(() => Internacao); }
            set { SetProperty(() => Internacao, value); }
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

        public System.Windows.Input.ICommand ImprimirResumoInternacaoCommand { get; set; }
        public System.Windows.Input.ICommand ImprimirMapaDeExecucaoCommand { get; set; }
        #endregion

    }

}
