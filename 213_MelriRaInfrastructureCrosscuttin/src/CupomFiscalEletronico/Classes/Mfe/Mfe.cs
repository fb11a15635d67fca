/*
 * Binds the SAT command set to the native library at ./Mfe/mfe.dll through ISatDeclaracoes, with
 * Mfe as the ISatMarcaFactory that wires it into a Sat. Mfe.CriarSat builds a Sat, sets the
 * activation code and then attaches a fresh MfeDeclaracoes. Each public method of MfeDeclaracoes
 * passes its arguments unchanged to a StdCall extern entry point and returns the raw IntPtr
 * without reading it. This set reports layout version ZeroZeroSeis, where the sat.dll and
 * BemaSAT32.dll declarations report ZeroZeroSete, and its ISatDadosTeste strings are fixed
 * constants.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Mfe
{
    /// <summary>
    /// Holds no fields, so a single instance can create any number of Sat objects.
    /// </summary>
    public class Mfe : ISatMarcaFactory
    {
        /// <summary>
        /// Sat.Criar starts the object and ComCodigoAtivacao takes the code as given, without a
        /// null or empty check here. ComSatDeclaracoes attaches a new MfeDeclaracoes, and the
        /// result is returned as ISat.
        /// </summary>
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat.Criar()
                        .ComCodigoAtivacao(codigoAtivacao)
                        .ComSatDeclaracoes(MfeDeclaracoes.Criar());
        }
    }

    public class MfeDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {
        /// <summary>
        /// Unlike the bare names used for the other libraries, this includes a folder part. The
        /// loader resolves it at the first extern call, so a wrong location shows up as
        /// DllNotFoundException from that call rather than at construction.
        /// </summary>
        private const string NomeDll = "./Mfe/mfe.dll";

        /// <summary>
        /// Private, so Criar is the only way to obtain an instance.
        /// </summary>
        private MfeDeclaracoes()
        {
        }

        /// <summary>
        /// Returns a new instance on every call; nothing is cached.
        /// </summary>
        public static MfeDeclaracoes Criar()
        {
            return new MfeDeclaracoes();
        }

        /// <summary>
        /// The only declarations set in these files that reports ZeroZeroSeis; callers that pick an
        /// XML layout from this value will treat this library differently.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml
        {
            get { return VersaoLayoutXml.ZeroZeroSeis; }
        }

        /// <summary>
        /// No MarshalAs or CharSet, so strings use the default Ansi marshalling, the same form
        /// sat.dll gets through its explicit LPStr.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _ativarSAT(
                                        int numeroSessao
                                      , int subComando
                                      , string codigoDeAtivacao
                                      , string cnpj
                                      , int cUf);

        /// <summary>
        /// Forwards all five arguments in order; subComando and cUf are not range-checked here.
        /// </summary>
        public IntPtr AtivarSat(int numeroSessao, int subComando, string codigoDeAtivacao, string cnpj, int cUf)
        {
            return _ativarSAT(numeroSessao, subComando, codigoDeAtivacao, cnpj, cUf);
        }

        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(
                                        int numeroSessao
                                      , string codigoDeAtivacao
                                      , string certificado);

        /// <summary>
        /// The certificate string is passed through with no encoding or format check.
        /// </summary>
        public IntPtr ComunicarCertificadoIcpBrasil(int numeroSessao, string codigoAtivacao, string certificado)
        {
            return _comunicarCertificadoICPBRASIL(numeroSessao, codigoAtivacao, certificado);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarSAT(
                                        int numeroSessao);

        /// <summary>
        /// Takes only the session number.
        /// </summary>
        public IntPtr ConsultarSat(int numeroSessao)
        {
            return _consultarSAT(numeroSessao);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarStatusOperacional(
                                           int numeroSessao
                                       , string codigoDeAtivacao);

        public IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoAtivacao)
        {
            // Returns the native reply pointer untouched; reading and interpreting it happens in
            // the caller.
            return _consultarStatusOperacional(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _associarAssinatura(
                                           int numeroSessao
                                       , string codigoDeAtivacao
                                       , string cnpjValue
                                       , string assinaturaCnpjs);

        public IntPtr AssociarAssinatura(int numeroSessao, string codigoAtivacao, string cnpj, string assinaturaCnpjs)
        {
            // cnpj and assinaturaCnpjs are forwarded separately and not validated.
            return _associarAssinatura(numeroSessao, codigoAtivacao, cnpj, assinaturaCnpjs);
        }

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _atualizarSoftwareSAT(
                                          int numeroSessao
                                      , string codigoDeAtivacao);

        public IntPtr AtualizarSoftwareSat(int numeroSessao, string codigoAtivacao)
        {
            return _atualizarSoftwareSAT(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _bloquearSAT(
                                          int numeroSessao
                                      , string codigoDeAtivacao);

        public IntPtr BloquearSat(int numeroSessao, string codigoAtivacao)
        {
            // Independent of DesbloquearSat; this class keeps no record of whether the device is
            // blocked.
            return _bloquearSAT(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _desbloquearSAT(int numeroSessao, string codigoDeAtivacao);

        public IntPtr DesbloquearSat(int numeroSessao, string codigoAtivacao)
        {
            return _desbloquearSAT(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _configurarInterfaceDeRede(
                                          int numeroSessao
                                      , string codigoDeAtivacao
                                      , string dadosConfiguracao);

        public IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoAtivacao, string dadosConfiguracao)
        {
            // dadosConfiguracao must be complete before the call, since it is passed as a single
            // string.
            return _configurarInterfaceDeRede(numeroSessao, codigoAtivacao, dadosConfiguracao);
        }

        [DllImport(NomeDll, EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _testeFimAFim(
                                          int numeroSessao
                                      , string codigoDeAtivacao
                                      , string dadosVenda);

        public IntPtr TesteFimAFim(int numeroSessao, string codigoAtivacao, string dadosVenda)
        {
            // Same argument shape as EnviarDadosVenda below.
            return _testeFimAFim(numeroSessao, codigoAtivacao, dadosVenda);
        }

        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _enviarDadosVenda(
                                          int numeroSessao
                                      , string codigoDeAtivacao
                                      , string dadosVenda);

        public IntPtr EnviarDadosVenda(int numeroSessao, string codigoAtivacao, string xml)
        {
            // xml is passed unchanged as the native dadosVenda argument.
            return _enviarDadosVenda(numeroSessao, codigoAtivacao, xml);
        }

        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _cancelarUltimaVenda(
                                          int numeroSessao
                                      , string codigoDeAtivacao
                                      , string chave
                                      , string dadosCancelamento);

        public IntPtr CancelarUltimaVenda(int numeroSessao, string codigoAtivacao, string chave, string xml)
        {
            // chave and xml are forwarded as separate strings and not checked against each other.
            return _cancelarUltimaVenda(numeroSessao, codigoAtivacao, chave, xml);
        }

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _extrairLogs(
                                             int numeroSessao
                                       , string codigoDeAtivacao);

        public IntPtr ExtrairLogs(int numeroSessao, string codigoAtivacao)
        {
            return _extrairLogs(numeroSessao, codigoAtivacao);
        }

        [DllImport(NomeDll, EntryPoint = "TrocarCodigoDeAtivacao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _trocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo);

        public IntPtr TrocarCodigoDeAtivacao(int numeroSessao, string codigoAtivacao, int opcao, string novoCodigo, string confirmacaoNovoCodigo)
        {
            // opcao has no range check here, and the new code is not compared with its
            // confirmation.
            return _trocarCodigoDeAtivacao(numeroSessao, codigoAtivacao, opcao, novoCodigo, confirmacaoNovoCodigo);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarNumeroSessao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            // The first int identifies this request, the last the session being queried; both are
            // plain ints, so their order is not checked at compile time.
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        public string SignAc
        {
            // Fixed SignAc text, different from the one the other two declaration classes return.
            get { return "CODIGO DE VINCULACAO AC DO MFE-CFE"; }
        }

        public string CnpjFabricante
        {
            get { return "10615281000140"; }
        }

        public string CnpjEmitente
        {
            // CnpjEmitente and IeEmitente return the same constants on every read.
            get { return "30832338000170"; }
        }

        public string IeEmitente
        {
            get { return "1234567890"; }
        }
    }
}
