/*
 * Maps each ISatDeclaracoes and ISatDadosTeste member onto one export of a native library through
 * P/Invoke, adding no logic of its own. Every public method forwards its arguments unchanged to a
 * private static extern of the same shape and returns the IntPtr the library gives back, so
 * interpreting whatever that pointer addresses is the caller's job. Instances come only from Criar
 * and hold no fields, so any instance behaves like any other. The class also exposes a fixed XML
 * layout version and a set of constant test strings.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Braratro
{
    /// <summary>
    /// Implements both the device-call interface and the test-data interface, so one object can be
    /// handed to the shared Sat builder as its declarations and also serve as the source of test
    /// values.
    /// </summary>
    public class BraratroDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {
        #region Constants

        /// <summary>
        /// The runtime's native loader resolves this file name the first time any extern below is
        /// called. If the file cannot be found, that first call throws DllNotFoundException; Criar
        /// does not fail.
        /// </summary>
        private const string NomeDll = "SAT.dll";

        #endregion Constants

        #region DllImports

        /// <summary>
        /// StdCall must match how the library exports its functions, or the stack is left
        /// unbalanced after the call. With no CharSet set, string arguments use the default ANSI
        /// null-terminated marshalling, and a null string arrives as a null pointer.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _ativarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string cnpj,
            int cUf);

        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(int numeroSessao, string codigoDeAtivacao,
            string certificado);

        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _enviarDadosVenda(int numeroSessao, string codigoDeAtivacao,
            string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _cancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao,
            string chave,
            string dadosCancelamento);

        /// <summary>
        /// The session number is the sole input here; every other import also takes an activation
        /// code.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarSAT(int numeroSessao);

        [DllImport(NomeDll, EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _testeFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarStatusOperacional(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _configurarInterfaceDeRede(int numeroSessao, string codigoDeAtivacao,
            string dadosConfiguracao);

        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _associarAssinatura(int numeroSessao, string codigoDeAtivacao,
            string cnpjValue,
            string assinaturaCnpjs);

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _atualizarSoftwareSAT(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _extrairLogs(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _bloquearSAT(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _desbloquearSAT(int numeroSessao, string codigoDeAtivacao);

        #endregion DllImports

        #region Constructors

        /// <summary>
        /// Private, so instances are obtained only through Criar; there is no state to initialise.
        /// </summary>
        private BraratroDeclaracoes()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a new object on every call; because the class has no fields, callers may share
        /// or discard instances freely.
        /// </summary>
        public static BraratroDeclaracoes Criar()
        {
            return new BraratroDeclaracoes();
        }

        #endregion Methods

        #region ISatDeclaracoes

        /// <summary>
        /// Fixed here rather than queried from the library, so every instance reports ZeroZeroSeis.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml => VersaoLayoutXml.ZeroZeroSeis;

        /// <summary>
        /// Every wrapper follows this pattern. numeroSessao, subComando, cUf and the strings pass
        /// through without validation or range checks, and the returned pointer is never read here,
        /// so an IntPtr.Zero result reaches the caller untouched.
        /// </summary>
        public IntPtr AtivarSat(int numeroSessao, int subComando, string codigoDeAtivacao, string cnpj, int cUf)
        {
            return _ativarSAT(numeroSessao, subComando, codigoDeAtivacao, cnpj, cUf);
        }

        public IntPtr ComunicarCertificadoIcpBrasil(int numeroSessao, string codigoAtivacao, string certificado)
        {
            return _comunicarCertificadoICPBRASIL(numeroSessao, codigoAtivacao, certificado);
        }

        public IntPtr ConsultarSat(int numeroSessao)
        {
            return _consultarSAT(numeroSessao);
        }

        public IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoAtivacao)
        {
            return _consultarStatusOperacional(numeroSessao, codigoAtivacao);
        }

        public IntPtr AssociarAssinatura(int numeroSessao, string codigoAtivacao, string cnpj, string assinaturaCnpjs)
        {
            return _associarAssinatura(numeroSessao, codigoAtivacao, cnpj, assinaturaCnpjs);
        }

        public IntPtr AtualizarSoftwareSat(int numeroSessao, string codigoAtivacao)
        {
            return _atualizarSoftwareSAT(numeroSessao, codigoAtivacao);
        }

        public IntPtr BloquearSat(int numeroSessao, string codigoAtivacao)
        {
            return _bloquearSAT(numeroSessao, codigoAtivacao);
        }

        public IntPtr DesbloquearSat(int numeroSessao, string codigoAtivacao)
        {
            return _desbloquearSAT(numeroSessao, codigoAtivacao);
        }

        public IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoAtivacao, string dadosConfiguracao)
        {
            return _configurarInterfaceDeRede(numeroSessao, codigoAtivacao, dadosConfiguracao);
        }

        #endregion ISatDeclaracoes

        #region ISatDadosTeste

        public IntPtr TesteFimAFim(int numeroSessao, string codigoAtivacao, string dadosVenda)
        {
            return _testeFimAFim(numeroSessao, codigoAtivacao, dadosVenda);
        }

        public IntPtr EnviarDadosVenda(int numeroSessao, string codigoAtivacao, string xml)
        {
            return _enviarDadosVenda(numeroSessao, codigoAtivacao, xml);
        }

        /// <summary>
        /// The sale key and the cancellation XML go out as separate string arguments, chave third
        /// and xml fourth. Swapping them would still compile.
        /// </summary>
        public IntPtr CancelarUltimaVenda(int numeroSessao, string codigoAtivacao, string chave, string xml)
        {
            return _cancelarUltimaVenda(numeroSessao, codigoAtivacao, chave, xml);
        }

        public IntPtr ExtrairLogs(int numeroSessao, string codigoAtivacao)
        {
            return _extrairLogs(numeroSessao, codigoAtivacao);
        }

        /// <summary>
        /// This extern and the ConsultarNumeroSessao one sit beside their wrappers instead of in
        /// the DllImports region. Placement has no effect, since both bind through the same NomeDll
        /// constant.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "TrocarCodigoDeAtivacao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _trocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo);

        public IntPtr TrocarCodigoDeAtivacao(int numeroSessao, string codigoAtivacao, int opcao, string novoCodigo, string confirmacaoNovoCodigo)
        {
            return _trocarCodigoDeAtivacao(numeroSessao, codigoAtivacao, opcao, novoCodigo, confirmacaoNovoCodigo);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarNumeroSessao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        /// <summary>
        /// Two session numbers are passed: numeroSessao identifies this call, while
        /// numeroSessaoConsultado is the session number being queried and goes out as the extern's
        /// third argument.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        /// <summary>
        /// The remaining members return hard-coded literals, not values read from the device or
        /// from configuration, so each call yields the same string.
        /// </summary>
        public string SignAc => "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";

        public string CnpjFabricante => "16716114000172";

        public string CnpjEmitente => "08723218000186";

        /// <summary>
        /// This literal matches one other declarations class in this set but not all of them, so
        /// test data is kept per class.
        /// </summary>
        public string IeEmitente => "111111111111";

        #endregion ISatDadosTeste
    }
}
