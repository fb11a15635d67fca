/*
 * Sends VFP-e payment requests as XML files and reads the integrator's replies, falling back to
 * offline storage. Instances are built fluently: Criar returns an empty object, ComMarca picks
 * brand test data, and Build returns a new configured Vfpe. Each call builds an IntegradorEnvio
 * from the cashier number, the VFP-e component, a method name and the validator key as the
 * constructor parameter. It then calls RemoverArquivosOciosos, writes the request into the temp
 * folder and reads the reply with LerRetorno. Without internet, requests are also saved under
 * DiretorioOffline with ids in the file name, and EnviarPagamentosOffline replays them later.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    using File = System.IO.File;

    public class Vfpe : IntegradorBase
    {
        /// <summary>
        /// Set only by the full constructor, so an instance from Criar has none. RespostaFiscal
        /// needs an instance returned by ComMarca or Build.
        /// </summary>
        private readonly IntegradorFiscalService _integradorFiscalService;

        private Vfpe()
        {
        }

        private Vfpe(int numeroCaixa, string diretorioRequisicao, string diretorioResposta, string chaveAcessoValidador, ISatDadosTeste satDadosTeste)
            : base(numeroCaixa, diretorioRequisicao, diretorioResposta, chaveAcessoValidador)
        {
            SatDadosTeste = satDadosTeste;
            _integradorFiscalService = new IntegradorFiscalService(diretorioRequisicao, diretorioResposta);
        }

        /// <summary>
        /// Brand test data; whenever AmbienteTeste.IsValid, its CnpjEmitente overwrites the CNPJ
        /// the caller passed.
        /// </summary>
        public ISatDadosTeste SatDadosTeste { get; private set; }

        public static Vfpe Criar()
            => new Vfpe();

        /// <summary>
        /// Copies the current settings into a fresh instance through the full constructor, which
        /// also gives that instance its own IntegradorFiscalService.
        /// </summary>
        protected override IntegradorBase Build()
            => new Vfpe(NumeroCaixa, DiretorioRequisicao, DiretorioResposta, ChaveAcessoValidador, SatDadosTeste);
        /// <summary>
        /// Care and Gertec get their own test data, and every other brand value falls through to
        /// ElginMFe. The method returns Build's new instance, not this one.
        /// </summary>
        public Vfpe ComMarca(MarcaSat marcaSat)
        {
            switch (marcaSat)
            {
                case MarcaSat.Care:
                    SatDadosTeste = new CareMFe();
                    break;
                case MarcaSat.Gertec:
                    SatDadosTeste = new GertecMFe();
                    break;
                default:
                    SatDadosTeste = new ElginMFe();
                    break;
            }

            return (Vfpe)Build();
        }

        /// <summary>
        /// Sends the same payment request as EnviarPagamento but never follows it with
        /// EnviarStatusPagamento. When offline, it also keeps a copy of the request for
        /// EnviarPagamentosOffline.
        /// </summary>
        public IVfpeEnviarPagamentoRetorno EnviarPagamentoPos(IVfpeEnviarPagamentoParametro vfpeEnviarPagamento)
        {
            VerificarIntegradorFiscalAtivo();

            if (AmbienteTeste.IsValid)
            {
                // In test mode, the POS serial is replaced by the payment Id.
                vfpeEnviarPagamento.SerialPos = vfpeEnviarPagamento.Id;
                vfpeEnviarPagamento.Cnpj = SatDadosTeste.CnpjEmitente;
            }

            // Amounts use the "n2" format of the current culture; for example, 1234.5 becomes
            // "1,234.50" under en-US and "1.234,50" under pt-BR.
            var integradorEnvio = this.CriarIntegradorEnvio(
               NumeroCaixa,
               new Componente(Componentes.Vfpe),
               new Metodo(Metodos.EnviarPagamento),
               new Construtor(new Parametro("chaveAcessoValidador", ChaveAcessoValidador)),
               new Parametro("ChaveRequisicao", vfpeEnviarPagamento.ChaveRequisicao),
               new Parametro("Estabelecimento", vfpeEnviarPagamento.Estabelecimento),
               new Parametro("SerialPos", vfpeEnviarPagamento.SerialPos),
               new Parametro("Cnpj", vfpeEnviarPagamento.Cnpj),
               new Parametro("IcmsBase", vfpeEnviarPagamento.IcmsBase.ToString("n2")),
               new Parametro("ValorTotalVenda", vfpeEnviarPagamento.TotalVenda.ToString("n2")),
               new Parametro("HabilitarMultiplosPagamentos", true.ToString()),
               new Parametro("HabilitarControleAntiFraude", false.ToString()),
               new Parametro("CodigoMoeda", "BRL"),
               new Parametro("EmitirCupomNFCE", false.ToString()),
               new Parametro("OrigemPagamento", vfpeEnviarPagamento.Id)
            );

            RemoverArquivosOciosos(NumeroCaixa);

            GerarArquivo(integradorEnvio, Path.Combine(DiretorioTemp, "EnviarPagamento.xml"));

            // The reply is read as IntegradorRetornoVfpe and wrapped in
            // VfpeEnviarPagamentoRetorno, whose IdPagamento goes into the offline file name.
            var integradorRetorno = this.LerRetorno<IntegradorRetornoVfpe>(NumeroCaixa);
            var vfpeEnviarPagamentoRetorno = VfpeEnviarPagamentoRetorno.Criar().ComRetorno(integradorRetorno);

            if (ConexaoInternet.IsConnectedToInternet()) return vfpeEnviarPagamentoRetorno;

            // For example, cashier 3, Id "A7" and IdPagamento "99" give
            // "3-A7-99-EnviarPagamento.xml". EnviarPagamentosOffline splits this name on '-' and
            // takes pieces 1 and 2, so neither id may contain '-'.
            var arquivo = $"{NumeroCaixa}-{vfpeEnviarPagamento.Id}-{vfpeEnviarPagamentoRetorno.IdPagamento}-EnviarPagamento.xml";

            // Passes true as the third argument, which IntegradorFiscalGerarArquivo.GerarArquivo
            // treats as keeping the file in the offline folder rather than moving it.
            GerarArquivo(integradorEnvio, Path.Combine(DiretorioOffline, arquivo), true);

            return vfpeEnviarPagamentoRetorno;
        }

        /// <summary>
        /// Returns null when there is no internet. Otherwise it sends IdFila and Cnpj and returns
        /// the wrapped reply.
        /// </summary>
        public IVerificarStatusValidadorRetorno VerificarStatusValidador(IVfpeVerificarStatusValidadorParametro vfpeVerificarStatusValidadorParametro)
        {
            if (!ConexaoInternet.IsConnectedToInternet()) return null;

            if (AmbienteTeste.IsValid)
                vfpeVerificarStatusValidadorParametro.Cnpj = SatDadosTeste.CnpjEmitente;

            // A fixed two-second pause on the calling thread comes before every status query.
            System.Threading.Thread.Sleep(2000);
            var integradorEnvio = this.CriarIntegradorEnvio(
               NumeroCaixa,
               new Componente(Componentes.Vfpe),
               new Metodo(Metodos.VerificarStatusValidador),
               new Construtor(new Parametro("chaveAcessoValidador", ChaveAcessoValidador)),
               new Parametro("IdFila", vfpeVerificarStatusValidadorParametro.IdFila),
               new Parametro("Cnpj", vfpeVerificarStatusValidadorParametro.Cnpj)
            );

            RemoverArquivosOciosos(NumeroCaixa);
            // Uses the same temp file name that EnviarStatusPagamento uses.
            GerarArquivo(integradorEnvio, Path.Combine(DiretorioTemp, "EnviarStatusPagamento.xml"));

            var integradorRetorno = this.LerRetorno<IntegradorRetornoVfpe>(NumeroCaixa);
            var vfpeVerificarStatusValidadorRetorno = VfpeVerificarStatusValidadorRetorno.Criar().ComRetorno(integradorRetorno);

            return vfpeVerificarStatusValidadorRetorno;
        }

        /// <summary>
        /// When online, the payment is followed by EnviarStatusPagamento, with the reply's
        /// IdPagamento as IdFila. When offline, the status step is skipped and the request is saved
        /// for later replay.
        /// </summary>
        public IVfpeEnviarPagamentoRetorno EnviarPagamento(IVfpeEnviarPagamentoParametro vfpeEnviarPagamento)
        {
            VerificarIntegradorFiscalAtivo();

            if (AmbienteTeste.IsValid)
                vfpeEnviarPagamento.Cnpj = SatDadosTeste.CnpjEmitente;

            var integradorEnvio = this.CriarIntegradorEnvio(
               NumeroCaixa,
               new Componente(Componentes.Vfpe),
               new Metodo(Metodos.EnviarPagamento),
               new Construtor(new Parametro("chaveAcessoValidador", ChaveAcessoValidador)),
               new Parametro("ChaveRequisicao", vfpeEnviarPagamento.ChaveRequisicao),
               new Parametro("Estabelecimento", vfpeEnviarPagamento.Estabelecimento),
               new Parametro("SerialPos", vfpeEnviarPagamento.SerialPos),
               new Parametro("Cnpj", vfpeEnviarPagamento.Cnpj),
               new Parametro("IcmsBase", vfpeEnviarPagamento.IcmsBase.ToString("n2")),
               new Parametro("ValorTotalVenda", vfpeEnviarPagamento.TotalVenda.ToString("n2")),
               new Parametro("HabilitarMultiplosPagamentos", true.ToString()),
               new Parametro("HabilitarControleAntiFraude", false.ToString()),
               new Parametro("CodigoMoeda", "BRL"),
               new Parametro("EmitirCupomNFCE", false.ToString()),
               new Parametro("OrigemPagamento", vfpeEnviarPagamento.Id)
            );

            RemoverArquivosOciosos(NumeroCaixa);

            GerarArquivo(integradorEnvio, Path.Combine(DiretorioTemp, "EnviarPagamento.xml"));

            var integradorRetorno = this.LerRetorno<IntegradorRetornoVfpe>(NumeroCaixa);
            var vfpeEnviarPagamentoRetorno = VfpeEnviarPagamentoRetorno.Criar().ComRetorno(integradorRetorno);

            if (ConexaoInternet.IsConnectedToInternet())
                EnviarStatusPagamento(vfpeEnviarPagamento.VfpeEnviarStatusPagamentoParametro, vfpeEnviarPagamentoRetorno.IdPagamento);
            else
            {
                var arquivo = $"{NumeroCaixa}-{vfpeEnviarPagamento.Id}-{vfpeEnviarPagamentoRetorno.IdPagamento}-EnviarPagamento.xml";
                GerarArquivo(integradorEnvio, Path.Combine(DiretorioOffline, arquivo), true);
            }

            return vfpeEnviarPagamentoRetorno;
        }

        /// <summary>
        /// Sends the card details for the queued payment named by idFila. DataExpiracao is always
        /// sent as "01/01", whatever the input holds.
        /// </summary>
        private void EnviarStatusPagamento(IVfpeEnviarStatusPagamentoParametro enviarStatusPagamentoParametro, string idFila)
        {
            var integradorEnvio = this.CriarIntegradorEnvio(
                NumeroCaixa,
                new Componente(Componentes.Vfpe),
                new Metodo(Metodos.EnviarStatusPagamento),
                new Construtor(new Parametro("chaveAcessoValidador", ChaveAcessoValidador)),
                new Parametro("CodigoAutorizacao", enviarStatusPagamentoParametro.CodigoAutorizacao),
                new Parametro("Bin", enviarStatusPagamentoParametro.Bin),
                new Parametro("DonoCartao", enviarStatusPagamentoParametro.DonoCartao),
                new Parametro("DataExpiracao", "01/01"),
                new Parametro("InstituicaoFinanceira", enviarStatusPagamentoParametro.InstituicaoFinanceira),
                new Parametro("Parcelas", enviarStatusPagamentoParametro.Parcelas),
                new Parametro("CodigoPagamento", enviarStatusPagamentoParametro.CodigoPagamento),
                new Parametro("ValorPagamento", enviarStatusPagamentoParametro.ValorPagamento.ToString("n2")),
                new Parametro("IdFila", idFila),
                new Parametro("Tipo", enviarStatusPagamentoParametro.Tipo),
                new Parametro("UltimosQuatroDigitos", enviarStatusPagamentoParametro.UltimosQuatroDigitos)
            );

            RemoverArquivosOciosos(NumeroCaixa);

            GerarArquivo(integradorEnvio, Path.Combine(DiretorioTemp, "EnviarStatusPagamento.xml"));

            var integradorRetorno = this.LerRetorno<IntegradorRetornoVfpe>(NumeroCaixa);
        }

        /// <summary>
        /// The result comes back through callback rather than a return value. Online, the request
        /// goes through IntegradorFiscalService and the reply is handed to callback. Offline, the
        /// request is saved to disk and callback receives null.
        /// </summary>
        public void RespostaFiscal(IVfpeRespostaFiscalParametro vfpeRespostaFiscalParametro, Action<IVfpeRespostaFiscalRetorno> callback, Action<Exception> callbackException)
        {
            if (AmbienteTeste.IsValid)
                vfpeRespostaFiscalParametro.Cnpj = SatDadosTeste.CnpjEmitente;

            var integradorEnvio = this.CriarIntegradorEnvio(
                NumeroCaixa,
                new Componente(Componentes.Vfpe),
                new Metodo(Metodos.RespostaFiscal),
                new Construtor(new Parametro("chaveAcessoValidador", ChaveAcessoValidador)),
                new Parametro("IdFila", vfpeRespostaFiscalParametro.IdFila),
                new Parametro("ChaveAcesso", vfpeRespostaFiscalParametro.ChaveAcesso),
                new Parametro("Nsu", vfpeRespostaFiscalParametro.Nsu),
                new Parametro("NumerodeAprovacao", vfpeRespostaFiscalParametro.NumeroDeAprovacao),
                new Parametro("Bandeira", vfpeRespostaFiscalParametro.Bandeira),
                new Parametro("Adquirente", vfpeRespostaFiscalParametro.Adquirinte),
                new Parametro("Cnpj", vfpeRespostaFiscalParametro.Cnpj),
                new Parametro("ImpressaoFiscal", vfpeRespostaFiscalParametro.ImpressaoFiscal),
                new Parametro("NumeroDocumento", vfpeRespostaFiscalParametro.NumeroDocumento)
            );


            if (ConexaoInternet.IsConnectedToInternet())
            {
                RemoverArquivosOciosos(NumeroCaixa);
                var arquivo = Path.Combine(DiretorioTemp, $"{vfpeRespostaFiscalParametro.IdFila}_RespostaFiscal.xml");
                // The file is kept in the temp folder because this same path is handed to
                // EnviarArquivo right after.
                GerarArquivo(integradorEnvio, arquivo, true);

                _integradorFiscalService.EnviarArquivo(arquivo,
                    retorno =>
                    {
                        try
                        {
                            // Any exception from parsing, from ComRetorno or from callback itself
                            // is routed to callbackException.
                            var integradorRetorno = (IntegradorRetornoVfpe)HelperXml.Ler(retorno, typeof(IntegradorRetornoVfpe));
                            callback(VfpeRespostaFiscalRetorno.Criar().ComRetorno(integradorRetorno));
                        }
                        catch (Exception e)
                        {
                            callbackException(e);
                        }
                    }, callbackException
                );

            }
            else
            {
                // Named "{cashier}-{Nsu}-{IdFila}-RespostaFiscal.xml". EnviarPagamentosOffline
                // pairs it with a payment file whose third piece equals this IdFila.
                var arquivo = $"{NumeroCaixa}-{vfpeRespostaFiscalParametro.Nsu}-{vfpeRespostaFiscalParametro.IdFila}-RespostaFiscal.xml";
                GerarArquivo(integradorEnvio, Path.Combine(DiretorioOffline, arquivo), true);
                callback(null);
            }
        }

        /// <summary>
        /// Runs on a background task and handles the saved payment files one at a time. For each
        /// payment, it replays the request and finds the matching RespostaFiscal file. It then
        /// rewrites that file's IdFila to the new payment id, sends it, reports the ids and deletes
        /// both files. A payment with no reply wrapper or no matching RespostaFiscal file keeps its
        /// file and is copied again on the next run.
        /// </summary>
        public Task EnviarPagamentosOffline(Action<VfpeEnviarPagamentoOffline> salvarCupomFiscalEletronico)
        {
            return Task.Factory.StartNew(() => {
                // The file list is captured once, so files saved during the loop are not seen
                // until the next call.
                var arquivos = Directory.GetFiles(DiretorioOffline);
                var pagamentos = arquivos.Where(x => Path.GetFileName(x).Contains("EnviarPagamento.xml")).ToListEmptyWhenNull();
                foreach (var pagamento in pagamentos)
                {
                    var nomeArquivo = Path.GetFileName(pagamento);
                    // For "3-A7-99-EnviarPagamento.xml", idPdv is "A7" and idPagamento is "99".
                    var idPdv = nomeArquivo.Split('-')[1];
                    var idPagamento = nomeArquivo.Split('-')[2];
                    // This is a copy and not a move, so the offline original survives until the
                    // final delete. It throws if a file with that name is already in the request
                    // folder.
                    IntegradorFiscalGerarArquivo.CopiarArquivo(pagamento, Path.Combine(DiretorioRequisicao, nomeArquivo));

                    var retorno = this.LerRetorno<IntegradorRetornoVfpe>(NumeroCaixa);
                    var vfpeEnviarPagamentoRetorno = VfpeEnviarPagamentoRetorno.Criar().ComRetorno(retorno);
                    if (vfpeEnviarPagamentoRetorno.IsNull())
                        continue;

                    // Matches on the third dash-separated piece, the IdFila that RespostaFiscal
                    // saved, against the old payment id.
                    var arquivoRespostaFiscal = arquivos.FirstOrDefault(x => Path.GetFileName(x).Contains("RespostaFiscal.xml") && Path.GetFileName(x).Split('-')[2].Equals(idPagamento));
                    if (arquivoRespostaFiscal.IsNull())
                        continue;

                    var nomeArquivoRespostaFiscal = Path.GetFileName(arquivoRespostaFiscal);
                    // This second piece is the Nsu from the saved file name.
                    var idRespostaFiscal = nomeArquivoRespostaFiscal.Split('-')[1];
                    // The saved request is read back as IntegradorEnvio so that one of its
                    // parameters can be changed.
                    var respostaFiscalXml = HelperXml.Ler(arquivoRespostaFiscal, typeof(IntegradorEnvio)) as IntegradorEnvio;
                    // Replaces the saved IdFila with the IdPagamento returned by this replay.
                    respostaFiscalXml.Componente.Metodo.Parametros.FirstOrDefault(x => x.Nome.Equals("IdFila")).Valor = vfpeEnviarPagamentoRetorno.IdPagamento;
                    // Written to the temp folder under the same name. Without the keep flag,
                    // GerarArquivo as defined in IntegradorFiscalGerarArquivo moves it into the
                    // request folder.
                    this.GerarArquivo(respostaFiscalXml, Path.Combine(DiretorioTemp, nomeArquivoRespostaFiscal));

                    var retornoRespostaFiscal = this.LerRetorno<IntegradorRetornoVfpe>(NumeroCaixa);
                    var vfpeRespostaFiscalRetorno = VfpeRespostaFiscalRetorno.Criar().ComRetorno(retornoRespostaFiscal);

                    // Reports the payment's original Id, the new IdPagamento, the IdRespostaFiscal
                    // from the reply and the Nsu taken from the file name.
                    salvarCupomFiscalEletronico(new VfpeEnviarPagamentoOffline(idPdv, vfpeEnviarPagamentoRetorno.IdPagamento, vfpeRespostaFiscalRetorno.IdRespostaFiscal, idRespostaFiscal));

                    // Both files are deleted only after the callback returns; if anything throws
                    // first, the task faults and both files stay for another run.
                    File.Delete(arquivoRespostaFiscal);
                    File.Delete(pagamento);
                }
            });
        }
    }
}
