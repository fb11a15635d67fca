/*
 * Talks to the fiscal printer through ZpmDeclaracoes on the shared _canal channel: parameters are
 * pushed into the device buffer, a named command is executed, and the returned name/value pairs
 * are collected into a dictionary. Each command method clears the buffer, adds its parameters,
 * then calls ExecutarComandoNoEcf, which retries and then hands the return code to the
 * result-handling step. Register reads follow the same path: LeRegistrador yields a command text
 * that is executed to get the value, and _ultimoRegistradorConsultado records the register so
 * failures can be logged. The last Z reduction is rebuilt from one fixed-position register string
 * plus several per-index register reads.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    using File = System.IO.File;
    public partial class ZpmBase : EcfDefault
    {
        #region Methods

        #region ParametrosDeInicializacao

        /// <summary>
        ///     Configura o timeout do ECF
        /// </summary>
        /// <param name="tempoEmMilisegundos"></param>
        void ConfigurarTimeOut(int tempoEmMilisegundos)
        {
            // The original exception reaches the caller only as text inside the new message, not
            // as InnerException.
            try
            {
                ZpmDeclaracoes.DLLG2_DefineTimeout(_canal, tempoEmMilisegundos);
            }
            catch (Exception ex)
            {
                throw new Exception("Definir TimeOut " + ex);
            }
        }

        #endregion

        #region Parametros

        protected void AdicionarParametro(string parametro, int valor)
        {
            // The trailing number is the type code that tells the DLL how to read the text value;
            // each overload passes its own code.
            ZpmDeclaracoes.DLLG2_AdicionaParam(_canal, parametro, valor.ToString(), 4);
        }

        protected void AdicionarParametro(string parametro, string valor)
        {
            ZpmDeclaracoes.DLLG2_AdicionaParam(_canal, parametro, valor, 7);
        }

        protected void AdicionarParametro(string parametro, decimal valor, int casasDecimais = 2)
        {
            // The formatted value has every "." removed before it is sent.
            var valorStr = valor.FormatarCampoValor(casasDecimais, 10, false)
                .Replace(".", "");
            ZpmDeclaracoes.DLLG2_AdicionaParam(_canal, parametro, valorStr, 6);
        }

        protected void AdicionarParametro(string parametro, bool valor)
        {
            ZpmDeclaracoes.DLLG2_AdicionaParam(_canal, parametro, valor ? "True" : "False", 0);
        }

        protected void AdicionarParametro(string parametro, DateTime valor)
        {
            ZpmDeclaracoes.DLLG2_AdicionaParam(_canal, parametro, valor.FormatarData(FormatoData.AaMmDd), 2);
        }

        /// <summary>
        ///     Remove os parâmetros do buffer do ECF
        /// </summary>
        protected void LimparParametrosDoEcf()
        {
            ZpmDeclaracoes.DLLG2_LimpaParams(_canal);
        }

        #endregion

        #region Registradores

        /// <summary>
        ///     Obtém o valor do registrador
        /// </summary>
        /// <param name="registrador"></param>
        /// <param name="indice"></param>
        /// <returns>Valor do registrador</returns>
        protected string ObterRegistradorDoEcf(Registradores registrador, string indice = "")
        {
            var retorno = new StringBuilder(50);

            LimparParametrosDoEcf();

            // A non-blank index is wrapped in brackets and appended to the register name; blank or
            // whitespace indexes add nothing.
            if (!string.IsNullOrWhiteSpace(indice))
                indice = "[" + indice + "]";

            // Recorded before the call so the log written by TratarRetornoAposExecutarComando can
            // name the register even when the read fails.
            _ultimoRegistradorConsultado = registrador;
            // The register name comes from its DescricaoAttribute, and the DLL writes up to 50
            // characters into retorno.
            ZpmDeclaracoes.DLLG2_LeRegistrador(_canal,
                HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(registrador) + indice, retorno, 50);

            // The text from LeRegistrador is itself executed as a command, and only the first
            // returned pair's value is kept. If nothing is returned, FirstOrDefault gives a pair
            // whose Value is null.
            return ExecutarComandoNoEcf(retorno.ToStringOrEmpty())
                .FirstOrDefault()
                .Value
                .ToStringOrEmpty();
        }

        #endregion

        /// <summary>
        ///     Executa o comando que está  préviamente na memória do ecf, o comando pode serio 0xCD do protocolo. já que é
        ///     somente com parametros que muda a função do comando
        ///     Certifique-se do comando estar  versão correta no Enum do processador
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        protected IDictionary<string, string> ExecutarComandoNoEcf(string comando)
        {
            // On the "Emul" port the call runs on a thread-pool task and blocks on Result, so
            // failures arrive wrapped in AggregateException rather than as the bare exception.
            if (Porta.Equals("Emul"))
                return Task.Run(() => ExecutarComandoNoEcfAguardandoFinalizar(comando)).Result;
            return ExecutarComandoNoEcfAguardandoFinalizar(comando);
        }

        IDictionary<string, string> ExecutarComandoNoEcfAguardandoFinalizar(string comando)
        {
            comando = comando.LimparEspacos();

            // tempoAtual counts attempts from 1. codigoRetorno starts at 11010 so the loop body
            // runs at least once.
            var tempoAtual = 1;
            var codigoRetorno = 11010;
            while (codigoRetorno == 11010)
            {
                // There are at most three calls. If calls 1, 2 and 3 all return 11010, tempoAtual
                // reaches 4, the loop breaks, and 11010 is passed on as the final code.
                if (tempoAtual > 3)
                    break;

                codigoRetorno = ZpmDeclaracoes.DLLG2_ExecutaComando(_canal, comando);

                LoggerFactory.CreateLog()
                    .LogInfo(string.Format("ExecutarComandoNoEcf - {0} - Tentativa #{1} - Retorno: {2}", comando,
                        tempoAtual, codigoRetorno));
                tempoAtual++;
            }


            // Only the last return code is handled. Earlier attempts appear only in the log.
            return TratarRetornoAposExecutarComando(comando, codigoRetorno);
        }

        /// <summary>
        ///     Executa o bloco de retorno do Zpm
        /// </summary>
        /// <param name="codigoRetorno"></param>
        /// <returns></returns>
        protected IDictionary<string, string> TratarRetornoDoComando(int codigoRetorno)
        {
            var dicretorno = new Dictionary<string, string>();

            // A code of zero or below skips all reading and yields an empty dictionary.
            if (codigoRetorno > 0)
            {
                var ret = ZpmDeclaracoes.DLLG2_ObtemCodErro(_canal);
                // A device error of 0 means the results can be read. Any other value goes to
                // RetornarUltimoErro, which throws only when the code has a mapped message;
                // otherwise an empty dictionary is returned.
                if (ret == 0)
                {
                    var retornos = ZpmDeclaracoes.DLLG2_TotalRetornos(_canal);
                    // The builders are pre-sized to the same 50 and 4000 limits passed to
                    // DLLG2_Retorno.
                    var nomeRetorno = new StringBuilder {Length = 50};
                    var conteudoRetorno = new StringBuilder {Length = 4000};
                    for (var contadorRetorno = 0; contadorRetorno < retornos; contadorRetorno++)
                    {
                        // The DLL numbers results from 1, hence contadorRetorno + 1. A result is
                        // kept only when the call returns a positive value.
                        var i = ZpmDeclaracoes.DLLG2_Retorno(_canal, contadorRetorno + 1, nomeRetorno,
                            50, conteudoRetorno, 4000);
                        // Names are trimmed before use as keys. Dictionary.Add throws if two
                        // results trim to the same name.
                        if (i > 0)
                            dicretorno.Add(nomeRetorno.ToStringOrEmpty().LimparEspacos(),
                                conteudoRetorno.ToStringOrEmpty());
                    }
                }
                else
                {
                    RetornarUltimoErro(ret);
                }
            }


            // Runs only when nothing above threw.
            ZpmDeclaracoes._controlfpreset();
            return dicretorno;
        }

        IDictionary<string, string> TratarRetornoAposExecutarComando(string comando, int codigoRetorno)
        {
            try
            {
                return TratarRetornoDoComando(codigoRetorno);
            }
            catch (Exception ex)
            {
                // The log line is written only when LogUrano.txt already exists. The file is never
                // created here.
                if (File.Exists("LogUrano.txt"))
                    File.AppendAllText("LogUrano.txt", string.Format("{0} - {1} - {2}", comando,
                            HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(_ultimoRegistradorConsultado), ex.Message)
                        + Environment.NewLine);

                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        #endregion

        #region Mapeamento

        public override void CadastrarAliquota(Tributacao tipo, decimal percentual)
        {
            // The base registration runs first. A failure there stops the device command from
            // being sent.
            base.CadastrarAliquota(tipo, percentual);
            LimparParametrosDoEcf();

            // The flag is true for every type except Tributacao.Isento.
            AdicionarParametro("AliquotaICMS", tipo != Tributacao.Isento);
            AdicionarParametro("PercentualAliquota", percentual, 2);

            ExecutarComandoNoEcf("DefineAliquota");
        }

        public override void CadastrarEspeciePagamento(bool permiteVinculado, string descricao)
        {
            base.CadastrarEspeciePagamento(permiteVinculado, descricao);
            LimparParametrosDoEcf();

            // Names are cut to 16 characters. Math.Min keeps Substring valid for shorter names,
            // but a null descricao throws.
            AdicionarParametro("NomeMeioPagamento", descricao.Substring(0, Math.Min(descricao.Length, 16)));
            AdicionarParametro("PermiteVinculado", permiteVinculado);
            ExecutarComandoNoEcf("DefineMeioPagamento");
        }


        public override void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true)
        {
            base.CadastrarTotalizadorNaoFiscal(descricao, entrada);
            LimparParametrosDoEcf();

            AdicionarParametro("TipoNaoFiscal", entrada);
            // Cut to 19 characters here and to 30 in CadastrarRelatorioGerencial, using the same
            // Math.Min guard.
            AdicionarParametro("NomeNaoFiscal", descricao.Substring(0, Math.Min(descricao.Length, 19)));
            ExecutarComandoNoEcf("DefineNaoFiscal");
        }

        public override void CadastrarRelatorioGerencial(string descricao)
        {
            base.CadastrarRelatorioGerencial(descricao);
            LimparParametrosDoEcf();

            AdicionarParametro("NomeGerencial", descricao.Substring(0, Math.Min(descricao.Length, 30)));
            ExecutarComandoNoEcf("DefineGerencial");
        }

        public override void AcionarGaveta()
        {
            LimparParametrosDoEcf();

            AdicionarParametro("TempoAcionamentoGaveta", 100);
            ExecutarComandoNoEcf("AbreGaveta");
        }


        #endregion

        #region Leitura

        /// <summary>
        ///     Obtem os dados da última redução Z sem mudar seu estado (A redução Z NÃO É EXECUTADA)
        /// </summary>
        /// <returns>
        ///     dados da redução Z no formato da interface <see cref="IEcfDadosReducaoZ" />
        /// </returns>
        protected override IEcfDadosReducaoZ ObterDadosUltimaReducaoZ(IEcfDadosReducaoZ dadosReducaoZXml)
        {
            // If the main register cannot be read, this empty object is returned with none of the
            // fields below set.
            var dadosReducaoZ = new EcfDadosRecuperadosReducaoZ();
            string registradorString;

            try
            {
                registradorString = ObterRegistradorDoEcf(Registradores.DadosUltimaReducaoZ);
            }
            catch
            {
                return dadosReducaoZ;
            }

            // Identity fields come from the instance's own properties, not from the device read.
            dadosReducaoZ.NumeroUsuario = NumeroUsuario;

            dadosReducaoZ.CNPJUsuario = CNPJUsuario ?? string.Empty;

            dadosReducaoZ.Marca = Marca.ToStringOrEmpty();

            dadosReducaoZ.Modelo = Modelo;

            dadosReducaoZ.NumeroFabricacao = NumeroFabricacao ?? string.Empty;

            dadosReducaoZ.MfAdicional = LetraMf;

            #region ParseData

            // Day, month and year are two-character fields at offsets 582, 584 and 586. The date
            // is built with the two-digit year, and AddYears(2000) then lifts it, so year digits
            // 15 become year 2015.
            dadosReducaoZ.DataMovimento = new DateTime(
                registradorString.Substring(586, 2).ToInt(),
                registradorString.Substring(584, 2).ToInt(),
                registradorString.Substring(582, 2).ToInt()).AddYears(2000);

            // Crz is the index for every per-reduction register read below.
            var indice = Crz.ToString();

            try
            {
                // After separators are removed, characters 0–1, 2–3 and 4–7 of the date are passed
                // as day, month and year, and the time must give six digits as hours, minutes and
                // seconds. Any read or parse failure leaves DataHora unset.
                var data =
                    ObterRegistradorDoEcf(Registradores.DataReducao, indice).Replace("/", "");
                var hora = ObterRegistradorDoEcf(Registradores.HoraReducao, indice).Replace(":", "");
                dadosReducaoZ.DataHora = new DateTime(
                    data.Substring(4, 4).ToInt(),
                    data.Substring(2, 2).ToInt(),
                    data.Substring(0, 2).ToInt(),
                    hora.Substring(0, 2).ToInt(),
                    hora.Substring(2, 2).ToInt(),
                    hora.Substring(4, 2).ToInt());
            }
            catch
            {
            }

            dadosReducaoZ.Crz = Crz;

            // Six characters from offset 568 are read as a number.
            dadosReducaoZ.Coo = registradorString.Substring(568, 6).ToInt();

            try
            {
                dadosReducaoZ.Cro =
                    ObterRegistradorDoEcf(Registradores.ContadorReinicioReducao, indice).ToInt();
            }
            catch
            {
            }

            // Sixteen integer characters from offset 2 are joined with a comma to the two decimal
            // characters at offset 18, for example "0000000000001234" and "56" become
            // "0000000000001234,56", before ToDecimal.
            dadosReducaoZ.GrandeTotal = (registradorString.Substring(2, 16) + "," +
                                         registradorString.Substring(18, 2)).ToDecimal(2, 0);

            try
            {
                dadosReducaoZ.VendaBruta = ObterRegistradorDoEcf(Registradores.VendaBrutaReducao, indice)
                    .ToDecimal(2, 0);
            }
            catch
            {
            }

            #endregion

            // A new list over the same elements as Aliquotas. Valor is assigned on these elements
            // in the loop below.
            dadosReducaoZ.Totalizadores = new List<IEcfAliquota>(Aliquotas);

            #region ParseAliquota

            foreach (var aliquota in dadosReducaoZ.Totalizadores)
            {
                // Types not named in the switch keep this default register.
                var registrador = Registradores.TotalAliquota00Reducao;

                switch (aliquota.Tipo)
                {
                    case Tributacao.Diferenciado1:
                        registrador = Registradores.TotalAliquotaI1Reducao;
                        break;
                    case Tributacao.NaoIncidente1:
                        registrador = Registradores.TotalAliquotaN1Reducao;
                        break;
                    case Tributacao.Percentual1:
                        registrador = Registradores.TotalAliquotaF1Reducao;
                        break;
                    case Tributacao.DiferenciadoSubstitucaoTributaria1:
                        registrador = Registradores.TotalAliquotaIS1Reducao;
                        break;
                    case Tributacao.NaoIncidenteSubstituicaoTributaria1:
                        registrador = Registradores.TotalAliquotaNS1Reducao;
                        break;
                    case Tributacao.PercentualSubstituicaoTributaria1:
                        registrador = Registradores.TotalAliquotaFS1Reducao;
                        break;
                    case Tributacao.Indice:
                    case Tributacao.Isento:
                        // Index-based types look up the register whose description is
                        // "TotalAliquota" + Indice + "Reducao". An index with no matching register
                        // fails inside the try below and is skipped.
                        registrador =
                            HelperString.RetornarValorPelaDescription<Registradores>("TotalAliquota" +
                                                                                   aliquota.Indice + "Reducao");
                        break;
                    // These types are skipped entirely and keep their existing Valor.
                    case Tributacao.Preenchido:
                        continue;
                    case Tributacao.ICMSAPagar:
                        continue;
                    case Tributacao.Totalizador:
                        continue;
                    case Tributacao.Juros:
                        continue;
                    case Tributacao.SubstituicaoTributaria:
                        continue;
                    case Tributacao.Issqn:
                        continue;
                }

                // A failed read leaves that aliquota's Valor unchanged and moves on to the next
                // one.
                try
                {
                    aliquota.Valor =
                        ObterRegistradorDoEcf(registrador, indice).ToDecimal(2, 0);
                }
                catch
                {
                }
            }

            dadosReducaoZ.TotalizadoresNaoFiscais = new List<IEcfComprovanteNaoFiscal>(TotalizadoresNaoFiscais);

            #endregion

            dadosReducaoZ.RelatoriosGerenciais = new List<IEcfRelatorioGerencial>(RelatoriosGerenciais);

            dadosReducaoZ.EspeciesPagamento = new List<IEcfEspeciePagamento>(EspeciesPagamento);

            return dadosReducaoZ;
        }

        #endregion


        #region Outros

        public override void ImprimirCodigoBarras(string informacao)
        {
            // The barcode text is printed as a single-line voucher through ImprimirComprovante.
            ImprimirComprovante(new List<string> {informacao});
        }

        #endregion

        #region Helpers

        bool EhDocumentoNaoFiscalComValoresSomados(string codigo)
        {
            // True only for "T0000", and only when that code is not among the fixed tax registers.
            return codigo.StringIn("T0000") && !codigo.StringIn(_registradoresImpostos);
        }

        #endregion

        #region Errors

        public override void RetornarUltimoErro(int codigoErro)
        {
            // FimPapel is reassigned on every call: true only for codes 7003 and 15011, false
            // otherwise.
            FimPapel = codigoErro == 7003 || codigoErro == 15011;

            string erroStr;
            // Codes missing from _parametrosEcf, or mapped to blank text, return without throwing.
            _parametrosEcf.TryGetValue(codigoErro, out erroStr);

            if (!string.IsNullOrWhiteSpace(erroStr))
                throw new Exception(erroStr);
        }

        #endregion
    }
}
