/*
 * Implements the VidaLink PBM with activity test, query and sale; effectuation, cancellation,
 * confirmation and closing throw NotImplementedException. Each supported operation passes the
 * stored sequence number and directories to a request object and sends it through the file
 * exchange. A sale picks which number to report as the PDV according to the movement type.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public class VidaLinkService : PbmService
    {
        public VidaLinkService(string diretorioEnvio, string diretorioResposta, int numeroSequencial) : base(diretorioEnvio, diretorioResposta, numeroSequencial)
        {
        }

        /// <summary>
        /// The reply is read and then discarded, so only a timeout or read failure shows a problem.
        /// </summary>
        public override void TestarAtividade()
        {
            TesteAtividadeVidaLink.Criar()
                .ComNumeroSequencial(NumeroSequencial)
                .ComDiretorioEnvio(DiretorioEnvio)
                .ComDiretorioResposta(DiretorioResposta)
                .Enviar();
        }

        /// <summary>
        /// Only numeroAutorizacao is used; the other parameters are ignored.
        /// </summary>
        public override IRetornoConsulta Consultar(string numeroAutorizacao, bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares, int indicadorContinuacao)
        {
            return ConsultaVidaLink.Criar()
                .ComNumeroSequencial(NumeroSequencial)
                .ComNumeroAutorizacao(numeroAutorizacao)
                .ComDiretorioEnvio(DiretorioEnvio)
                .ComDiretorioResposta(DiretorioResposta)
                .Enviar();
        }

        public override IRetornoVenda Vender(string numeroAutorizacao, int numeroEcf, string serie, int numeroPdv, long numeroCupomFiscal, string chaveAcesso, TipoMovimentacao tipoMovimentacao, IEnumerable<IProdutoVendido> produtosVendidos, string operadora, string cnpjEstabelecimento, string dadosComplementares, decimal totalDocumentoFiscal, string dadosCartaoConvenio)
        {
            var numeroPdvInformado = 0;

            // The PDV number depends on the movement type: CF sends numeroEcf, FS sends serie
            // converted by ToInt, and SAT sends numeroPdv. For example, an FS sale with serie "3"
            // sends 3, and any other movement sends 0.
            switch (tipoMovimentacao)
            {
                case TipoMovimentacao.CF:
                    numeroPdvInformado = numeroEcf;
                    break;
                case TipoMovimentacao.FS:
                    numeroPdvInformado = serie.ToInt();
                    break;
                case TipoMovimentacao.SAT:
                    numeroPdvInformado = numeroPdv;
                    break;
                default:
                    numeroPdvInformado = 0;
                    break;
            }

            // The operator, CNPJ, access key, total, extra data and card data are not sent in a
            // VidaLink sale.
            return VendaVidaLink.Criar()
                .ComNumeroSequencial(NumeroSequencial)
                .ComNumeroAutorizacao(numeroAutorizacao)
                .ComDiretorioEnvio(DiretorioEnvio)
                .ComDiretorioResposta(DiretorioResposta)
                .ComNumeroPdv(numeroPdvInformado)
                .ComNumeroCupomFiscal(numeroCupomFiscal)
                .ComProdutosVendidos(produtosVendidos)
                .Enviar();
        }

        public override IRetornoVenda EfetivarTransacao(string numeroAutorizacao, bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares, int indicadorContinuacao, long numeroDocumentoFiscal, IEnumerable<IProdutoVendido> produtosVendidos)
        {
            throw new System.NotImplementedException();
        }

        public override IRetornoVenda AnularVenda(string operadora, string numeroAutorizacao, string cnpjEstabelecimento, int numeroPdv)
        {
            throw new System.NotImplementedException();
        }

        public override void ConfirmacaoTransacao(string operadora, string numeroAutorizacao, string cnpjEstabelecimento, int numeroPdv)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Always throws NotImplementedException.
        /// </summary>
        public override string Fechar() { throw new System.NotImplementedException("Pbm 'VidaLink' não suporta função 'Fechamento'!"); }
    }
}
