/*
 * Abstract base for a PBM integration. It holds the send directory, response directory and
 * sequence number given to the constructor, and declares the operations each PBM implements. The
 * shown services copy these three values into every request they build, so all requests from one
 * instance carry the same sequence number. Each operation's parameter list covers what any of the
 * shown implementations needs, and each implementation reads only some of them.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public abstract class PbmService
    {
        public string DiretorioEnvio { get; protected set; }

        public string DiretorioResposta { get; protected set; }

        /// <summary>
        /// Stored as an int here; each request formats it to four digits.
        /// </summary>
        public int NumeroSequencial { get; protected set; }

        protected PbmService(string diretorioEnvio, string diretorioResposta, int numeroSequencial)
        {
            DiretorioEnvio = diretorioEnvio;
            DiretorioResposta = diretorioResposta;
            NumeroSequencial = numeroSequencial;
        }

        public abstract void TestarAtividade();
        /// <summary>
        /// In the Portal da Drogaria service, numeroCartaoPortalDrogaria tells whether
        /// numeroAutorizacao holds a card number instead of an authorization number.
        /// </summary>
        public abstract IRetornoConsulta Consultar(string numeroAutorizacao, bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares, int indicadorContinuacao);
        public abstract IRetornoVenda Vender(string numeroAutorizacao, int numeroEcf, string serie, int numeroPdv, long numeroCupomFiscal, string chaveAcesso, TipoMovimentacao tipoMovimentacao, IEnumerable<IProdutoVendido> produtosVendidos, string operadora, string cnpjEstabelecimento, string dadosComplementares, decimal totalDocumentoFiscal, string dadosCartaoConvenio);
        public abstract IRetornoVenda EfetivarTransacao(string numeroAutorizacao, bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares, int indicadorContinuacao, long numeroDocumentoFiscal, IEnumerable<IProdutoVendido> produtosVendidos);
        public abstract IRetornoVenda AnularVenda(string operadora, string numeroAutorizacao, string cnpjEstabelecimento, int numeroPdv);
        /// <summary>
        /// Returns nothing; in the Portal da Drogaria service the reply is waited for and deleted
        /// but not parsed.
        /// </summary>
        public abstract void ConfirmacaoTransacao(string operadora, string numeroAutorizacao, string cnpjEstabelecimento, int numeroPdv);
        public abstract string Fechar();
    }
}
