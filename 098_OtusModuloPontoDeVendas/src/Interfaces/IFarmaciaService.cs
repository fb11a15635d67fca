using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Data.Core.UnitOfWorks.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// Interface ResponsaveL por permitir que o service consulte os Pbms disponíveis para consulta de Farmácia Popular.
    /// </summary>
    public interface IFarmaciaService
    {
        /// <summary>
        /// Método Responsável por criar um teste de conectividade de acordo com o pbm.
        /// </summary>
        /// <param name="pbm">Pbm.</param>
        void TestarAtividade(TipoPbm pbm);

        /// <summary>
        /// Método responsável por realizar a chamada para a consulta de Farmácia de acordo com o Pbm.
        /// </summary>
        /// <param name="numeroAutorizacao">Número de autorização do Portal da Drogaria.</param>
        /// <param name="numeroCartaoPortalDrogaria">Flag que indica se o número de autorização é cartão do Portal da Drogaria ou Número da Receita do aplicativo.</param>
        /// <param name="operadora">Operadora do Portal da Drogaria.</param>
        /// <param name="cnpjEstabelecimento">CNPJ do estabelecimento do Portal da Drogaria.</param>
        /// <param name="numeroPdv">Número do ponto de venda.</param>
        /// <param name="dadosComplementares">Dados complementares.</param>
        /// <param name="indicadorContinuacao">Indicador de continuação.</param>
        /// <param name="pbm">Pbm.</param>
        IRetornoConsulta Consultar(string numeroAutorizacao, bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares,
            int indicadorContinuacao, TipoPbm pbm);

        /// <summary>
        /// Método responsável por realizar a confirmação da venda de Farmácia de acordo com o Pbm.
        /// </summary>
        /// <param name="preDocumentoFiscal">Pré-Documento Fiscal</param>
        /// <param name="numeroDocumento">Documento a ser relacionado com a farmácia.</param>
        /// <param name="numeroCartao">Número do cartão/autorização do Pbm.</param>
        /// <param name="operadora">Operadora do portal da drogaria.</param>
        /// <param name="cnpjEstabelecimento">CNPJ do estabelecimento do portal da drogaria.</param>
        /// <param name="dadosComplementares">Dados complementares.</param>
        IEnumerable<string> ConfirmarVenda(PreDocumentoFiscal preDocumentoFiscal, long numeroDocumento, string numeroCartao, string operadora, string cnpjEstabelecimento, string dadosComplementares);

        /// <summary>
        /// Método responsável por fechar a conexão com o Pbm.
        /// </summary>
        /// <param name="pbm">Pbm.</param>
        /// <returns>String Nsu</returns>
        string Fechar(TipoPbm pbm);

        /// <summary>
        /// Método responsável por efetivar a transação e retornar o comprovante de produtos autorizados.
        /// </summary>
        /// <param name="numeroCartaoPortalDrogaria">Número da autorização do Portal Drogaria.</param>
        /// <param name="operadora">Operadora.</param>
        /// <param name="cnpjEstabelecimento">Cnpj Estabelecimento.</param>
        /// <param name="numeroPdv">Número PDV</param>
        /// <param name="dadosComplementares">Dados Complementares.</param>
        /// <param name="indicadorContinuacao">Indicador de Continuação.</param>
        /// <param name="preDocumentoFiscal">Pré-Documento Fiscal.</param>
        /// <param name="numeroDocumento">Número do Documento Fiscal.</param>
        /// <returns>Entidade RetornoProdutosAutorizadosComprovante.</returns>
        RetornoProdutosAutorizadosComprovante EfetivarTransacao(bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares,
            int indicadorContinuacao, PreDocumentoFiscal preDocumentoFiscal, long numeroDocumento);

        /// <summary>
        ///  Método responsável por cancelar uma venda de farmácia popular.
        /// </summary>
        /// <param name="preDocumentoFiscal">Pré-Documento fiscal.</param>
        /// <param name="numeroPdv">Número de PDV.</param>
        void AnularVenda(PreDocumentoFiscal preDocumentoFiscal, int numeroPdv);

        /// <summary>
        /// Método responsável por cancelar uma venda de farmácia popular sem o cupom.
        /// </summary>
        /// <param name="operadora">Operadora PDV.</param>
        /// <param name="numeroAutorizacao ">Número de Autorização da venda.</param>
        /// <param name="numeroPdv">Número de PDV.</param>
        void AnularVendaPortalDrogaria(string operadora, string numeroAutorizacao, int numeroPdv);

        /// <summary>
        /// Método responsável por confirmar o portal da drogaria em uma transação.
        /// </summary>
        /// <param name="preDocumentoFiscal">Pré-Documento fiscal.</param>
        /// <param name="numeroPdv">Número de PDV.</param>
        /// <param name="numeroDocumento">Número de Documento Fiscal.</param>
        void ConfirmarTransacao(PreDocumentoFiscal preDocumentoFiscal, int numeroPdv, long numeroDocumento);
    }
}
