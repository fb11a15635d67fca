/*
 * Lists the active price tables after a leading "none" entry and keeps the selection in step with
 * the default table configured for the session profile. The default id is read at construction and
 * again on every published ConfiguracaoDto; each time the list is refilled, and when a default
 * exists, the positioned table is handed to PainelDocumentoFiscal. Enter passes the chosen table
 * to that panel with fecharPainel set and steps back through the search panels. ResetToDefault and
 * Reload reposition the list without refilling it.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaTabelaPreco : PainelListaBase<PainelBuscaTabelaPreco, TabelaPrecoLocal>, IAtalhos, IPainelBusca, IItemMenuRibbon, ITitulo
    {
        private readonly ITabelaPrecoRepositoryRead _tabelaPrecoRepositoryRead;

        /// <summary>
        /// Default price-table id. When the reference is unparsable or empty, IsDefaultOrEmpty
        /// holds for this value, and the list falls back to its first entry.
        /// </summary>
        private ObjectId _idTabelaPreco;

        public PainelBuscaTabelaPreco()
        {
        }

        public PainelBuscaTabelaPreco(IEventPublisher eventPublisher, ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead, ISessaoService sessaoService, Seletor<IPainel> seletor)
            : base(seletor)
        {
            _tabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;

            // The session's selected profile supplies the initial default; the TryParse result
            // flag is ignored, so whatever value it outputs is used.
            ObjectId.TryParse(sessaoService.Sessao.Perfis.ItemSelecionado.Configuracao.TabelaPrecoPadraoReferencia, out _idTabelaPreco);
            PreencherTabelasPreco(_idTabelaPreco);

            #region EventPublisher
            // Each published configuration replaces the default id and rebuilds the list from the
            // repository.
            eventPublisher.GetEvent<ConfiguracaoDto>(x =>
            {
                ObjectId.TryParse(x.Saida.TabelaPrecoPadrao.Referencia, out _idTabelaPreco);
                PreencherTabelasPreco(_idTabelaPreco);
            });
            #endregion
        }

        #region Load

        /// <summary>
        /// The "none" entry is added before the active tables, so positioning on the first item
        /// selects "none". PainelDocumentoFiscal is told only when a specific id is given, and the
        /// panel is not closed.
        /// </summary>
        private void PreencherTabelasPreco(ObjectId tabelaPrecoPosicionada)
        {
            Lista.Limpar();
            Lista.Adicionar(TabelaPrecoLocal.Criar().ComNenhuma());
            var projecaoTabelaPreco = _tabelaPrecoRepositoryRead.Find(EntitySpecification<TabelaPreco>.Ativo());
            // Each active table is mapped with its id, description, commission percentage and DTO
            // projection.
            Lista.Adicionar(projecaoTabelaPreco.Select(x => TabelaPrecoLocal.Criar().ComId(x.Id).ComDescricao(x.Descricao).ComPercentualComisao(x.PercentualComissao).ComTabelaPrecoDto(TabelaPrecoProjection.ProjectedAsDto(x))));

            if (tabelaPrecoPosicionada.IsDefaultOrEmpty())
                Lista.PosicionarNoPrimeiro();
            else
            {
                Lista.Posicionar(x => x.Id.Equals(tabelaPrecoPosicionada));
                Seletor.Get<PainelDocumentoFiscal>().IndicarTabelaPreco(Lista.ItemSelecionado);
            }
        }

        public string Titulo
        {
            get
            {
                return "Tabela de preço";
            }
        }

        /// <summary>
        /// The current selection's id is captured before refilling, because PreencherTabelasPreco
        /// clears the list first.
        /// </summary>
        public override void Load()
        {
            var id = Lista.ItemSelecionado.Id;
            PreencherTabelasPreco(id);
        }

        #endregion

        #region EnterMethod

        /// <summary>
        /// With nothing selected, Enter does nothing.
        /// </summary>
        public override void EnterMethod()
        {
            if (!Lista.PossuiItemSelecionado) return;

            Seletor.Get<PainelDocumentoFiscal>().IndicarTabelaPreco(Lista.ItemSelecionado, fecharPainel: true);
            Seletor.VoltarEnquanto<IPainelBusca>();
        }

        /// <summary>
        /// Unlike the refill path, this notifies PainelDocumentoFiscal even when falling back to
        /// the first entry; the null-conditional skips the call if the selector returns no such
        /// panel.
        /// </summary>
        public void ResetToDefault()
        {
            if (!_idTabelaPreco.IsDefaultOrEmpty())
                Lista.Posicionar(x => x.Id.Equals(_idTabelaPreco));
            else
                Lista.PosicionarNoPrimeiro();

            Seletor.Get<PainelDocumentoFiscal>()?.IndicarTabelaPreco(Lista.ItemSelecionado);
        }

        /// <summary>
        /// Only repositions on the matching id; PainelDocumentoFiscal is not notified here, and a
        /// null argument changes nothing.
        /// </summary>
        public void Reload(TabelaPrecoLocal tabelaPrecoLocal)
        {
            if (HelperObject.IsNull(tabelaPrecoLocal))
                return;
            Lista.Posicionar(x => x.Id.Equals(tabelaPrecoLocal.Id));
        }

        #endregion

        #region override
        public override bool PodeVoltar()
        {
            return true;
        }
        #endregion

        public IReadOnlyCollection<string> Atalhos => new List<string> { "[ Enter ] Selecionar tabela de preço" };

        #region IItemMenuRibbon
        /// <summary>
        /// Ctrl+T is the ribbon gesture; each read builds a new gesture.
        /// </summary>
        public MelriRa.Infrastructure.Crosscutting.KeyGesture.KeyGestureCustom Key => new MelriRa.Infrastructure.Crosscutting.KeyGesture.KeyGestureControl(System.Windows.Input.Key.T);

        public string ToolTip => "Indicação da tabela de preço a ser praticada";

        #endregion
    }
}
