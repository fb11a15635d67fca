/*
 * Implements the ePharma PBM by building request objects from the stored send directory, response
 * directory and sequence number, then sending them through the file exchange. Activity test,
 * query, sale and closing are supported; effectuation, cancellation and confirmation throw
 * NotImplementedException. A sale sends the ECF and coupon numbers only for CF movements and maps
 * the movement type to a fiscal document type.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public class EPharmaService : PbmService
    {
        public EPharmaService(string diretorioEnvio, string diretorioResposta, int numeroSequencial) : base(diretorioEnvio, diretorioResposta, numeroSequencial)
        {
        }

        /// <summary>
        /// The reply is read and then discarded, so a problem only shows up as a timeout or read
        /// failure thrown from Enviar.
        /// </summary>
        public override void TestarAtividade()
        {
            TesteAtividadeEPharma.Criar()
                .ComNumeroSequencial(NumeroSequencial)
                .ComDiretorioEnvio(DiretorioEnvio)
                .ComDiretorioResposta(DiretorioResposta)
                .Enviar();
        }
        /// <summary>
        /// Only numeroAutorizacao is used; the other parameters are ignored and the agreement type
        /// is always Pbm.
        /// </summary>
        public override IRetornoConsulta Consultar(string numeroAutorizacao, bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares, int indicadorContinuacao)
        {
            return ConsultaEPharma.Criar()
                .ComNumeroSequencial(NumeroSequencial)
                .ComNumeroAutorizacao(numeroAutorizacao)
                .ComTipoConvenio(TipoConvenioPbm.Pbm)
                .ComDiretorioEnvio(DiretorioEnvio)
                .ComDiretorioResposta(DiretorioResposta)
                .Enviar();
        }
        /// <summary>
        /// The ECF and coupon numbers are sent only for CF; an FS sale with coupon 123 sends 0 for
        /// both. The serie, PDV, operator, CNPJ, extra data, total and card data are not used. For
        /// any movement other than CF, FS or SAT, ObterTipoDocumentoFiscal throws while the chain
        /// is built, before any file is written.
        /// </summary>
        public override IRetornoVenda Vender(string numeroAutorizacao, int numeroEcf, string serie, int numeroPdv, long numeroCupomFiscal, string chaveAcesso, TipoMovimentacao tipoMovimentacao, IEnumerable<IProdutoVendido> produtosVendidos, string operadora, string cnpjEstabelecimento, string dadosComplementares, decimal totalDocumentoFiscal, string dadosCartaoConvenio)
        {
            return VendaEPharma.Criar()
                .ComNumeroSequencial(NumeroSequencial)
                .ComNumeroAutorizacao(numeroAutorizacao)
                .ComTipoConvenio(TipoConvenioPbm.Pbm)
                .ComDiretorioEnvio(DiretorioEnvio)
                .ComDiretorioResposta(DiretorioResposta)
                .ComNumeroEcf(tipoMovimentacao == TipoMovimentacao.CF ? numeroEcf : 0)
                .ComNumeroCupomFiscal(tipoMovimentacao == TipoMovimentacao.CF ? numeroCupomFiscal : 0)
                .ComChaveAcessoNFCeSat(chaveAcesso)
                .ComTipoDocumentoFiscal(ObterTipoDocumentoFiscal(tipoMovimentacao))
                .ComProdutosVendidos(produtosVendidos)
                .Enviar();
        }

        public override IRetornoVenda EfetivarTransacao(string numeroAutorizacao, bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares, int indicadorContinuacao, long numeroDocumentoFiscal, IEnumerable<IProdutoVendido> produtosVendidos) 
        {
            throw new NotImplementedException();
        }

        public override IRetornoVenda AnularVenda(string operadora, string numeroAutorizacao, string cnpjEstabelecimento, int numeroPdv)
        {
            throw new NotImplementedException();
        }

        public override void ConfirmacaoTransacao(string operadora, string numeroAutorizacao, string cnpjEstabelecimento, int numeroPdv)
        {
            throw new NotImplementedException();
        }

        private TipoDocumentoFiscal ObterTipoDocumentoFiscal(TipoMovimentacao tipoMovimentacao)
        {
            // Maps CF to CupomFiscal, FS to NFCe and SAT to Sat.
            switch (tipoMovimentacao)
            {
                case TipoMovimentacao.CF:
                    return TipoDocumentoFiscal.CupomFiscal;
                case TipoMovimentacao.FS:
                    return TipoDocumentoFiscal.NFCe;
                case TipoMovimentacao.SAT:
                    return TipoDocumentoFiscal.Sat;
                default:
                    throw new Exception("Tipo documento fiscal não implementado!");
            }
        }

        public override string Fechar()
        {
            var retorno = FechamentoEPharma.Criar()
                .ComNumeroSequencial(NumeroSequencial)
                .ComDiretorioEnvio(DiretorioEnvio)
                .ComDiretorioResposta(DiretorioResposta)
                .Enviar();

            // Returns the status description, then "'Fechamento'!", then the reply message.
            return string.Format("{0} 'Fechamento'! {1}", retorno.Status.RetornarDescricao(), retorno.MensagemRetorno);
        }
    }
}
