/*
 * Binds the exports of the native SAT.dll and exposes them through ISatDeclaracoes, plus constant
 * identification values for ISatDadosTeste. Each public call method passes its arguments, in
 * order, to a private static extern and returns the native IntPtr as received. None of the imports
 * carries MarshalAs or CharSet, so every string uses the default ANSI marshaling. The object holds
 * no fields, reports a fixed layout version, and is created only through Criar. The library is
 * loaded on the first native call, so a missing DLL is reported at that call.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Urano
{
    public class UranoDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {
        /// <summary>
        /// TancaDeclaracoes binds the same file name, so both classes depend on whichever SAT.dll
        /// the loader resolves. A missing file makes the first extern call throw
        /// DllNotFoundException.
        /// </summary>
        private const string NomeDll = "SAT.dll";


        /// <summary>
        /// StdCall and positional marshaling: the order and types here must match the native export
        /// exactly, and a null string is passed as a null pointer.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _ativarSAT(int numeroSessao,
                                                int subComando,
                                                string codigoDeAtivacao,
                                                string cnpj,
                                                int cUf);

        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(int numeroSessao,
                                                                    string codigoDeAtivacao,
                                                                    string certificado);

        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _enviarDadosVenda(int numeroSessao,
                                                       string codigoDeAtivacao,
                                                       string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _cancelarUltimaVenda(int numeroSessao,
                                                          string codigoDeAtivacao,
                                                          string chave,
                                                          string dadosCancelamento);

        /// <summary>
        /// The only import with no activation code; the session number is its sole argument.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarSAT(int numeroSessao);

        [DllImport(NomeDll, EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _testeFimAFim(int numeroSessao,
                                                   string codigoDeAtivacao,
                                                   string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarStatusOperacional(int numeroSessao,
                                                                 string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _configurarInterfaceDeRede(int numeroSessao,
                                                                string codigoDeAtivacao,
                                                                string dadosConfiguracao);

        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _associarAssinatura(int numeroSessao,
                                                         string codigoDeAtivacao,
                                                         string cnpjValue,
                                                         string assinaturaCnpjs);

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _atualizarSoftwareSAT(int numeroSessao,
                                                           string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _extrairLogs(int numeroSessao,
                                                  string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _bloquearSAT(int numeroSessao,
                                                  string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _desbloquearSAT(int numeroSessao,
                                                     string codigoDeAtivacao);

        /// <summary>
        /// Empty and private, so Criar is the only way to get an instance.
        /// </summary>
        private UranoDeclaracoes()
        {
        }

        /// <summary>
        /// Returns a fresh, field-less object every call, so instances are interchangeable.
        /// </summary>
        public static UranoDeclaracoes Criar()
        {
            return new UranoDeclaracoes();
        }

        /// <summary>
        /// A constant layout version; no setting or argument changes it.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml
        {
            get { return VersaoLayoutXml.ZeroZeroSeis; }
        }


        /// <summary>
        /// subComando and cUf are forwarded as plain ints with no range check; valid values are
        /// decided on the native side.
        /// </summary>
        public IntPtr AtivarSat(int numeroSessao,
                                int subComando,
                                string codigoDeAtivacao,
                                string cnpj,
                                int cUf)
        {
            return _ativarSAT(numeroSessao, subComando, codigoDeAtivacao, cnpj, cUf);
        }

        /// <summary>
        /// certificado is sent as one ANSI string, and nothing here checks its size or content.
        /// </summary>
        public IntPtr ComunicarCertificadoIcpBrasil(int numeroSessao,
                                                    string codigoAtivacao,
                                                    string certificado)
        {
            return _comunicarCertificadoICPBRASIL(numeroSessao, codigoAtivacao, certificado);
        }

        public IntPtr ConsultarSat(int numeroSessao)
        {
            return _consultarSAT(numeroSessao);
        }

        public IntPtr ConsultarStatusOperacional(int numeroSessao,
                                                 string codigoAtivacao)
        {
            return _consultarStatusOperacional(numeroSessao, codigoAtivacao);
        }

        /// <summary>
        /// cnpj and assinaturaCnpjs pass through unchecked, in the same order as the native
        /// parameters.
        /// </summary>
        public IntPtr AssociarAssinatura(int numeroSessao,
                                         string codigoAtivacao,
                                         string cnpj,
                                         string assinaturaCnpjs)
        {
            return _associarAssinatura(numeroSessao, codigoAtivacao, cnpj, assinaturaCnpjs);
        }

        public IntPtr AtualizarSoftwareSat(int numeroSessao,
                                           string codigoAtivacao)
        {
            return _atualizarSoftwareSAT(numeroSessao, codigoAtivacao);
        }

        /// <summary>
        /// Blocking and unblocking are separate entry points with identical shapes; this class
        /// keeps no record of the device's state.
        /// </summary>
        public IntPtr BloquearSat(int numeroSessao,
                                  string codigoAtivacao)
        {
            return _bloquearSAT(numeroSessao, codigoAtivacao);
        }

        public IntPtr DesbloquearSat(int numeroSessao,
                                     string codigoAtivacao)
        {
            return _desbloquearSAT(numeroSessao, codigoAtivacao);
        }

        /// <summary>
        /// dadosConfiguracao is sent as given; nothing here parses or validates it.
        /// </summary>
        public IntPtr ConfigurarInterfaceDeRede(int numeroSessao,
                                                string codigoAtivacao,
                                                string dadosConfiguracao)
        {
            return _configurarInterfaceDeRede(numeroSessao, codigoAtivacao, dadosConfiguracao);
        }

        public IntPtr TesteFimAFim(int numeroSessao,
                                   string codigoAtivacao,
                                   string dadosVenda)
        {
            return _testeFimAFim(numeroSessao, codigoAtivacao, dadosVenda);
        }

        public IntPtr EnviarDadosVenda(int numeroSessao,
                                       string codigoAtivacao,
                                       string xml)
        {
            return _enviarDadosVenda(numeroSessao, codigoAtivacao, xml);
        }

        /// <summary>
        /// chave and xml follow the activation code in that order, matching the native chave and
        /// dadosCancelamento parameters.
        /// </summary>
        public IntPtr CancelarUltimaVenda(int numeroSessao,
                                          string codigoAtivacao,
                                          string chave,
                                          string xml)
        {
            return _cancelarUltimaVenda(numeroSessao, codigoAtivacao, chave, xml);
        }

        public IntPtr ExtrairLogs(int numeroSessao,
                                  string codigoAtivacao)
        {
            return _extrairLogs(numeroSessao, codigoAtivacao);
        }

        /// <summary>
        /// Declared next to its wrapper rather than with the imports above, but bound the same way,
        /// with StdCall and default string marshaling.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "TrocarCodigoDeAtivacao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _trocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo);

        /// <summary>
        /// confirmacaoNovoCodigo maps to the native confNovoCodigo. opcao is forwarded unchecked,
        /// and this code never compares the new code with its confirmation.
        /// </summary>
        public IntPtr TrocarCodigoDeAtivacao(int numeroSessao, string codigoAtivacao, int opcao, string novoCodigo, string confirmacaoNovoCodigo)
        {
            return _trocarCodigoDeAtivacao(numeroSessao, codigoAtivacao, opcao, novoCodigo, confirmacaoNovoCodigo);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarNumeroSessao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        /// <summary>
        /// numeroSessao labels this call, while numeroSessaoConsultado is the session being
        /// queried. They are separate values and nothing here relates them.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }


        /// <summary>
        /// Get-only constants, so they stay the same for every instance and cannot be overridden by
        /// test settings.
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

        /// <summary>
        /// Equal to the default in SwedaDeclaracoes but different from the constant in
        /// TancaDeclaracoes.
        /// </summary>
        public string IeEmitente
        {
            get { return "111111111111"; }
        }
    }
}
