/*
 * The registro de venda counterpart of the cupom fiscal search, built the same way but calling the
 * panel's RegistroVendaService. It offers a text search returned to the base class and a "latest N
 * records" load. The latter pushes its results straight out through OnPesquisouEvent. Both calls
 * wrap the service in a show/hide loader pair.
 */
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoBuscaRegistroVenda : InformacaoBusca<DocumentoFiscalEletronicoLocal, DocumentoFiscalEletronicoLocal>
    {
        /// <summary>
        /// Typed as the concrete panel so RegistroVendaService is reachable; the base class gets
        /// the same instance.
        /// </summary>
        private readonly PainelBuscaRegistroVenda _painel;
        public InformacaoBuscaRegistroVenda(PainelBuscaRegistroVenda painel) : base(painel)
        {
            _painel = painel;
        }

        public override string DescricaoDireita => "Buscando por número, nome, cpf ou cnpj";

        protected override bool QuantidadeCaracteresParaBuscar(string texto)
        {
            // A single character passes. An empty string returns false.
            return texto.Length >= 1;
        }

        /// <summary>
        /// Search text is lowercased before being passed to the service.
        /// </summary>
        protected override string TextoPesquisa => Texto.ToLower();

        protected override ResultadoPesquisa<DocumentoFiscalEletronicoLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                // The service result is wrapped directly. The finally below clears the loader even
                // if this call throws.
                return new ResultadoPesquisa<DocumentoFiscalEletronicoLocal>(_painel.RegistroVendaService.PesquisarRegistroVenda(informacao));
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        public void PesquisarUltimosRegistros(int quantidadeRegistros)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                // No text or length check runs here; quantidadeRegistros goes to the service
                // unchanged and the results are published immediately on the next line.
                var resultadoPesquisa = new ResultadoPesquisa<DocumentoFiscalEletronicoLocal>(_painel.RegistroVendaService.PesquisarRegistroVendaQuantidadeRegistros(quantidadeRegistros));
                OnPesquisouEvent(resultadoPesquisa.Resultados);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
