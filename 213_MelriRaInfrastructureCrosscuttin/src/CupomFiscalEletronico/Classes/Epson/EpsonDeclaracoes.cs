/*
 * Exposes the native library SAT-A10.dll through ISatDeclaracoes and ISatDadosTeste. Each public
 * method is paired with one StdCall import and hands back the IntPtr it returns without reading
 * it. It differs from the DLLSAT.dll wrappers in three ways: the file name, a layout version of
 * ZeroZeroSete, and explicit MarshalAs(LPStr) on the string parameters of most imports. Creation
 * goes through Criar(), since the constructor is private, and the test properties are fixed
 * literals, so instances carry no state.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Epson
{

    public class EpsonDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {

        /// <summary>
        /// Looked up and loaded on the first extern call; if it cannot be found, that call throws
        /// DllNotFoundException.
        /// </summary>
        private const string NomeDll = "SAT-A10.dll";

        /// <summary>
        /// LPStr marshals each string as a null-terminated single-byte ANSI string. Stating it per
        /// parameter fixes that form without relying on the CharSet default.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _ativarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)]string cnpj, int cUf);

        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)]string certificado);

        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _enviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)]string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _cancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)]string chave, [MarshalAs(UnmanagedType.LPStr)]string dadosCancelamento);

        [DllImport(NomeDll, EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarSAT(int numeroSessao);

        [DllImport(NomeDll, EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _testeFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)]string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _configurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)]string dadosConfiguracao);

        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _associarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.LPStr)]string cnpjValue, [MarshalAs(UnmanagedType.LPStr)]string assinaturaCnpjs);

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _atualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _extrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _bloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _desbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.LPStr)]string codigoDeAtivacao);

        /// <summary>
        /// Private and empty, so Criar() is the only way to get an instance and construction does
        /// no I/O.
        /// </summary>
        private EpsonDeclaracoes()
        {
        }

        /// <summary>
        /// Each call returns a new object, and since none of them hold state, one can be shared.
        /// </summary>
        public static EpsonDeclaracoes Criar()
        {
            return new EpsonDeclaracoes();
        }

        #region Propriedades

        /// <summary>
        /// Constant ZeroZeroSete, unlike the ZeroZeroSeis returned by DimepDeclaracoes and
        /// ElginDeclaracoes.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml

        {
            get { return VersaoLayoutXml.ZeroZeroSete; }
        }

        #endregion

        #region Função de leitura de Informações e ativação

        /// <summary>
        /// Passes the arguments straight to _ativarSAT, where the LPStr attributes convert the two
        /// strings. The IntPtr result is returned unread and unreleased, and the remaining public
        /// methods follow the same pattern.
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

        #endregion

        #region Funções Opcionais

        /// <summary>
        /// cnpj reaches the import's cnpjValue parameter and assinaturaCnpjs follows it; both are
        /// marshalled as LPStr.
        /// </summary>
        public IntPtr AssociarAssinatura(int numeroSessao, string codigoAtivacao, string cnpj, string assinaturaCnpjs)
        {
            return _associarAssinatura(numeroSessao, codigoAtivacao, cnpj, assinaturaCnpjs);
        }

        public IntPtr AtualizarSoftwareSat(int numeroSessao, string codigoAtivacao)
        {
            return _atualizarSoftwareSAT(numeroSessao, codigoAtivacao);
        }

        /// <summary>
        /// BloquearSat and DesbloquearSat send only the session number and the activation code.
        /// </summary>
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

        #endregion

        #region Funções de envio de vendas e manipulação de ambientes

        /// <summary>
        /// Takes sale data like EnviarDadosVenda and passes it the same way, with both strings
        /// marshalled as LPStr.
        /// </summary>
        public IntPtr TesteFimAFim(int numeroSessao, string codigoAtivacao, string dadosVenda)
        {
            return _testeFimAFim(numeroSessao, codigoAtivacao, dadosVenda);
        }

        /// <summary>
        /// The sale XML is forwarded as one LPStr string, and no building, checking or encoding is
        /// done here.
        /// </summary>
        public IntPtr EnviarDadosVenda(int numeroSessao, string codigoAtivacao, string xml)
        {
            return _enviarDadosVenda(numeroSessao, codigoAtivacao, xml);
        }

        /// <summary>
        /// chave and xml keep their order; on the native side, xml fills the dadosCancelamento
        /// parameter.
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
        /// This import and _consultarNumeroSessao carry no MarshalAs, so their strings take the
        /// DllImport default CharSet, Ansi, which gives the same single-byte form as LPStr.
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
        /// Sends the caller's session number and the session being queried as two separate ints.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        #endregion

        /// <summary>
        /// Read-only literals that return the same value on every call; no configuration can change
        /// them.
        /// </summary>
        public string SignAc

        {
            get { return "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT"; }
        }

        /// <summary>
        /// Same digits as the CnpjEmitente default in DimepDeclaracoes.
        /// </summary>
        public string CnpjFabricante

        {
            get { return "16716114000172"; }
        }

        /// <summary>
        /// Differs from CnpjFabricante, unlike ElginDeclaracoes, where both return one literal.
        /// </summary>
        public string CnpjEmitente

        {
            get { return "03654119000176"; }
        }

        /// <summary>
        /// Twelve characters, the same length as the IeEmitente values in the other two declaration
        /// classes.
        /// </summary>
        public string IeEmitente

        {
            get { return "000052619494"; }
        }
    }
}
