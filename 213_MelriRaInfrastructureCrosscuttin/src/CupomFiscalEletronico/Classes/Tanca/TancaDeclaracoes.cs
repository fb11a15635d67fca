/*
 * Binds the exports of the native SAT.dll and exposes them through ISatDeclaracoes, plus fixed
 * identification values for ISatDadosTeste. Each public call method passes its arguments, in
 * order, to a private static extern and returns the native IntPtr untouched. The class holds no
 * instance state: the constructor is empty, Criar returns a new object each time, and the four
 * identification properties are get-only constants. As a result, all instances behave alike. The
 * DLL is loaded on the first native call, so a missing library is reported there rather than in
 * Criar.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Tanca
{
    public class TancaDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {
        /// <summary>
        /// UranoDeclaracoes binds this same file name, while SwedaDeclaracoes binds SATDLL.dll. The
        /// name is resolved on the first extern call, which throws DllNotFoundException if the file
        /// is absent.
        /// </summary>
        private const string NomeDll = "SAT.dll";

        /// <summary>
        /// Strings here are marked LPStr explicitly. That is the same null-terminated ANSI form the
        /// default marshaling produces, so these calls behave like the unmarked imports further
        /// down, and a null string still arrives as a null pointer.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _ativarSAT(int numeroSessao,
                                                int subComando,
                                                [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                                [MarshalAs(UnmanagedType.LPStr)] string cnpj,
                                                int cUf);

        /// <summary>
        /// certificado goes out as one ANSI string, and nothing here checks its size before the
        /// call.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(int numeroSessao,
                                                                    [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                                                    [MarshalAs(UnmanagedType.LPStr)] string certificado);

        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _enviarDadosVenda(int numeroSessao,
                                                       [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                                       [MarshalAs(UnmanagedType.LPStr)] string dadosVenda);

        /// <summary>
        /// chave and dadosCancelamento follow the activation code in this order. The wrapper must
        /// keep that order because marshaling is positional.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _cancelarUltimaVenda(int numeroSessao,
                                                          [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                                          [MarshalAs(UnmanagedType.LPStr)] string chave,
                                                          [MarshalAs(UnmanagedType.LPStr)] string dadosCancelamento);

        /// <summary>
        /// The only import with no activation code; the session number is its sole argument.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarSAT(int numeroSessao);

        [DllImport(NomeDll, EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _testeFimAFim(int numeroSessao,
                                                   [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                                   [MarshalAs(UnmanagedType.LPStr)] string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarStatusOperacional(int numeroSessao,
                                                                 [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _configurarInterfaceDeRede(int numeroSessao,
                                                                [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                                                [MarshalAs(UnmanagedType.LPStr)] string dadosConfiguracao);

        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _associarAssinatura(int numeroSessao,
                                                         [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                                         [MarshalAs(UnmanagedType.LPStr)] string cnpjValue,
                                                         [MarshalAs(UnmanagedType.LPStr)] string assinaturaCnpjs);

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _atualizarSoftwareSAT(int numeroSessao,
                                                           [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _extrairLogs(int numeroSessao,
                                                  [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _bloquearSAT(int numeroSessao,
                                                  [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _desbloquearSAT(int numeroSessao,
                                                     [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        /// <summary>
        /// Empty and private, so instances come only from Criar and have nothing to initialise.
        /// </summary>
        private TancaDeclaracoes()
        {
        }

        /// <summary>
        /// A new object on every call. Because the class holds no fields, creating many of them
        /// costs nothing beyond the allocation.
        /// </summary>
        public static TancaDeclaracoes Criar()
        {
            return new TancaDeclaracoes();
        }

        /// <summary>
        /// subComando and cUf are forwarded as plain ints with no range check; the native side
        /// decides which values are valid.
        /// </summary>
        public IntPtr AtivarSat(int numeroSessao,
                                int subComando,
                                string codigoDeAtivacao,
                                string cnpj,
                                int cUf)
        {
            return _ativarSAT(numeroSessao, subComando, codigoDeAtivacao, cnpj, cUf);
        }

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
        /// cnpj and assinaturaCnpjs are forwarded as given, with no format or length check here.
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
        /// Blocking and unblocking use separate entry points with identical shapes. Nothing in this
        /// class tracks whether the device is currently blocked.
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

        public IntPtr ConfigurarInterfaceDeRede(int numeroSessao,
                                                string codigoAtivacao,
                                                string dadosConfiguracao)
        {
            return _configurarInterfaceDeRede(numeroSessao, codigoAtivacao, dadosConfiguracao);
        }

        /// <summary>
        /// Same argument shape as EnviarDadosVenda, bound to a different entry point.
        /// </summary>
        public IntPtr TesteFimAFim(int numeroSessao,
                                   string codigoAtivacao,
                                   string dadosVenda)
        {
            return _testeFimAFim(numeroSessao, codigoAtivacao, dadosVenda);
        }

        /// <summary>
        /// xml is sent exactly as given; no parsing or validation happens here.
        /// </summary>
        public IntPtr EnviarDadosVenda(int numeroSessao,
                                       string codigoAtivacao,
                                       string xml)
        {
            return _enviarDadosVenda(numeroSessao, codigoAtivacao, xml);
        }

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
        /// Declared without MarshalAs, unlike the imports above, but the default ANSI marshaling
        /// gives the same string form.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "TrocarCodigoDeAtivacao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _trocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo);

        /// <summary>
        /// confirmacaoNovoCodigo reaches the native confNovoCodigo parameter. opcao is forwarded
        /// unchecked, and nothing here compares the new code with its confirmation.
        /// </summary>
        public IntPtr TrocarCodigoDeAtivacao(int numeroSessao, string codigoAtivacao, int opcao, string novoCodigo, string confirmacaoNovoCodigo)
        {
            return _trocarCodigoDeAtivacao(numeroSessao, codigoAtivacao, opcao, novoCodigo, confirmacaoNovoCodigo);
        }

        [DllImport(NomeDll, EntryPoint = "ConsultarNumeroSessao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        /// <summary>
        /// numeroSessao labels this call, while numeroSessaoConsultado names the session being
        /// asked about. The two are independent and are not compared here.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }


        /// <summary>
        /// Get-only constants, unlike the settable defaults in SwedaDeclaracoes, so no test
        /// configuration can change them.
        /// </summary>
        public string SignAc
        {
            get { return "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT"; }
        }

        public string CnpjFabricante
        {
            get { return "16716114000172"; }
        }

        /// <summary>
        /// This value differs from the default in SwedaDeclaracoes and the constant in
        /// UranoDeclaracoes; the other three identification values match theirs.
        /// </summary>
        public string IeEmitente
        {
            get { return "149626224113"; }
        }

        public string CnpjEmitente
        {
            get { return "08723218000186"; }
        }
    }
}
