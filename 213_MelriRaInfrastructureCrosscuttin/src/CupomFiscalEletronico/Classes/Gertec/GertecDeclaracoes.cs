/*
 * Exposes one vendor's native library to the rest of the program by wrapping each of its exports
 * in an ISatDeclaracoes or ISatDadosTeste member. A caller obtains an instance through Criar and
 * then calls any wrapper. Each wrapper passes its arguments straight to a matching private extern
 * and returns the library's IntPtr without reading it. The imports in the DllImports region mark
 * every string argument as UnmanagedType.LPStr, while the two imports declared beside their
 * wrappers use default marshalling. The class holds no fields, so calls on it share no managed
 * state.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Gertec
{
    /// <summary>
    /// Serves both interfaces from one stateless object. The test-data members are plain constant
    /// properties, so they work even if the native library cannot be loaded.
    /// </summary>
    public class GertecDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {
        #region Constants

        /// <summary>
        /// Every import in this class uses this library file name. The loader looks for it only
        /// when an extern is first invoked, so a missing file surfaces as DllNotFoundException at
        /// that call, not at construction.
        /// </summary>
        private const string NomeDll = "GERSAT.dll";

        #endregion Constants

        #region DllImports

        /// <summary>
        /// LPStr sends each string as a pointer to a null-terminated single-byte ANSI code page
        /// buffer, so characters outside that code page may not survive the conversion. StdCall has
        /// to match the export's convention, or the stack is left unbalanced.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _ativarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string cnpj,
            int cUf);

        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)] string certificado);

        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _enviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)] string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _cancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)] string chave,
            [MarshalAs(UnmanagedType.LPStr)] string dadosCancelamento);

        /// <summary>
        /// This is the one call here without an activation code; it takes only the session number.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarSAT(int numeroSessao);

        [DllImport(NomeDll, EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _testeFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)] string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _configurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)] string dadosConfiguracao);

        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _associarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)] string cnpjValue,
            [MarshalAs(UnmanagedType.LPStr)] string assinaturaCnpjs);

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _atualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _extrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _bloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _desbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        #endregion DllImports

        #region Constructors

        /// <summary>
        /// Private constructor, so Criar is the only way to get an instance. With no fields, there
        /// is nothing to set up.
        /// </summary>
        private GertecDeclaracoes()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Hands out a fresh instance each time. Since none carries state, instances are
        /// interchangeable.
        /// </summary>
        public static GertecDeclaracoes Criar()
        {
            return new GertecDeclaracoes();
        }

        #endregion Methods

        #region ISatDeclaracoes

        /// <summary>
        /// Fixed at ZeroZeroSeis for every instance; the library is not asked for its version.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml => VersaoLayoutXml.ZeroZeroSeis;

        /// <summary>
        /// Every wrapper below works the same way: no null or range checks and no inspection of the
        /// returned pointer. A failing native call is therefore visible only through the IntPtr the
        /// caller receives.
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
        /// Argument order matters: chave becomes the third native argument and the cancellation XML
        /// the fourth. Both are strings, so a swap would not be caught at compile time.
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
        /// Unlike the imports in the DllImports region, this one and the ConsultarNumeroSessao
        /// import carry no MarshalAs attribute. Their strings use the default marshalling for a
        /// DllImport with no CharSet, which is CharSet.Ansi.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "TrocarCodigoDeAtivacao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _trocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo);

        /// <summary>
        /// opcao, novoCodigo and confirmacaoNovoCodigo are forwarded untouched; this class does not
        /// itself compare the new code with its confirmation.
        /// </summary>
        public IntPtr TrocarCodigoDeAtivacao(int numeroSessao, string codigoAtivacao, int opcao, string novoCodigo, string confirmacaoNovoCodigo)
        {
            return _trocarCodigoDeAtivacao(numeroSessao, codigoAtivacao, opcao, novoCodigo, confirmacaoNovoCodigo);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarNumeroSessao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        /// <summary>
        /// numeroSessao is the session of this call, and numeroSessaoConsultado is the session
        /// number being queried; the latter goes out as the extern's third argument.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        /// <summary>
        /// The test-data properties return literals compiled into the class; nothing is read from
        /// the device or from configuration.
        /// </summary>
        public string SignAc => "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";

        public string CnpjFabricante => "16716114000172";

        public string CnpjEmitente => "08723218000186";

        /// <summary>
        /// This literal differs from the IeEmitente value in the other declarations classes shown,
        /// so each class keeps its own test data.
        /// </summary>
        public string IeEmitente => "688023460111";

        #endregion ISatDadosTeste
    }
}
