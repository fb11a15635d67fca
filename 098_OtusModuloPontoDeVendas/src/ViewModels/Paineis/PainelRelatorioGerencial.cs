/*
 * Shows the managerial reports already registered on the ECF and lets the operator register any
 * predefined ones still missing. Load waits for the ECF, shows its non-blank report descriptions
 * as a list field, and works out which predefined reports are pending. F2 is enabled only when
 * that pending set is non-empty. It registers each pending report on a background task, then hides
 * the loader, shows any failure and returns to the previous panel. Subclasses extend the
 * predefined catalogue by overriding Relatorios.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelRelatorioGerencial : PainelInteracao<PainelRelatorioGerencial>
    {
        private readonly IEcfService _ecfService;

        /// <summary>
        /// Builds a new list on every read, so an override can append to base.Relatorios without
        /// changing what later reads return.
        /// </summary>
        protected virtual List<RelatorioGerencial> Relatorios
        {
            get
            {
                return new List<RelatorioGerencial>
                {
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.IdentificacaoPafEcf.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.Cartao.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.CarteiraDigital.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.ContraVale.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.Parcelamento.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.ParametrosPafEcf.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.Turnos.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.Recebimentos.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.SeriaisVendidos.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.TicketTroca.RetornarDescricao()),
                };
            }
        }

        /// <summary>
        /// Starts empty, so CanF2Method returns false until Load has computed the pending reports.
        /// </summary>
        private IEnumerable<RelatorioGerencial> _relatoriosGerenciaisACadastrar = new List<RelatorioGerencial>();

        public PainelRelatorioGerencial()
        {
        }

        public PainelRelatorioGerencial(IEcfService ecfService, Seletor<IPainel> seletor)
            : base(seletor)
        {
            _ecfService = ecfService;
        }

        public override string Titulo
        {
            get { return "Visualizar/Cadastrar relatórios gerenciais"; }
        }

        public override string DescricaoDoBotao
        {
            get { return "Incluir"; }
        }

        protected override async void F2Method()
        {
            LoaderProcessoService.MostrarLoader("Cadastrando relatórios gerenciais...");

            // The registration loop runs off the UI thread; the continuation is scheduled on the
            // captured synchronization context, so the loader and navigation calls run back on the
            // UI thread.
            await Task.Factory.StartNew(() =>
            {
                foreach (var relatorio in _relatoriosGerenciaisACadastrar)
                {
                    _ecfService.CadastrarRelatorioGerencial(relatorio.Descricao);
                }
            }).ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();
                // An exception in one registration ends the foreach, so the reports after it are
                // not registered; the panel still navigates back after the exception is shown.
                if (task.IsFaulted)
                    HelperException.ShowLastException(task.Exception);

                Seletor.Voltar();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        protected override bool CanF2Method() => base.CanF2Method() && _relatoriosGerenciaisACadastrar.Any();

        public override void Load()
        {
            Campos.Clear();
            // The ECF's report list is read right after this, so the ECF must finish loading
            // first.
            _ecfService.AguardarEcfCarregado();
            var lista = new Lista<RelatorioGerencial>();
            // Blank descriptions are dropped here; an empty description would be a prefix of every
            // name and would hide all predefined reports. The query is deferred, so it runs again
            // against the ECF's list when the pending set is computed.
            var relatoriosCadastradosEcf = _ecfService.RelatoriosGerenciais.Where(x => !string.IsNullOrWhiteSpace(x.Descricao));
            lista.Adicionar(relatoriosCadastradosEcf);
            Campos.Insert(0, ItemInteracaoBase<ItemInteracaoListaRelatorioGerencial, Lista<RelatorioGerencial>>.Criar()
                .ComDescricao("Relatórios gerenciais cadastrados no ECF")
                .ComValor(lista)
                .Build());

            // A predefined report is kept only if no registered description is a case-insensitive
            // prefix of it. For example, ECF "TURNO" drops predefined "Turnos", while ECF "Turnos
            // Extra" does not.
            _relatoriosGerenciaisACadastrar = Relatorios.Where(x => relatoriosCadastradosEcf.All(y => !x.Descricao.ToLower().StartsWith(y.Descricao.ToLower()))).ToList();
        }


        public override void UnLoad()
        {
            // Clearing the fields lets the next Load rebuild them from the ECF's current state
            // instead of adding a second list.
            Campos.Clear();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }
    }
}
