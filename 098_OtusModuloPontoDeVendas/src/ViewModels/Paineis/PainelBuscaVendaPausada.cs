/*
 * Lists the paused sales of the logged-in company, newest first, so one can be resumed or deleted.
 * On Enter, the paused record is reloaded, its pre-document is written over the active one, the
 * fiscal panel reloads it, the paused record is deleted and the selector moves back. The Delete
 * key removes the selected paused sale after a yes/no confirmation and a cancel permission check,
 * then refills the list. List rows are lightweight PreDocumentoFiscalPausadoLocal summaries, so
 * each action fetches the full entity again by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaVendaPausada : PainelListaBase<PreDocumentoFiscalPausadoLocal, PreDocumentoFiscalPausadoLocal>, IAtalhos, IPainelBusca, IItemMenuRibbon, ITitulo
    {
        #region Private Properties
        private readonly IRepositoryRead<PreDocumentoFiscalPausado> _preDocumentoFiscalPausadoRepositoryRead;
        private readonly IRepositoryBaseWrite<PreDocumentoFiscalPausado> _preDocumentoFiscalPausadoRepositoryWrite;
        private readonly ISessaoService _sessaoService;

        /// <summary>
        /// Write repository for the active pre-document. EnterMethod uses it to replace that
        /// pre-document with the paused one.
        /// </summary>
        protected IRepositoryBaseWrite<PreDocumentoFiscal> _preDocumentoFiscalRepositoryWrite;
        #endregion

        #region Construtores
        public PainelBuscaVendaPausada()
        {
            
        }

        public PainelBuscaVendaPausada
        (
            IRepositoryRead<PreDocumentoFiscalPausado> preDocumentoFiscalPausadoRepositoryRead,
            IRepositoryBaseWrite<PreDocumentoFiscal> preDocumentoFiscalRepositoryWrite,
            IRepositoryBaseWrite<PreDocumentoFiscalPausado> preDocumentoFiscalPausadoRepositoryWrite, 
            Seletor<IPainel> seletor,
            ISessaoService sessaoService
        ): base(seletor)
        {
            _preDocumentoFiscalPausadoRepositoryRead = preDocumentoFiscalPausadoRepositoryRead;
            _preDocumentoFiscalRepositoryWrite = preDocumentoFiscalRepositoryWrite;
            _preDocumentoFiscalPausadoRepositoryWrite = preDocumentoFiscalPausadoRepositoryWrite;
            _sessaoService = sessaoService;

            // Bound to the Delete key and enabled only while a row is selected. It is also exposed
            // through MenuRibbon. The parameterless constructor leaves it null.
            DelCommand = new CustomDelegateCommand(new KeyGestureCustom(System.Windows.Input.Key.Delete), ExcluirVendaPausada, PodeExcluirVendaPausada);
        }
        #endregion

        #region Private Methods
        private bool PodeExcluirVendaPausada()
        {
            return Lista.PossuiItemSelecionado;
        }

        private void ExcluirVendaPausada()
        {
            // Any answer other than Yes leaves the paused sale untouched.
            var resultadMessageBox = DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja excluir a venda posicionada?");

            if (resultadMessageBox != MessageBoxResult.Yes)
            {
                return;
            }

            // Validação para cancelar a venda. Padrão do sistema
            if (_sessaoService.VerificarPermissao<PontoDeVenda, PermitirCancelarDocumentoFiscal>().IsNull())
            {
                return;
            }

            // Fetches the full entity, because the list row holds only a summary with the Id.
            var preDocumentoFiscal = _preDocumentoFiscalPausadoRepositoryRead.GetById(Lista.ItemSelecionado.Id);

            ExcluirVendaPausadaAposRecarregar(preDocumentoFiscal);
            // Rebuilds the list so the deleted row disappears and the first row is selected again,
            // then returns focus to the panel.
            PreencherVendasPausadas();
            RecuperarFoco();
        }
        #endregion

        #region Public Properties

        public string Titulo => "Vendas pausadas";

        #endregion

        #region Public Methods

        public override bool PodeEnterCommand()
        {
            return Lista.PossuiItemSelecionado;
        }

        /// <summary>
        /// The steps run in order: update the active pre-document, reload the fiscal panel, then
        /// delete the paused record. If the update or reload throws, the delete does not run and
        /// the paused sale remains in the list.
        /// </summary>
        public override void EnterMethod()
        {
            var preDocumentoFiscal  = _preDocumentoFiscalPausadoRepositoryRead.GetById(Lista.ItemSelecionado.Id);

            _preDocumentoFiscalRepositoryWrite.Update(preDocumentoFiscal.PreDocumentoFiscal);
            Seletor.Get<PainelDocumentoFiscal>().RecarregarPreDocumentoFiscal();

            ExcluirVendaPausadaAposRecarregar(preDocumentoFiscal);

            // Moves back with VoltarEnquanto on IPainelBusca, an interface this panel implements.
            Seletor.VoltarEnquanto<IPainelBusca>();
        }

        private void ExcluirVendaPausadaAposRecarregar(PreDocumentoFiscalPausado preDocumentoFiscal)
        {
            _preDocumentoFiscalPausadoRepositoryWrite.Delete(preDocumentoFiscal);
        }

        public void ResetToDefault()
        {
            Lista.PosicionarNoPrimeiro();
        }

        public override void Load()
        {
            PreencherVendasPausadas();
        }

        private void PreencherVendasPausadas()
        {
            Lista.Limpar();

            // Loads every paused record and filters by company in memory. Each record's company Id
            // is compared with the logged-in company's Id after TryParseReferencia.
            var preDocumentosFiscaisPausadosNoBanco = _preDocumentoFiscalPausadoRepositoryRead
                .Find(EntityBaseSpecification<PreDocumentoFiscalPausado>.All())
                .ToListEmptyWhenNull();

            Lista.Adicionar(preDocumentosFiscaisPausadosNoBanco
                .Where(x => x.PreDocumentoFiscal.Empresa.Id.Equals(DadosSistema.EmpresaLogada.Id.TryParseReferencia()))
                .OrderByDescending(x => x.DataInclusao)
                .Select(x =>
                    PreDocumentoFiscalPausadoLocal.Criar()
                        .ComId(x.Id)
                        .ComNomePessoa(x.PreDocumentoFiscal.Pessoa.Nome)
                        .ComDataHora(x.PreDocumentoFiscal.DataInicioEmissao)
                        .ComTotal(x.PreDocumentoFiscal.SubTotal)
                ));

            Lista.PosicionarNoPrimeiro();
        }

        public override bool PodeVoltar() => true;
        public IReadOnlyCollection<string> Atalhos => new List<string> { $"[ Enter ] Continuar venda" };
        /// <summary>
        /// Reports F9 as a KeyGestureControl for the menu item that opens this panel.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureControl(System.Windows.Input.Key.F9);
        public string ToolTip => "Continuar venda pausada";
        public CustomDelegateCommand DelCommand { get; set; }
        /// <summary>
        /// Builds a new list on each read, describing DelCommand with its key gesture text, so it
        /// requires DelCommand to have been created.
        /// </summary>
        public IEnumerable<ItemMenuAtalho> MenuRibbon => new List<ItemMenuAtalho>
        {
            new ItemMenuAtalho(DelCommand.KeyGesture.Descricao, "Excluir", DelCommand,"Excluir venda pausada")
        };
        #endregion
    }
}
