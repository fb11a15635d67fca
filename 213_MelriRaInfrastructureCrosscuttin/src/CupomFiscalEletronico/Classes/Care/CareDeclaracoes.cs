/*
 * Binds the SAT operations of the native library satcare.dll through P/Invoke and exposes them as
 * ISatDeclaracoes. Each public method passes its arguments unchanged to a private extern of the
 * same name and returns the IntPtr the library gives back, without reading or freeing it. The
 * class keeps no state; instances come only from Criar. It also reports layout version
 * ZeroZeroSeis and, as ISatDadosTeste, a fixed set of literal identification strings.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Care
{
    public class CareDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {
        /// <summary>
        /// The runtime loads this library at the first extern call, so a missing or incompatible
        /// DLL shows up at that call rather than in Criar.
        /// </summary>
        private const string NomeDll = "satcare.dll";

        #region Métodos externos

        /// <summary>
        /// Strings are marshalled as ANSI null-terminated text and the ints go by value; EntryPoint
        /// must equal the export's name exactly, since the C# names differ from it.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _ativarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string cnpj, int cUf);

        /// <summary>
        /// The certificate travels as a single ANSI string, together with the session number and
        /// activation code.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string certificado);

        /// <summary>
        /// dadosVenda carries the sale XML that EnviarDadosVenda receives as xml.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _enviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string dadosVenda);

        /// <summary>
        /// The sale key and the cancellation XML are two separate string arguments after the
        /// activation code.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _cancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string chave, [MarshalAs(UnmanagedType.LPStr)] string dadosCancelamento);

        /// <summary>
        /// Takes only a session number; no activation code is sent for this call.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarSAT(int numeroSessao);

        /// <summary>
        /// Same argument shape as EnviarDadosVenda: session, activation code and sale data.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _testeFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _configurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string dadosConfiguracao);

        /// <summary>
        /// cnpjValue and assinaturaCnpjs are two separate strings, passed in that order after the
        /// activation code.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _associarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)] string cnpjValue, [MarshalAs(UnmanagedType.LPStr)] string assinaturaCnpjs);

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _atualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _extrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _bloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _desbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);
        #endregion


        /// <summary>
        /// A private constructor leaves Criar as the only way to obtain an instance.
        /// </summary>
        private CareDeclaracoes() { }

        public static CareDeclaracoes Criar()
        {
            return new CareDeclaracoes();
        }

        /// <summary>
        /// Care hardware is reported with layout ZeroZeroSeis, unlike the ControlId bindings, which
        /// report ZeroZeroSete.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml => VersaoLayoutXml.ZeroZeroSeis;

        /// <summary>
        /// subComando and cUf reach the library as plain ints; this wrapper does not check them.
        /// </summary>
        public IntPtr AtivarSat(int numeroSessao, int subComando, string codigoDeAtivacao, string cnpj, int cUf)
        {
            return _ativarSAT(numeroSessao, subComando, codigoDeAtivacao, cnpj, cUf);
        }

        public IntPtr ComunicarCertificadoIcpBrasil(int numeroSessao, string codigoAtivacao, string certificado)
        {
            return _comunicarCertificadoICPBRASIL(numeroSessao, codigoAtivacao, certificado);
        }

        /// <summary>
        /// The only wrapper that takes no activation code.
        /// </summary>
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

        public IntPtr TesteFimAFim(int numeroSessao, string codigoAtivacao, string dadosVenda)
        {
            return _testeFimAFim(numeroSessao, codigoAtivacao, dadosVenda);
        }

        /// <summary>
        /// The xml argument is marshalled to ANSI text on the way in, so characters outside the
        /// process code page are not carried over unchanged.
        /// </summary>
        public IntPtr EnviarDadosVenda(int numeroSessao, string codigoAtivacao, string xml)
        {
            return _enviarDadosVenda(numeroSessao, codigoAtivacao, xml);
        }

        /// <summary>
        /// Forwards chave first and then xml, matching the extern's order of key followed by
        /// cancellation data.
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
        /// These strings have no MarshalAs attribute, so the default DllImport charset applies,
        /// which is ANSI, the same as the LPStr parameters above.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "TrocarCodigoDeAtivacao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _trocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo);

        public IntPtr TrocarCodigoDeAtivacao(int numeroSessao, string codigoAtivacao, int opcao, string novoCodigo, string confirmacaoNovoCodigo)
        {
            return _trocarCodigoDeAtivacao(numeroSessao, codigoAtivacao, opcao, novoCodigo, confirmacaoNovoCodigo);
        }

        /// <summary>
        /// The first int is the session of this call; cNumeroDeSessao is the earlier session being
        /// looked up.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "ConsultarNumeroSessao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        /// <summary>
        /// numeroSessaoConsultado is the session being asked about, kept apart from the
        /// numeroSessao used by this call itself.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        /// <summary>
        /// SignAc and the three identification strings below are fixed literals returned as they
        /// are, for test use through ISatDadosTeste.
        /// </summary>
        public string SignAc => "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";

        /// <summary>
        /// Same manufacturer literal as in ControlIdDeclaracoes.
        /// </summary>
        public string CnpjFabricante => "16716114000172";

        /// <summary>
        /// The emitter values differ from those of ControlIdDeclaracoes.
        /// </summary>
        public string CnpjEmitente => "30832338000170";

        public string IeEmitente => "111111111111";
    }
}
