/*
 * Binds the native library DLLSAT.dll through P/Invoke and exposes it as ISatDeclaracoes, with
 * ISatDadosTeste values for test runs. Each public method forwards its arguments unchanged to one
 * extern entry point and returns the raw IntPtr the library gives back, so reading that result is
 * the caller's job. Instances come only from Criar(), because the constructor is private. That
 * constructor loads test settings from SatTesteUtil and keeps the built-in defaults if loading
 * throws. The four settable test properties are the only state an instance holds.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Testes;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Dimep
{

    public class DimepDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {

        /// <summary>
        /// The runtime resolves this file on the first extern call, not when the object is built. A
        /// missing DLL shows up then as DllNotFoundException, and a missing export as
        /// EntryPointNotFoundException.
        /// </summary>
        private const string NomeDll = "DLLSAT.dll";

        /// <summary>
        /// Every import here states StdCall and sets no CharSet, so strings are marshalled with the
        /// DllImport default, Ansi, as null-terminated byte strings. The convention must match how
        /// the library exports these functions.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _ativarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string cnpj, int cUf);

        [DllImport(NomeDll, EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _comunicarCertificadoICPBRASIL(int numeroSessao, string codigoDeAtivacao, string certificado);

        [DllImport(NomeDll, EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _enviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _cancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento);

        [DllImport(NomeDll, EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarSAT(int numeroSessao);

        [DllImport(NomeDll, EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _testeFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport(NomeDll, EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _consultarStatusOperacional(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _configurarInterfaceDeRede(int numeroSessao, string codigoDeAtivacao, string dadosConfiguracao);

        [DllImport(NomeDll, EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _associarAssinatura(int numeroSessao, string codigoDeAtivacao, string cnpjValue, string assinaturaCnpjs);

        [DllImport(NomeDll, EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _atualizarSoftwareSAT(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _extrairLogs(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _bloquearSAT(int numeroSessao, string codigoDeAtivacao);

        [DllImport(NomeDll, EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _desbloquearSAT(int numeroSessao, string codigoDeAtivacao);

        #region ISatDadosTeste Members

        /// <summary>
        /// These are default test values that stay in force when LerXmlConfiguracaoTestes fails.
        /// Unlike ElginDeclaracoes and EpsonDeclaracoes, they can be overwritten later through the
        /// setters.
        /// </summary>
        public string SignAc { get; set; } = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";

        public string CnpjFabricante { get; set; } = "61099008000141";

        public string CnpjEmitente { get; set; } = "16716114000172";

        public string IeEmitente { get; set; } = "111111111111";

        #endregion

        /// <summary>
        /// Private, so Criar() is the only way in. It runs the test-settings load on every
        /// construction, so each new instance rereads them.
        /// </summary>
        private DimepDeclaracoes()
        {
            LerXmlConfiguracaoTestes();
        }

        public static DimepDeclaracoes Criar() { return new DimepDeclaracoes(); }

        #region Propriedades

        /// <summary>
        /// Fixed at ZeroZeroSeis. It depends neither on the device nor on the loaded test settings.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml
        {
            get { return VersaoLayoutXml.ZeroZeroSeis; }
        }

        #endregion

        #region Função de leitura de Informações e ativação

        /// <summary>
        /// Thin pass-through: arguments reach _ativarSAT in the same order, and the returned IntPtr
        /// is not read, checked or freed here. Every public method below follows this pattern with
        /// its own entry point.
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

        public IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoAtivacao, string dadosConfiguracao)
        {
            return _configurarInterfaceDeRede(numeroSessao, codigoAtivacao, dadosConfiguracao);
        }

        #endregion

        #region Funções de envio de vendas e manipulação de ambientes

        /// <summary>
        /// The sale data travels as one string argument. Nothing here builds, validates or encodes
        /// it beyond the default marshalling.
        /// </summary>
        public IntPtr TesteFimAFim(int numeroSessao, string codigoAtivacao, string dadosVenda)
        {
            return _testeFimAFim(numeroSessao, codigoAtivacao, dadosVenda);
        }

        public IntPtr EnviarDadosVenda(int numeroSessao, string codigoAtivacao, string xml)
        {
            return _enviarDadosVenda(numeroSessao, codigoAtivacao, xml);
        }

        /// <summary>
        /// chave and xml go to the native call unchanged, and the import names the xml argument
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
        /// Declared beside its wrapper instead of with the imports above, but built the same way:
        /// StdCall with default string marshalling.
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
        /// numeroSessao is the session number of this call, while numeroSessaoConsultado is the one
        /// being looked up. Both go to the native function as plain ints.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        #endregion

        /// <summary>
        /// Copies four values from SatTesteUtil.ObterInformacoesDeTeste() over the defaults, with
        /// CnpjFabricante taking CnpjSoftwareHouse. If the call throws, or returns null so that the
        /// first property read throws, the empty catch leaves every default untouched and
        /// construction still succeeds.
        /// </summary>
        private void LerXmlConfiguracaoTestes()
        {
            try
            {
                var sat = SatTesteUtil.ObterInformacoesDeTeste();
                SignAc = sat.SignAc;
                CnpjFabricante = sat.CnpjSoftwareHouse;
                CnpjEmitente = sat.CnpjEmitente;
                IeEmitente = sat.IeEmitente;
            }
            catch (Exception)
            {
            }
        }
    }
}
