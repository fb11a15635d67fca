/*
 * Searches auxiliary sale documents in the waiting situation and presents them as
 * DocumentoAuxiliarVendaLocal items. Lowercased text triggers the base debounced search from one
 * character. PesquisarUltimosRegistros lists waiting documents by sending an empty query and
 * raising PesquisouEvent directly. DescricaoEsquerda supplies the selection shortcut hint text.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using System;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoBuscaDocumentoAuxiliarVenda : InformacaoBusca<DocumentoAuxiliarVendaLocal, DocumentoAuxiliarVendaLocal>
    {
        private readonly IPainelBuscaService<DocumentoAuxiliarVendaLocal> _painel;
        public InformacaoBuscaDocumentoAuxiliarVenda(IPainelBuscaService<DocumentoAuxiliarVendaLocal> painel) : base(painel)
        {
            _painel = painel;
        }

        public override string DescricaoDireita
        {
            get { return string.Format("Buscando por número, nome, cpf ou cnpj"); }
        }

        public override string DescricaoEsquerda
        {
            get { return string.Format("Insert - Seleciona / Ctrl+A - Seleciona todos"); }
        }

        protected override Boolean QuantidadeCaracteresParaBuscar(string texto)
        {
            // One character is enough; null is removed by the base filter first.
            return texto.Length >= 1;
        }

        protected override string TextoPesquisa
        {
            get { return Texto.ToLower(); }
        }
        protected override ResultadoPesquisa<DocumentoAuxiliarVendaLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");

                // Blocks on the service task; the results keep the order the service returns,
                // unlike PesquisarUltimosRegistros, which sorts them.
                return new ResultadoPesquisa<DocumentoAuxiliarVendaLocal>(_painel.Service.Canal<IMovimentacaoSaidaModuleService, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.ResumoMovimentacaoDto>>>
                    (service => service.PesquisarDocumentoAuxiliarVendaPorSituacaoAguardando(informacao)).Result.ToList().Select(x => DocumentoAuxiliarVendaLocal.Criar()
                    .ComResumoMovimentacao(x).Build()).ToList());
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Takes no count: the empty query is passed to the same waiting-situation search, so how
        /// many rows come back is decided by the service.
        /// </summary>
        public void PesquisarUltimosRegistros()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");

                var retornoMovimentacao = _painel.Service.Canal<IMovimentacaoSaidaModuleService, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.ResumoMovimentacaoDto>>>
                    (service => service.PesquisarDocumentoAuxiliarVendaPorSituacaoAguardando(string.Empty)).Result;

                // Sorted by Id descending, so Ids 7, 12, 9 come out as 12, 9, 7.
                var retorno = new ResultadoPesquisa<DocumentoAuxiliarVendaLocal>(retornoMovimentacao.OrderByDescending(x => x.Id).Select(x => DocumentoAuxiliarVendaLocal.Criar().ComResumoMovimentacao(x).Build()).ToList());

                // Raised synchronously on the caller's thread, without the throttle or dispatcher
                // marshalling of the typed path, and it sets HabilitaEnter to true.
                OnPesquisouEvent(retorno.Resultados);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
