/*
 * Binds the SAT command set to the native library sat.dll through ISatDeclaracoes and supplies
 * fixed ISatDadosTeste strings. Each public method passes its arguments unchanged to a matching
 * static extern entry point and returns the IntPtr the library gives back without reading it.
 * Every import declares StdCall. The string parameters of all but the last two imports carry
 * MarshalAs LPStr; the last two fall back to the default Ansi CharSet, which marshals strings the
 * same way. Instances come only from Criar and hold no fields, so any instance reaches the same
 * native functions.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Daruma
{
    /// <summary>
    /// Has the same members as the BemaSAT32.dll and mfe.dll declaration classes; only the library
    /// name, marshalling attributes and constant strings differ.
    /// </summary>
    public class DarumaDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {
        /// <summary>
        /// A bare file name, so the runtime's normal DLL search decides which sat.dll is loaded, on
        /// the first extern call rather than in Criar.
        /// </summary>
        private const string NomeDll = "sat.dll";

        /// <summary>
        /// Private, so Criar is the only way to get an instance.
        /// </summary>
        private DarumaDeclaracoes()
        {
        }

        /// <summary>
        /// Returns a new instance on every call; nothing is cached.
        /// </summary>
        public static DarumaDeclaracoes Criar()
        {
            return new DarumaDeclaracoes();
        }

        public VersaoLayoutXml VersaoLayoutXml
        {
            // Same fixed version as the BemaSAT32.dll declarations.
            get { return VersaoLayoutXml.ZeroZeroSete; }
        }

        /// <summary>
        /// LPStr makes the marshaller pass each string as a null-terminated ANSI buffer for the
        /// duration of the call; a null string is passed as a null pointer.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _ativarSAT(
                                        int numeroSessao
                                      , int subComando
                                      , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao
                                      , [MarshalAs(UnmanagedType.LPStr)] string cnpj
                                      , int cUf);

        /// <summary>
        /// Forwards all five arguments in order; subComando and cUf go out as plain ints with no
        /// range check here.
        /// </summary>
        public IntPtr AtivarSat(int numeroSessao, int subComando, string codigoDeAtivacao, string cnpj, int cUf)
        {
            return _ativarSAT(numeroSessao, subComando, codigoDeAtivacao, cnpj, cUf);
        }

        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(
                                        int numeroSessao
                                      , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao
                                      , [MarshalAs(UnmanagedType.LPStr)] string certificado);

        /// <summary>
        /// The certificate text is passed as one string, unchanged.
        /// </summary>
        public IntPtr ComunicarCertificadoIcpBrasil(int numeroSessao, string codigoAtivacao, string certificado)
        {
            return _comunicarCertificadoICPBRASIL(numeroSessao, codigoAtivacao, certificado);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarSAT(int numeroSessao);

        /// <summary>
        /// Needs only the session number, no activation code.
        /// </summary>
        public IntPtr ConsultarSat(int numeroSessao)
        {
            return _consultarSAT(numeroSessao);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarStatusOperacional(
                                           int numeroSessao
                                         , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        /// <summary>
        /// Forwards the session number and activation code; the reply pointer is returned untouched
        /// for the caller to read.
        /// </summary>
        public IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoAtivacao)
        {
            return _consultarStatusOperacional(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _associarAssinatura(
                                           int numeroSessao
                                         , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao
                                         , [MarshalAs(UnmanagedType.LPStr)] string cnpjValue
                                         , [MarshalAs(UnmanagedType.LPStr)] string assinaturaCnpjs);

        /// <summary>
        /// cnpj and assinaturaCnpjs are separate strings, and this method checks neither.
        /// </summary>
        public IntPtr AssociarAssinatura(int numeroSessao, string codigoAtivacao, string cnpj, string assinaturaCnpjs)
        {
            return _associarAssinatura(numeroSessao, codigoAtivacao, cnpj, assinaturaCnpjs);
        }

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _atualizarSoftwareSAT(
                                          int numeroSessao
                                        , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        public IntPtr AtualizarSoftwareSat(int numeroSessao, string codigoAtivacao)
        {
            return _atualizarSoftwareSAT(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _bloquearSAT(
                                          int numeroSessao
                                        , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        /// <summary>
        /// Independent of DesbloquearSat below; no blocked state is kept in this class.
        /// </summary>
        public IntPtr BloquearSat(int numeroSessao, string codigoAtivacao)
        {
            return _bloquearSAT(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _desbloquearSAT(
                                          int numeroSessao
                                        , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        public IntPtr DesbloquearSat(int numeroSessao, string codigoAtivacao)
        {
            return _desbloquearSAT(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _configurarInterfaceDeRede(
                                          int numeroSessao
                                        , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao
                                        , [MarshalAs(UnmanagedType.LPStr)] string dadosConfiguracao);

        /// <summary>
        /// dadosConfiguracao is passed as one string, so it must already be fully built when this
        /// is called.
        /// </summary>
        public IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoAtivacao, string dadosConfiguracao)
        {
            return _configurarInterfaceDeRede(numeroSessao, codigoAtivacao, dadosConfiguracao);
        }

        [DllImport(NomeDll, EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _testeFimAFim(
                                          int numeroSessao
                                        , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao
                                        , [MarshalAs(UnmanagedType.LPStr)] string dadosVenda);

        public IntPtr TesteFimAFim(int numeroSessao, string codigoAtivacao, string dadosVenda)
        {
            // Uses the same parameter shape as EnviarDadosVenda.
            return _testeFimAFim(numeroSessao, codigoAtivacao, dadosVenda);
        }

        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _enviarDadosVenda(
                                          int numeroSessao
                                        , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao
                                        , [MarshalAs(UnmanagedType.LPStr)] string dadosVenda);

        /// <summary>
        /// xml is sent as the native dadosVenda argument without change.
        /// </summary>
        public IntPtr EnviarDadosVenda(int numeroSessao, string codigoAtivacao, string xml)
        {
            return _enviarDadosVenda(numeroSessao, codigoAtivacao, xml);
        }

        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _cancelarUltimaVenda(
                                          int numeroSessao
                                        , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao
                                        , [MarshalAs(UnmanagedType.LPStr)] string chave
                                        , [MarshalAs(UnmanagedType.LPStr)] string dadosCancelamento);

        /// <summary>
        /// chave and xml travel as separate strings and are not related to each other here.
        /// </summary>
        public IntPtr CancelarUltimaVenda(int numeroSessao, string codigoAtivacao, string chave, string xml)
        {
            return _cancelarUltimaVenda(numeroSessao, codigoAtivacao, chave, xml);
        }

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _extrairLogs(
                                             int numeroSessao
                                           , [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        /// <summary>
        /// The log content, if any, comes back only through the returned pointer.
        /// </summary>
        public IntPtr ExtrairLogs(int numeroSessao, string codigoAtivacao)
        {
            return _extrairLogs(numeroSessao, codigoAtivacao);
        }

        /// <summary>
        /// No MarshalAs here, so strings go out under the default Ansi CharSet, matching the LPStr
        /// of the imports above.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "TrocarCodigoDeAtivacao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _trocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo);

        /// <summary>
        /// opcao is not range-checked, and novoCodigo is not compared with its confirmation before
        /// the call.
        /// </summary>
        public IntPtr TrocarCodigoDeAtivacao(int numeroSessao, string codigoAtivacao, int opcao, string novoCodigo, string confirmacaoNovoCodigo)
        {
            return _trocarCodigoDeAtivacao(numeroSessao, codigoAtivacao, opcao, novoCodigo, confirmacaoNovoCodigo);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarNumeroSessao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        /// <summary>
        /// numeroSessao tags this request; numeroSessaoConsultado is the session being asked about,
        /// and both are plain ints.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        /// <summary>
        /// Same SignAc literal as the BemaSAT32.dll declarations; the CNPJ and IE values below
        /// differ. Each returns its constant on every read.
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
            get { return "08723218000186"; }
        }

        public string IeEmitente
        {
            get { return "688023460111"; }
        }
    }
}
