/*
 * Connects another vendor's native library to ISatDeclaracoes and ISatDadosTeste by declaring its
 * exports as private static externs and exposing each through a same-named public method. The
 * public methods only forward their arguments and return the native IntPtr unread, so any decoding
 * of results happens in the caller. Instances are created through Criar and carry no fields. Apart
 * from the loaded library itself, they share no state, and the runtime loads that library on the
 * first extern call.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Nitere
{
    /// <summary>
    /// Provides device calls and fixed test data in one object; only the calls depend on the native
    /// library being present.
    /// </summary>
    public class NitereDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {
        #region Constants

        /// <summary>
        /// Every extern here binds to this file name, and the runtime resolves it on the first
        /// call. An absent library raises DllNotFoundException at that point, and a missing export
        /// raises EntryPointNotFoundException.
        /// </summary>
        private const string NomeDll = "DLLSAT.dll";

        #endregion Constants

        #region DllImports

        /// <summary>
        /// No CharSet or MarshalAs is given, so string parameters use default ANSI marshalling and
        /// a null string is passed as a null pointer. StdCall must agree with the library's
        /// exports.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _ativarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string cnpj,
            int cUf);

        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(int numeroSessao, string codigoDeAtivacao,
            string certificado);

        /// <summary>
        /// dadosVenda carries the sale XML as one string; its size and content are not checked
        /// before the call.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _enviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _cancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao,
            string chave, string dadosCancelamento);

        /// <summary>
        /// The only import in this class that takes no activation code argument.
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
        private static extern IntPtr _associarAssinatura(int numeroSessao, string codigoDeAtivacao, string cnpjValue,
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
        /// Kept private so construction goes through Criar. Nothing is initialised because the
        /// class has no fields.
        /// </summary>
        private NitereDeclaracoes()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Each call allocates a new stateless instance, so callers may create as many as they
        /// like.
        /// </summary>
        public static NitereDeclaracoes Criar()
        {
            return new NitereDeclaracoes();
        }

        #endregion Methods

        #region ISatDeclaracoes

        /// <summary>
        /// Hard-coded to ZeroZeroSeis and the same for every instance; the library is not asked.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml => VersaoLayoutXml.ZeroZeroSeis;

        /// <summary>
        /// This is representative of all wrappers. numeroSessao, subComando, cUf and the strings go
        /// through unvalidated, and whatever pointer the library returns, including IntPtr.Zero, is
        /// returned as is.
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
        /// chave maps to the third native parameter and the xml argument to dadosCancelamento. Both
        /// are strings, so the compiler cannot catch them being swapped.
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
        /// Declared here beside its wrapper rather than in the DllImports region; its position in
        /// the class has no effect on binding.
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
        /// Passes two distinct session numbers: the first for this call, and numeroSessaoConsultado
        /// as the session being queried.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        /// <summary>
        /// Constant test strings follow; each is a literal returned identically on every call,
        /// independent of the device.
        /// </summary>
        public string SignAc => "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";

        public string CnpjFabricante => "16716114000172";

        public string CnpjEmitente => "08723218000186";

        /// <summary>
        /// This literal is the same as the matching property in one other declarations class shown,
        /// while another class uses a different one.
        /// </summary>
        public string IeEmitente => "111111111111";

        #endregion ISatDadosTeste
    }
}
