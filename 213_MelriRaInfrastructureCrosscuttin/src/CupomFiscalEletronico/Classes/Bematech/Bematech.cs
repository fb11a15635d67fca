/*
 * Binds the SAT command set to the native library BemaSAT32.dll through ISatDeclaracoes, and adds
 * a factory that hands it to a Sat. Bematech.CriarSat builds a Sat through fluent calls: it sets
 * the activation code first, then attaches a fresh BematechDeclaracoes. Each public method of
 * BematechDeclaracoes passes its arguments, in the same order, to a static extern entry point. It
 * returns the raw IntPtr the library gives back, with no check or conversion. The declarations
 * object has no fields, so every instance reaches the same native functions, and the
 * ISatDadosTeste properties return fixed strings.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Bematech
{
    /// <summary>
    /// Holds no fields, so one instance can produce any number of Sat objects, each with its own
    /// declarations object.
    /// </summary>
    public class Bematech : ISatMarcaFactory
    {
        /// <summary>
        /// Sat.Criar starts the object and ComCodigoAtivacao receives the code as given, with no
        /// null or empty check in this method. ComSatDeclaracoes then attaches a new
        /// BematechDeclaracoes, and the result is returned as ISat.
        /// </summary>
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat.Criar()
                        .ComCodigoAtivacao(codigoAtivacao)
                        .ComSatDeclaracoes(BematechDeclaracoes.Criar());
        }
    }

    public class BematechDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {
        /// <summary>
        /// The runtime loads this library on the first extern call, not at construction. A missing
        /// DLL therefore appears as DllNotFoundException from whichever method is called first, and
        /// a missing entry point as EntryPointNotFoundException.
        /// </summary>
        private const string NomeDll = "BemaSAT32.dll";

        /// <summary>
        /// Private, so instances come only from Criar.
        /// </summary>
        private BematechDeclaracoes()
        {
        }

        /// <summary>
        /// Returns a new instance on every call; nothing is cached.
        /// </summary>
        public static BematechDeclaracoes Criar()
        {
            return new BematechDeclaracoes();
        }

        /// <summary>
        /// Fixed layout version; the mfe.dll declarations report ZeroZeroSeis instead.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml
        {
            get { return VersaoLayoutXml.ZeroZeroSete; }
        }

        /// <summary>
        /// The imports here set no CallingConvention or CharSet, so the DllImport defaults apply:
        /// Winapi for the convention and Ansi for strings, which go out as null-terminated char
        /// pointers.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT")]
        private static extern IntPtr _ativarSAT(
                                        int numeroSessao
                                      , int subComando
                                      , string codigoDeAtivacao
                                      , string cnpj
                                      , int cUf);

        /// <summary>
        /// Passes the session number, subcommand, activation code, CNPJ and state code straight
        /// through. The returned pointer is not read here, so interpreting the reply happens in the
        /// caller.
        /// </summary>
        public IntPtr AtivarSat(int numeroSessao, int subComando, string codigoDeAtivacao, string cnpj, int cUf)
        {
            return _ativarSAT(numeroSessao, subComando, codigoDeAtivacao, cnpj, cUf);
        }

        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL")]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(
                                        int numeroSessao
                                      , string codigoDeAtivacao
                                      , string certificado);

        /// <summary>
        /// The certificate string is marshalled as is, with no encoding or format check in this
        /// method.
        /// </summary>
        public IntPtr ComunicarCertificadoIcpBrasil(int numeroSessao, string codigoAtivacao, string certificado)
        {
            return _comunicarCertificadoICPBRASIL(numeroSessao, codigoAtivacao, certificado);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarSAT")]
        private static extern IntPtr _consultarSAT(
                                        int numeroSessao);

        /// <summary>
        /// The only call that takes no activation code, just the session number.
        /// </summary>
        public IntPtr ConsultarSat(int numeroSessao)
        {
            return _consultarSAT(numeroSessao);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional")]
        private static extern IntPtr _consultarStatusOperacional(
                                           int numeroSessao
                                       , string codigoDeAtivacao);

        public IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoAtivacao)
        {
            return _consultarStatusOperacional(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura")]
        private static extern IntPtr _associarAssinatura(
                                           int numeroSessao
                                       , string codigoDeAtivacao
                                       , string cnpjValue
                                       , string assinaturaCnpjs);

        /// <summary>
        /// cnpj and assinaturaCnpjs go out as two separate strings; neither is checked or combined
        /// here.
        /// </summary>
        public IntPtr AssociarAssinatura(int numeroSessao, string codigoAtivacao, string cnpj, string assinaturaCnpjs)
        {
            return _associarAssinatura(numeroSessao, codigoAtivacao, cnpj, assinaturaCnpjs);
        }

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT")]
        private static extern IntPtr _atualizarSoftwareSAT(
                                          int numeroSessao
                                      , string codigoDeAtivacao);

        public IntPtr AtualizarSoftwareSat(int numeroSessao, string codigoAtivacao)
        {
            return _atualizarSoftwareSAT(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "BloquearSAT")]
        private static extern IntPtr _bloquearSAT(
                                          int numeroSessao
                                      , string codigoDeAtivacao);

        /// <summary>
        /// Takes the same two arguments as DesbloquearSat; this class tracks no blocked or
        /// unblocked state between the two calls.
        /// </summary>
        public IntPtr BloquearSat(int numeroSessao, string codigoAtivacao)
        {
            return _bloquearSAT(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT")]
        private static extern IntPtr _desbloquearSAT(int numeroSessao, string codigoDeAtivacao);

        public IntPtr DesbloquearSat(int numeroSessao, string codigoAtivacao)
        {
            return _desbloquearSAT(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede")]
        private static extern IntPtr _configurarInterfaceDeRede(
                                          int numeroSessao
                                      , string codigoDeAtivacao
                                      , string dadosConfiguracao);

        public IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoAtivacao, string dadosConfiguracao)
        {
            return _configurarInterfaceDeRede(numeroSessao, codigoAtivacao, dadosConfiguracao);
        }

        [DllImport(NomeDll, EntryPoint = "TesteFimAFim")]
        private static extern IntPtr _testeFimAFim(
                                          int numeroSessao
                                      , string codigoDeAtivacao
                                      , string dadosVenda);

        public IntPtr TesteFimAFim(int numeroSessao, string codigoAtivacao, string dadosVenda)
        {
            return _testeFimAFim(numeroSessao, codigoAtivacao, dadosVenda);
        }

        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda")]
        private static extern IntPtr _enviarDadosVenda(
                                          int numeroSessao
                                      , string codigoDeAtivacao
                                      , string dadosVenda);

        /// <summary>
        /// xml becomes the native dadosVenda argument unchanged, the same parameter shape
        /// TesteFimAFim uses.
        /// </summary>
        public IntPtr EnviarDadosVenda(int numeroSessao, string codigoAtivacao, string xml)
        {
            return _enviarDadosVenda(numeroSessao, codigoAtivacao, xml);
        }

        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda")]
        private static extern IntPtr _cancelarUltimaVenda(
                                          int numeroSessao
                                      , string codigoDeAtivacao
                                      , string chave
                                      , string dadosCancelamento);

        /// <summary>
        /// chave and xml are forwarded as separate strings; this method does not relate the key to
        /// the payload.
        /// </summary>
        public IntPtr CancelarUltimaVenda(int numeroSessao, string codigoAtivacao, string chave, string xml)
        {
            return _cancelarUltimaVenda(numeroSessao, codigoAtivacao, chave, xml);
        }

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs")]
        private static extern IntPtr _extrairLogs(
                                             int numeroSessao
                                       , string codigoDeAtivacao);

        public IntPtr ExtrairLogs(int numeroSessao, string codigoAtivacao)
        {
            return _extrairLogs(numeroSessao, codigoAtivacao);
        }

        /// <summary>
        /// This import and the next set StdCall explicitly, while the ones above rely on the Winapi
        /// default, which on Windows means StdCall.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "TrocarCodigoDeAtivacao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _trocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo);

        /// <summary>
        /// opcao is forwarded as an int without a range check. novoCodigo and its confirmation are
        /// passed separately, and no comparison between them happens here.
        /// </summary>
        public IntPtr TrocarCodigoDeAtivacao(int numeroSessao, string codigoAtivacao, int opcao, string novoCodigo, string confirmacaoNovoCodigo)
        {
            return _trocarCodigoDeAtivacao(numeroSessao, codigoAtivacao, opcao, novoCodigo, confirmacaoNovoCodigo);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarNumeroSessao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        /// <summary>
        /// numeroSessao identifies this request, while numeroSessaoConsultado is the session being
        /// looked up. Both are int, so swapping them still compiles.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        /// <summary>
        /// SignAc and the three properties below return the same literal on every read, satisfying
        /// ISatDadosTeste.
        /// </summary>
        public string SignAc
        {
            get { return "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT"; }
        }

        public string CnpjFabricante
        {
            get { return "16716114000172"; }
        }

        public string CnpjEmitente
        {
            get { return "82373077000171"; }
        }

        public string IeEmitente
        {
            get { return "111111111111"; }
        }
    }
}
