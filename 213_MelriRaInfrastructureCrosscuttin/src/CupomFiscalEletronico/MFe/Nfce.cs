/*
 * Drives NFC-e operations through the fiscal integrator. Each public method first checks that the
 * integrator process is running. It then builds an envelope for component NFCE, picking the method
 * name by environment, clears stale replies for the register, writes the request file under Temp
 * and waits for the reply. The reply's Retorno is a pipe-separated string whose seventh field
 * carries base64 content. That content is decoded to text, or to an Envelope for the status query.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Soap;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using System;
using System.IO;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class Nfce : IntegradorBase
    {
        /// <summary>
        /// The private constructor leaves all fields unset; the object becomes usable only after
        /// Com* calls rebuild it through the full constructor.
        /// </summary>
        public static Nfce Criar() => new Nfce();

        protected override IntegradorBase Build() => new Nfce(NumeroCaixa, DiretorioRequisicao, DiretorioResposta, ChaveAcessoValidador);

        private Nfce()
        { }

        public Nfce(int numeroCaixa, string diretorioRequisicao, string diretorioResposta, string chaveAcessoValidador)
            : base(numeroCaixa, diretorioRequisicao, diretorioResposta, chaveAcessoValidador)
        { }

        /// <summary>
        /// A value of 1 selects the production name and any other value selects the H-prefixed one;
        /// for example, 2 gives HNfeStatusServico2Soap12.
        /// </summary>
        private string ObterMetodo(int tipoAmbiente, string metodoProducao, string metodoHomologacao) => tipoAmbiente == 1 ? metodoProducao : metodoHomologacao;

        /// <summary>
        /// Splits on '|'. With seven or more fields the seventh is returned, so "a|b|c|d|e|f|g"
        /// gives "g". With fewer, the third field becomes the exception message.
        /// </summary>
        private string ObterRetorno(string retorno)
        {
            var respostaRetorno = retorno.Split('|');

            if (respostaRetorno.Length < 7)
                throw new Exception(respostaRetorno[2]);

            return respostaRetorno[6];    
        }

        public Envelope ConsultarStatusServico(INfceParametro nfceParametro)
        {
            // Declared outside the try so the catch can log whatever reply was read; it is still
            // null if the failure came before the reply arrived.
            IntegradorRetornoMfe resultado = null;
            try
            {
                VerificarIntegradorFiscalAtivo();

                var integradorEnvio = CriarIntegradorEnvio(NumeroCaixa, new Componente("NFCE"), new Metodo(ObterMetodo(nfceParametro.TipoAmbiente, "NfeStatusServico2Soap12", "HNfeStatusServico2Soap12")), null
                    , new Parametro("numeroSessao", nfceParametro.NumeroSessao)
                    , new Parametro("versaoDados", nfceParametro.VersaoDados)
                    , new Parametro("cUF", nfceParametro.CodigoUf)
                    , new Parametro("dados", nfceParametro.Dados));

                // Clearing first keeps an earlier reply for this register from being taken as the
                // answer to this request.
                RemoverArquivosOciosos(NumeroCaixa);
                GerarArquivo(integradorEnvio, Path.Combine(DiretorioTemp, "ConsultarStatusServico.xml"), false);

                resultado = LerRetorno<IntegradorRetornoMfe>(NumeroCaixa);

                // Checked before Erro, and the raw Retorno text is searched before any decoding.
                if (resultado.Resposta?.Retorno?.Contains("ERRO INTERNO") == true)
                    throw new Exception("Erro interno. Verifique se o Integrador está atualizado.");

                if (HelperObject.IsNotNull(resultado.Erro))
                    throw new Exception(resultado.Erro.Valor);

                // The seventh field is decoded from base64 and the resulting XML text is
                // deserialized into an Envelope.
                return (Envelope) HelperXml.StringXmlToObject(HelperString.DecodificarBase64ParaString(ObterRetorno(resultado.Resposta.Retorno)), typeof(Envelope));
            }
            catch (Exception)
            {
                // Logs the serialized reply and then rethrows the original exception unchanged.
                var logMfe = HelperXml.ObjetoEmXmlString(resultado, Encoding.UTF8);
                LoggerFactory.CreateLog().LogError($"Erro ao consultar status NFC-e: {logMfe}");
                throw;
            }
        }

        public string EmitirNfce(INfceParametro nfceParametro)
        {
            VerificarIntegradorFiscalAtivo();

            var integradorEnvio = CriarIntegradorEnvio(NumeroCaixa, new Componente("NFCE"), new Metodo(ObterMetodo(nfceParametro.TipoAmbiente, "NfeAutorizacaoLote12", "HNfeAutorizacaoLote12")), null
                , new Parametro("numeroSessao", nfceParametro.NumeroSessao)
                , new Parametro("versaoDados", nfceParametro.VersaoDados)
                , new Parametro("cUF", nfceParametro.CodigoUf)
                , new Parametro("NumeroNFCe", nfceParametro.ChaveAcesso)
                , new Parametro("DataHoraNFCeGerado", nfceParametro.DataHora.ToString("yyyyMMddHHmmss"))
                , new Parametro("ValorNFCe", nfceParametro.Valor)
                , new Parametro("dados", nfceParametro.Dados));

            RemoverArquivosOciosos(NumeroCaixa);

            GerarArquivo(integradorEnvio, Path.Combine(DiretorioTemp, "EmitirNfce.xml"), false);

            var resultado = LerRetorno<IntegradorRetornoMfe>(NumeroCaixa);
            var retorno = ObterRetorno(resultado.Resposta.Retorno);

            // A seventh field that is not valid base64 is treated as error text and thrown as the
            // exception message.
            if (!HelperString.VerificarBase64Valida(retorno))
                throw new Exception(retorno);

            return HelperString.DecodificarBase64ParaString(retorno);
        }

        public string CancelarNfce(INfceParametro nfceParametro)
        {
            VerificarIntegradorFiscalAtivo();

            // Fixed here, so the parameter's VersaoDados is not sent for cancellation.
            var versaoDados = "4.00";

            var integradorEnvio = CriarIntegradorEnvio(NumeroCaixa, new Componente("NFCE"), new Metodo(ObterMetodo(nfceParametro.TipoAmbiente, "RecepcaoEvento", "HRecepcaoEvento")), null
                , new Parametro("numeroSessao", nfceParametro.NumeroSessao)
                , new Parametro("versaoDados", versaoDados)
                , new Parametro("cUF", nfceParametro.CodigoUf)
                , new Parametro("dados", nfceParametro.Dados)
                , new Parametro("NumeroNFCe", nfceParametro.ChaveAcesso)
                , new Parametro("DataHoraNFCeGerado", nfceParametro.DataHora.ToString("yyyyMMddHHmmss"))
                , new Parametro("ValorNFCe", nfceParametro.Valor));

            RemoverArquivosOciosos(NumeroCaixa);

            GerarArquivo(integradorEnvio, Path.Combine(DiretorioTemp, "CancelarNfce.xml"), false);

            var resultado = LerRetorno<IntegradorRetornoMfe>(NumeroCaixa);
            var retorno = ObterRetorno(resultado.Resposta.Retorno);

            if (!HelperString.VerificarBase64Valida(retorno))
                throw new Exception(retorno);

            return HelperString.DecodificarBase64ParaString(retorno);
        }

        /// <summary>
        /// Follows the same sequence as EmitirNfce, using the inutilization method name and the
        /// parameters in the order dados, key, time, value.
        /// </summary>
        public string InutilizarNfce(INfceParametro nfceParametro)
        {
            VerificarIntegradorFiscalAtivo();

            var integradorEnvio = CriarIntegradorEnvio(NumeroCaixa, new Componente("NFCE"), new Metodo(ObterMetodo(nfceParametro.TipoAmbiente, "NfeInutilizacao2Soap12", "HNfeInutilizacao2Soap12")), null
                , new Parametro("numeroSessao", nfceParametro.NumeroSessao)
                , new Parametro("versaoDados", nfceParametro.VersaoDados)
                , new Parametro("cUF", nfceParametro.CodigoUf)
                , new Parametro("dados", nfceParametro.Dados)
                , new Parametro("NumeroNFCe", nfceParametro.ChaveAcesso)
                , new Parametro("DataHoraNFCeGerado", nfceParametro.DataHora.ToString("yyyyMMddHHmmss"))
                , new Parametro("ValorNFCe", nfceParametro.Valor));

            RemoverArquivosOciosos(NumeroCaixa);

            GerarArquivo(integradorEnvio, Path.Combine(DiretorioTemp, "InutilizarNfce.xml"), false);

            var resultado = LerRetorno<IntegradorRetornoMfe>(NumeroCaixa);
            var retorno = ObterRetorno(resultado.Resposta.Retorno);

            if (!HelperString.VerificarBase64Valida(retorno))
                throw new Exception(retorno);

            return HelperString.DecodificarBase64ParaString(retorno);
        }
    }
}
