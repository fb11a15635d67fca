/*
 * Lists boletos still awaiting remittance for the selected account and returns the ones picked in
 * the grid. The constructor loads the accounts and restores the remembered selection. Changing the
 * account rebuilds the status filter, whose options depend on the account's transmission type.
 * ExecutarPesquisa sends the selected filters without paging and appends each result wrapped in a
 * GerenciadorBoletoViewModel, and RetornarItensSelecionados finds the grid in the view by
 * TagProperty and reads its selected rows.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Infrastructure.Crosscutting.Contracts.Report;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Visitor;

namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    public class BoletoPossivelRemessaDetalheViewModel : BoletoBaseDetalheViewModel<GerenciadorBoletoViewModel>
    {
        private readonly Action<PesquisaDto, Action<IEnumerable<BoletoDto>>>
            _pesquisarBoletosPossivelRemessa;

        private readonly Func<IEnumerable<ContaDto>> _obterContas;
        /// <summary>
        /// The account last chosen. It survives a reload of Contas, so the same account is selected
        /// again by Id, and PreencherFiltroSituacaoBoleto requires it to be set.
        /// </summary>
        private ContaDto _contaSelecionada;

        public BoletoPossivelRemessaDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<BoletoDto>>> pesquisarBoletosPossivelRemessa,
            Func<IEnumerable<ContaDto>> obterContas, IImpressaoRelatorioService impressaoRelatorioService)
            :base(impressaoRelatorioService)
        {
            _pesquisarBoletosPossivelRemessa = pesquisarBoletosPossivelRemessa;
            _obterContas = obterContas;

            ObterContas();
        }

        /// <summary>
        /// On the first call _contaSelecionada is null, so the first account is chosen; on later
        /// calls the account with the remembered Id is selected. The handler is attached before
        /// positioning, so any selection event raised by positioning already reaches it. The final
        /// assignment stores whatever ended up selected, which is null when the list is empty.
        /// </summary>
        public void ObterContas()
        {
            var contas = _obterContas.Invoke();
            Contas = new Lista<ContaDto>();
            Contas.Adicionar(contas);
            Contas.AlterouItemSelecionadoEvent += ContasOnAlterouItemSelecionadoEvent;

            if (HelperObject.IsNotNull(_contaSelecionada))
            {
                Contas?.Posicionar(x => x.Id == _contaSelecionada.Id);
            }
            else
            {
                Contas?.PosicionarNoPrimeiro();
            }

            _contaSelecionada = Contas?.ItemSelecionado;
        }

        /// <summary>
        /// A null selection does not clear the remembered account, but the status filter is rebuilt
        /// either way.
        /// </summary>
        private void ContasOnAlterouItemSelecionadoEvent(object sender, ContaDto contaDto)
        {
            if (HelperObject.IsNotNull(contaDto))
            {
                _contaSelecionada = contaDto;
            }

            PreencherFiltroSituacaoBoleto();
        }

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        public Lista<KeyValuePair<string, SituacaoBoleto>> FiltrosSituacaoBoleto
        {
            get { return GetProperty(() => FiltrosSituacaoBoleto); }
            set { SetProperty(() => FiltrosSituacaoBoleto, value); }
        }

        public override string TituloRelatorio
        {
            get { return "Boletos"; }
        }

        public override string SubTituloRelatorio
        {
            get { return "Não quitados ou baixados"; }
        }

        public override string TagProperty
        {
            get { return "BoletosNaoQuitadosBaixadosGridControl"; }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get { return "BoletosNaoQuitadosBaixados.xml"; }
        }

        public override void ExecutarPesquisa()
        {
            // No request is sent when no account is selected.
            if (Contas.PossuiItemSelecionado)
            {
                // No page fields are set, which matches MostrarFiltroPaginacao returning false.
                this._pesquisarBoletosPossivelRemessa.Invoke(new PesquisaDto()
                {
                    Informacao = new PesquisaGestaoBoletoDto()
                    {
                        FiltroAtivoInativo = FiltrosAtivoInativo.ItemSelecionado.Value,
                        FiltroSituacaoAntecipacaoBoleto = FiltrosSituacaoAntecipacaoBoleto.ItemSelecionado.Value,
                        FiltroSituacaoBoleto = FiltrosSituacaoBoleto.ItemSelecionado.Value,
                        ContaReferencia = Contas.ItemSelecionado.Id,
                    }
                }, boletos =>
                {
                    // Results are appended to Lista without clearing it. Each BoletoDto is wrapped
                    // so the grid rows carry the Dto that RetornarItensSelecionados reads back.
                    Lista.Adicionar(boletos.Select(x =>
                    {
                        return new GerenciadorBoletoViewModel(x);
                    }));
                });
            }
        }

        public override bool MostrarFiltroPaginacao
        {
            get { return false; }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            Lista = new Lista<GerenciadorBoletoViewModel>();

            PreencherFiltroSituacaoBoleto();
        }

        /// <summary>
        /// Rebuilds the status options for the remembered account and selects the first. It throws
        /// when no account has been remembered, and this also happens during ProjectedAsViewModel
        /// when the account list is empty.
        /// </summary>
        public void PreencherFiltroSituacaoBoleto()
        {
            FiltrosSituacaoBoleto = new Lista<KeyValuePair<string, SituacaoBoleto>>();

            if (HelperObject.IsNull(_contaSelecionada))
            {
                throw new Exception("Nenhuma conta para emissão de boletos foi encontrada!");
            }

            // An account whose transmission type is described as "DePagar" gets Pago as its only
            // option. Any other type is offered every situation except BaixadoCartorio and
            // PagamentoRecusado, which belong to the settled-boletos view.
            if (_contaSelecionada.Agencia.Boleto.TipoTransmissao.Descricao == "DePagar")
            {
                var apenasPagos = new KeyValuePair<string, SituacaoBoleto>
                    (HelperEnum.RetornarDescricao(SituacaoBoleto.Pago), SituacaoBoleto.Pago);
                FiltrosSituacaoBoleto.Adicionar(apenasPagos);

                FiltrosSituacaoBoleto.PosicionarNoPrimeiro();
                return;
            }

            foreach (var situacaoBoleto in HelperEnum.ObterParDeValores<SituacaoBoleto>())
            {
                if (situacaoBoleto.Value.Equals(SituacaoBoleto.BaixadoCartorio) || situacaoBoleto.Value.Equals(SituacaoBoleto.PagamentoRecusado))
                {
                    continue;
                }

                FiltrosSituacaoBoleto.Adicionar(situacaoBoleto);
            }

            FiltrosSituacaoBoleto.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Searches the given element for the grid tagged with TagProperty and returns the Dto of
        /// each selected GerenciadorBoletoViewModel row. Rows of other types are ignored, and an
        /// empty selection throws.
        /// </summary>
        public IEnumerable<BoletoDto> RetornarItensSelecionados(object obj)
        {
            var grid = ObterGrid(obj as FrameworkElement);

            var itensSelecionados = grid.SelectedItems.OfType<GerenciadorBoletoViewModel>();

            if (itensSelecionados.Any())
            {
                return itensSelecionados.Select(x => x.Dto);
            }

            throw new Exception("Nenhum boleto selecionado");
        }

        /// <summary>
        /// Walks the element tree with a visitor looking for a GridControl that matches
        /// TagProperty. It throws, with that tag in the message, when none is found.
        /// </summary>
        private DevExpress.Xpf.Grid.GridControl ObterGrid(FrameworkElement view)
        {
            var visitor = new FrameworkElementVisitor<DevExpress.Xpf.Grid.GridControl>(TagProperty);
            MelriRa.Infrastructure.Crosscutting.Visitor.Visitor.Visit(view, visitor);

            if (HelperObject.IsNull(visitor.Property))
            {
                throw new Exception(string.Format("{0} não encontrado", TagProperty));
            }

            return visitor.Property;
        }

        /// <summary>
        /// Detaches the account-selection handler from the current Contas before the base class
        /// disposes the filter lists.
        /// </summary>
        public override void Dispose()
        {
            Contas.AlterouItemSelecionadoEvent -= ContasOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }
}
