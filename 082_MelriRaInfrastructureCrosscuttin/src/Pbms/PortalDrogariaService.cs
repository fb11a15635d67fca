/*
 * Implements the Portal da Drogaria PBM. Every request carries the operator, the CNPJ, the PDV
 * number as text for the terminal code, the current local time and date, the stored sequence
 * number and the stored directories. Query and effectuation identify the customer either by
 * authorization or by card: when numeroCartaoPortalDrogaria is true, the value in
 * numeroAutorizacao is sent as the card number and the authorization is null. Confirmation waits
 * for a reply without parsing it, the activity test does nothing, and closing throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public class PortalDrogariaService : PbmService
    {
        public PortalDrogariaService(string diretorioEnvio, string diretorioResposta, int numeroSequencial) : base(diretorioEnvio, diretorioResposta, numeroSequencial)
        {
        }

        /// <summary>
        /// Exchanges no file, so it returns at once.
        /// </summary>
        public override void TestarAtividade()
        {
        }

        public override IRetornoConsulta Consultar(string numeroAutorizacao, bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares, int indicadorContinuacao)
        {
            // With the flag true and "1234", card "1234" and a null authorization are sent; with
            // the flag false, authorization "1234" and a null card are sent.
            return EnvioRecuperacaoPreAutorizacao.Criar()
                .ComNumeroSequencial(NumeroSequencial)
                .ComOperadora(operadora)
                .ComNumeroAutorizacao(numeroCartaoPortalDrogaria ? null : numeroAutorizacao)
                .ComCnpjEstabelecimento(cnpjEstabelecimento)
                .ComCodigoTerminal(numeroPdv.ToString())
                .ComHoraLocal(DateTime.Now)
                .ComDataLocal(DateTime.Now)
                .ComNumeroCartao(numeroCartaoPortalDrogaria ? numeroAutorizacao : null)
                .ComDadosComplementares(dadosComplementares)
                .ComIndicadorContinuacao(indicadorContinuacao)
                .ComDiretorioEnvio(DiretorioEnvio)
                .ComDiretorioResposta(DiretorioResposta)
                .Enviar();
        }

        public override IRetornoVenda Vender(string numeroAutorizacao, int numeroEcf, string serie, int numeroPdv, long numeroCupomFiscal, string chaveAcesso, TipoMovimentacao tipoMovimentacao, IEnumerable<IProdutoVendido> produtosVendidos, string operadora, string cnpjEstabelecimento, string dadosComplementares, decimal totalDocumentoFiscal, string dadosCartaoConvenio)
        {
            // The card comes from dadosCartaoConvenio, the payment value from totalDocumentoFiscal
            // and the fiscal document number from numeroCupomFiscal, and CMC7 is sent empty. The
            // authorization, products, ECF, serie, access key and movement type are not used.
            return EnvioTransacaoPagamento.Criar()
               .ComNumeroSequencial(NumeroSequencial)
               .ComOperadora(operadora)
               .ComCnpjEstabelecimento(cnpjEstabelecimento)
               .ComCodigoTerminal(numeroPdv.ToString())
               .ComHoraLocal(DateTime.Now)
               .ComDataLocal(DateTime.Now)
               .ComNumeroCartao(dadosCartaoConvenio)
               .ComValorTransacaoPagamento(totalDocumentoFiscal)
               .ComDadosComplementares(dadosComplementares)
               .ComNumeroDocumentoFiscal(numeroCupomFiscal)
               .ComCmc7(string.Empty)
               .ComDiretorioEnvio(DiretorioEnvio)
               .ComDiretorioResposta(DiretorioResposta)
               .Enviar();
        }

        public override IRetornoVenda EfetivarTransacao(string numeroAutorizacao, bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares, int indicadorContinuacao, long numeroDocumentoFiscal, IEnumerable<IProdutoVendido> produtosVendidos)
        {
            // The eligibility item count is the number of products, so produtosVendidos is
            // enumerated here and again by ComProdutosVendidos. A null list makes Count throw
            // before anything is written.
            return EnvioEfetivacaoTransacao.Criar()
                .ComNumeroSequencial(NumeroSequencial)
                .ComOperadora(operadora)
                .ComNumeroAutorizacao(numeroCartaoPortalDrogaria ? null : numeroAutorizacao)
                .ComCnpjEstabelecimento(cnpjEstabelecimento)
                .ComCodigoTerminal(numeroPdv.ToString())
                .ComHoraLocal(DateTime.Now)
                .ComDataLocal(DateTime.Now)
                .ComNumeroCartao(numeroCartaoPortalDrogaria ? numeroAutorizacao : null)
                .ComIndicadorContinuacao(indicadorContinuacao)
                .ComItensElegibilidade(produtosVendidos.Count())
                .ComDiretorioEnvio(DiretorioEnvio)
                .ComDiretorioResposta(DiretorioResposta)
                .ComNumeroDocumentoFiscal(numeroDocumentoFiscal)
                .ComProdutosVendidos(produtosVendidos)
                .Enviar();
        }

        public override IRetornoVenda AnularVenda(string operadora, string numeroAutorizacao, string cnpjEstabelecimento, int numeroPdv)
        {
            // The authorization is sent exactly as given, with no card alternative.
            return EnvioAnulacaoVenda.Criar()
                .ComNumeroSequencial(NumeroSequencial)
                .ComOperadora(operadora)
                .ComNumeroAutorizacao(numeroAutorizacao)
                .ComCnpjEstabelecimento(cnpjEstabelecimento)
                .ComCodigoTerminal(numeroPdv.ToString())
                .ComHoraLocal(DateTime.Now)
                .ComDataLocal(DateTime.Now)
                .ComDiretorioEnvio(DiretorioEnvio)
                .ComDiretorioResposta(DiretorioResposta)
                .Enviar();
        }

        public override void ConfirmacaoTransacao(string operadora, string numeroAutorizacao, string cnpjEstabelecimento, int numeroPdv)
        {
            // EnviarSemRetorno still blocks for up to 60 seconds until the reply file appears, and
            // then deletes it.
            EnvioConfirmacaoTransacao.Criar()
               .ComNumeroSequencial(NumeroSequencial)
               .ComOperadora(operadora)
               .ComNumeroAutorizacao(numeroAutorizacao)
               .ComCnpjEstabelecimento(cnpjEstabelecimento)
               .ComCodigoTerminal(numeroPdv.ToString())
               .ComHoraLocal(DateTime.Now)
               .ComDataLocal(DateTime.Now)
               .ComDiretorioEnvio(DiretorioEnvio)
               .ComDiretorioResposta(DiretorioResposta)
               .EnviarSemRetorno();
        }

        /// <summary>
        /// Always throws NotImplementedException.
        /// </summary>
        public override string Fechar() { throw new NotImplementedException("Pbm 'Portal da Drogaria' não suporta função 'Fechamento'!"); }
    }
}
