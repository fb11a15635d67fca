/*
 * Searches electronic consumer invoice movements through the outgoing-movement service and maps
 * them to DocumentoFiscalEletronicoLocal. Typed text is lowercased and searched from the first
 * character through the base debounce pipeline. PesquisarUltimosRegistros fetches a given number
 * of recent invoices and publishes them directly.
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
    public class InformacaoBuscaNotaFiscalConsumidorEletronica : InformacaoBusca<DocumentoFiscalEletronicoLocal, DocumentoFiscalEletronicoLocal>
    {
        private readonly IPainelBuscaService<DocumentoFiscalEletronicoLocal> _painel;
        public InformacaoBuscaNotaFiscalConsumidorEletronica(IPainelBuscaService<DocumentoFiscalEletronicoLocal> painel) : base(painel)
        {
            _painel = painel;
        }
        public override string DescricaoDireita
        {
            get { return string.Format("Buscando por número, nome, cpf ou cnpj"); }
        }

        protected override Boolean QuantidadeCaracteresParaBuscar(string texto)
        {
            // Any non-empty text qualifies; null never reaches this check because the base filter
            // tests it first.
            return texto.Length >= 1;
        }

        protected override string TextoPesquisa
        {
            get { return Texto.ToLower(); }
        }
        protected override ResultadoPesquisa<DocumentoFiscalEletronicoLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");

                // Waits on the service task with Result, blocking the thread the base pipeline
                // runs this on, then builds one local document per MovimentacaoDto.
                return new ResultadoPesquisa<DocumentoFiscalEletronicoLocal>(_painel.Service.Canal<IMovimentacaoSaidaModuleService, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto>>>
                    (service => service.PesquisarNotaFiscalConsumidorEletronica(informacao)).Result.Select(x => DocumentoFiscalEletronicoLocal.Criar().ComMovimentacao(x).Build()).ToList());

            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        
        /// <summary>
        /// Asks for quantidadeRegistros movements typed NotaFiscalConsumidorEletronica. The result
        /// is raised synchronously on the caller's thread, without the throttle, TakeUntil or
        /// dispatcher hop of the typed path.
        /// </summary>
        public void PesquisarUltimosRegistros(int quantidadeRegistros)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");

                var retornoMovimentacao = _painel.Service.Canal<IMovimentacaoSaidaModuleService, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto>>>
                   (service => service.PesquisarMovimentacaoPorQuantidadeRegistros(quantidadeRegistros, MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalConsumidorEletronica)).Result;

                var retorno = new ResultadoPesquisa<DocumentoFiscalEletronicoLocal>(retornoMovimentacao.Select(x => DocumentoFiscalEletronicoLocal.Criar().ComMovimentacao(x).Build()).ToList());

                // Besides notifying listeners, this sets HabilitaEnter to true, so Enter works
                // right after loading without any typing.
                OnPesquisouEvent(retorno.Resultados);
            }
            finally
            {
                // Hidden in finally, so a failing call leaves no loader on screen; the exception
                // then propagates to the caller.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
