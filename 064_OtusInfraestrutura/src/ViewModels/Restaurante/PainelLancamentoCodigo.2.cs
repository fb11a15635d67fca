/*
 * Panel view model for entering items by code on the restaurant screen. At construction it gathers
 * observation texts from two repositories, merges them so each description appears once and
 * positions the list on its first entry; it also picks a display scale from the main window width.
 * Its two shortcut commands send the shared panel selector back to the start. Habilitar lets a
 * caller enable the panel only while a given panel type is showing.
 */
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Configuration;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class PainelLancamentoCodigo : UpdateViewBindableBase, IPainel
    {
        protected readonly IEventPublisher EventPublisher;
        protected readonly Seletor<IPainel> _seletor;

        public PainelLancamentoCodigo(Seletor<IPainel> seletor, IEventPublisher eventPublisher,
            IRepositoryRead<ObservacaoRestaurante> observacaoRestauranteRepositoryRead,
            IMenuRapidoRepositoryRead menuRapidoRepositoryRead)
        {
            _seletor = seletor;
            EventPublisher = eventPublisher;
            // Both shortcut commands call VoltarTudo on the selector that this panel shares with
            // the other panels.
            CtrlF1Command = new DelegateCommand(() => { _seletor.VoltarTudo(); });
            AltMCommand = new DelegateCommand(() => { _seletor.VoltarTudo(); });

            Habilitado = true;
            Observacoes = new Lista<ObservacaoViewModel>();
            // First source, for the logged-in company: each PredefinicoesSelecionadas entry of the
            // menu groups typed PreDefinicoes, skipping entries whose GrupoMenu is null, each
            // wrapped with an empty first argument.
            var teste = menuRapidoRepositoryRead
                .ObterParaRestaurante(DadosSistema.EmpresaLogada.Id).SelectMany(
                    a => a.ItensMenuRapido.SelectMany(
                        b => b.GruposMenu
                            .Where(x => x.GrupoMenu != null && x.GrupoMenu.TipoGrupo == TipoGrupoMenu.PreDefinicoes)
                            .SelectMany(observacao => observacao.PredefinicoesSelecionadas.Select(y => new ObservacaoViewModel(string.Empty, y)).ToListEmptyWhenNull())));
            // Second source: the Descricao of every ObservacaoRestaurante. Union removes
            // duplicates by ObservacaoViewModel equality, not by text, so the next step also
            // removes repeated descriptions.
            var union = teste.Union(observacaoRestauranteRepositoryRead.Find(EntityBaseSpecification<ObservacaoRestaurante>.All()).Select(observacao => new ObservacaoViewModel(string.Empty, observacao.Descricao)).ToList());

            // DistinctBy keeps the first entry for each Descricao; since Union yields the menu
            // source first, a text found in both sources is kept from the menu source.
            Observacoes.Adicionar(union.DistinctBy(x => x.Descricao));
            Observacoes.PosicionarNoPrimeiro();

            // Read once at construction: a main window narrower than 1280, for example 1024,
            // scales the panel to 80%, and 1280 or wider keeps full size; later resizes do not
            // change it.
            Scale = Application.Current.MainWindow.ActualWidth >= 1280
                ? new ScaleTransform(1, 1)
                : new ScaleTransform(0.8, 0.8);
        }

        public ScaleTransform Scale
        {
            get { return GetProperty(() => Scale); }
            set { SetProperty(() => Scale, value); }
        }

        public Lista<ObservacaoViewModel> Observacoes { get; set; }
        public string TextoObservacao
        {
            get { return GetProperty(() => TextoObservacao); }
            set { SetProperty(() => TextoObservacao, value); }
        }

        public void FecharMethod()
        {
        }

        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        /// <summary>
        /// This panel always refuses a request to go back.
        /// </summary>
        public bool PodeVoltar()
        {
            return false;
        }

        public ICommand CtrlF1Command { get; set; }
        public ICommand AltMCommand { get; set; }
        public ICommand<ObservacaoViewModel> AdicionarObservacaoCommand { get; set; }
        public ICommand<string> AdicionarObservacaoDigitadaCommand { get; set; }

        #region SETAR HABILITADO
        public bool Habilitado
        {
            get { return GetProperty(() => Habilitado); }
            set { SetProperty(() => Habilitado, value); }
        }

        /// <summary>
        /// Virtual so subclasses can intercept it; a set goes through SetProperty, which calls
        /// OnAlterouCodigo only when the value actually changes.
        /// </summary>
        public virtual string Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value, OnAlterouCodigo); }
        }

        public virtual void OnAlterouCodigo()
        {
        }

        /// <summary>
        /// Example: Habilitar&lt;PainelLancamentoCodigo&gt;(seletor) enables this panel only while
        /// seletor.Painel is a PainelLancamentoCodigo; any other type or a null panel disables it.
        /// </summary>
        public void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            Habilitado = seletorDireito.Painel is T;
        }
        #endregion SETAR HABILITADO
    }
}
