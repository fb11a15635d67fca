/*
 * Wraps the native library DLLSAT.dll behind ISatDeclaracoes and ISatDadosTeste. Each public
 * method is paired with one extern import and returns the library's IntPtr untouched for the
 * caller to interpret. Objects are built only through Criar(), since the constructor is private
 * and does nothing else. The test properties are fixed literals with no setters and no outside
 * source, and the layout version is a constant, so instances hold no state and any two are
 * interchangeable.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Elgin
{

    public class ElginDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {

        /// <summary>
        /// Same file name as in DimepDeclaracoes. The runtime loads it on the first extern call,
        /// and a missing file or export shows up there as an exception.
        /// </summary>
        private const string NomeDll = "DLLSAT.dll";

        /// <summary>
        /// These thirteen imports omit CallingConvention and CharSet, so they get the DllImport
        /// defaults: Winapi, which is StdCall on Windows, and Ansi strings.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT")]
        private static extern IntPtr _ativarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string cnpj, int cUf);

        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL")]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(int numeroSessao, string codigoDeAtivacao, string certificado);

        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda")]
        private static extern IntPtr _enviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda")]
        private static extern IntPtr _cancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento);

        [DllImport(NomeDll, EntryPoint = "ConsultarSAT")]
        private static extern IntPtr _consultarSAT(int numeroSessao);

        [DllImport(NomeDll, EntryPoint = "TesteFimAFim")]
        private static extern IntPtr _testeFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional")]
        private static extern IntPtr _consultarStatusOperacional(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede")]
        private static extern IntPtr _configurarInterfaceDeRede(int numeroSessao, string codigoDeAtivacao, string dadosConfiguracao);

        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura")]
        private static extern IntPtr _associarAssinatura(int numeroSessao, string codigoDeAtivacao, string cnpjValue, string assinaturaCnpjs);

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT")]
        private static extern IntPtr _atualizarSoftwareSAT(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs")]
        private static extern IntPtr _extrairLogs(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "BloquearSAT")]
        private static extern IntPtr _bloquearSAT(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT")]
        private static extern IntPtr _desbloquearSAT(int numeroSessao, string codigoDeAtivacao);

        /// <summary>
        /// Private and empty. Unlike the DimepDeclaracoes constructor, it reads no test
        /// configuration.
        /// </summary>
        private ElginDeclaracoes()
        {
        }

        /// <summary>
        /// Returns a new instance on every call. Because instances hold no state, callers may keep
        /// one and reuse it.
        /// </summary>
        public static ElginDeclaracoes Criar() { return new ElginDeclaracoes(); }

        #region Propriedades

        /// <summary>
        /// Reports ZeroZeroSeis, the same layout version as DimepDeclaracoes.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml
        {
            get { return VersaoLayoutXml.ZeroZeroSeis; }
        }

        #endregion

        #region Função de leitura de Informações e ativação

        /// <summary>
        /// Forwards the arguments in order to _ativarSAT and returns the pointer as received. Every
        /// public method in this class works the same way with its matching import.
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

        /// <summary>
        /// dadosConfiguracao goes to the library as a single string, and no content checks are made
        /// here.
        /// </summary>
        public IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoAtivacao, string dadosConfiguracao)
        {
            return _configurarInterfaceDeRede(numeroSessao, codigoAtivacao, dadosConfiguracao);
        }

        #endregion

        #region Funções de envio de vendas e manipulação de ambientes

        public IntPtr TesteFimAFim(int numeroSessao, string codigoAtivacao, string dadosVenda)
        {
            return _testeFimAFim(numeroSessao, codigoAtivacao, dadosVenda);
        }

        /// <summary>
        /// The sale XML is passed through exactly as given; this class neither builds nor checks
        /// it.
        /// </summary>
        public IntPtr EnviarDadosVenda(int numeroSessao, string codigoAtivacao, string xml)
        {
            return _enviarDadosVenda(numeroSessao, codigoAtivacao, xml);
        }

        /// <summary>
        /// chave and xml are forwarded untouched, and the import names the xml argument
        /// dadosCancelamento.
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
        /// Unlike the imports at the top, this one and _consultarNumeroSessao state StdCall
        /// explicitly, which on Windows matches the default the others get.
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
        /// Sends both session numbers as plain ints: the first tags this call, and the second is
        /// the session being queried.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        #endregion

        /// <summary>
        /// Get-only literals, so they cannot change at run time, and any other value needs a code
        /// change.
        /// </summary>
        public string SignAc
        {
            get { return "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT"; }
        }

        /// <summary>
        /// CnpjFabricante and CnpjEmitente return the same literal.
        /// </summary>
        public string CnpjFabricante
        {
            get { return "14200166000166"; }
        }

        public string CnpjEmitente
        {
            get { return "14200166000166"; }
        }

        /// <summary>
        /// Returned as a fixed twelve-character string.
        /// </summary>
        public string IeEmitente
        {
            get { return "111111111111"; }
        }
    }
}
