/*
 * Searches electronic tax coupon movements through the outgoing-movement service and presents them
 * as DocumentoFiscalEletronicoLocal items. Typed text is lowercased and goes through the base
 * debounced search from the first character. PesquisarUltimosRegistros loads the latest records
 * without any typed text and raises PesquisouEvent itself.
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
    public class InformacaoBuscaCupomFiscalEletronico : InformacaoBusca<DocumentoFiscalEletronicoLocal, DocumentoFiscalEletronicoLocal>
    {
        private readonly IPainelBuscaService<DocumentoFiscalEletronicoLocal> _painel;
        public InformacaoBuscaCupomFiscalEletronico(IPainelBuscaService<DocumentoFiscalEletronicoLocal> painel) : base(painel)
        {
            _painel = painel;
        }
        public override string DescricaoDireita
        {
            get { return string.Format("Buscando por número, nome, cpf ou cnpj"); }
        }

        protected override Boolean QuantidadeCaracteresParaBuscar(string texto)
        {
            // A single character is enough; the base filter has already removed null before this
            // is called.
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

                // Blocks on the service task and maps each MovimentacaoDto through the builder;
                // the surrounding finally hides the loader even if the channel throws.
                return new ResultadoPesquisa<DocumentoFiscalEletronicoLocal>(_painel.Service.Canal<IMovimentacaoSaidaModuleService, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto>>>
                    (service => service.PesquisarCupomFiscalEletronico(informacao)).Result.Select(x => DocumentoFiscalEletronicoLocal.Criar().ComMovimentacao(x).Build()).ToList());

            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }


        /// <summary>
        /// Requests the last quantidadeRegistros movements of type CupomFiscalEletronicoSAT. It
        /// raises PesquisouEvent synchronously on the caller's thread, bypassing the throttle,
        /// TakeUntil and dispatcher marshalling of the typed path, and it also sets HabilitaEnter
        /// to true.
        /// </summary>
        public void PesquisarUltimosRegistros(int quantidadeRegistros)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");

                var retornoMovimentacao = _painel.Service.Canal<IMovimentacaoSaidaModuleService, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto>>>
                   (service => service.PesquisarMovimentacaoPorQuantidadeRegistros(quantidadeRegistros, MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.CupomFiscalEletronicoSAT)).Result;

                var retorno = new ResultadoPesquisa<DocumentoFiscalEletronicoLocal>(retornoMovimentacao.Select(x => DocumentoFiscalEletronicoLocal.Criar().ComMovimentacao(x).Build()).ToList());

                OnPesquisouEvent(retorno.Resultados);
            }
            finally
            {
                // There is no catch, so a service exception reaches the caller after the loader is
                // hidden.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
