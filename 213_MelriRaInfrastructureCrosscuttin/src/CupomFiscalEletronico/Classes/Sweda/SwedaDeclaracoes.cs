/*
 * Binds the exports of the native SATDLL.dll and exposes them through ISatDeclaracoes, plus the
 * identification values ISatDadosTeste reads. Each public call method passes its arguments, in the
 * same order, to a private static extern and returns the native IntPtr unchanged. Reading the text
 * or data behind that pointer is left to the caller. Instances come only from Criar, whose private
 * constructor first loads test settings and keeps the built-in defaults if that load throws. The
 * library is loaded on the first native call, not on construction, so a missing DLL is reported
 * there.
 */
using System;
using System.Runtime.InteropServices;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Testes;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Sweda
{
    public class SwedaDeclaracoes : ISatDeclaracoes, ISatDadosTeste
    {
        /// <summary>
        /// The platform loader resolves this name on the first extern call. If it cannot find the
        /// file, that call throws DllNotFoundException; Criar does not.
        /// </summary>
        private const string NomeDll = "SATDLL.dll";

        /// <summary>
        /// Every import here uses StdCall and sets no CharSet, so strings go out with the default
        /// ANSI marshaling and a null string arrives as a null pointer. Marshaling is positional,
        /// so parameter order must match the native export exactly.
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
        /// The only import without an activation code; the session number is its sole argument.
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
        /// Defaults that stay in place when LerXmlConfiguracaoTestes fails. These properties have
        /// public setters, so any caller can also replace them after construction.
        /// </summary>
        public string SignAc { get; set; } = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";

        public string CnpjFabricante { get; set; } = "16716114000172";

        public string CnpjEmitente { get; set; } = "08723218000186";

        public string IeEmitente { get; set; } = "111111111111";

        /// <summary>
        /// Private so Criar is the only way to get an instance. The test settings are read here,
        /// before the object is handed out.
        /// </summary>
        private SwedaDeclaracoes()
        {
            LerXmlConfiguracaoTestes();
        }

        /// <summary>
        /// Returns a new instance on every call, so every call also repeats the test-settings read.
        /// </summary>
        public static SwedaDeclaracoes Criar()
        {
            return new SwedaDeclaracoes();
        }

        /// <summary>
        /// A fixed layout version that test settings cannot change.
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml
        {
            get { return VersaoLayoutXml.ZeroZeroSeis; }
        }

        /// <summary>
        /// subComando and cUf are passed through as plain ints with no range check; the native side
        /// decides which values it accepts.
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
        /// certificado goes out as one ANSI string, and nothing here checks its size or content.
        /// </summary>
        public IntPtr ComunicarCertificadoIcpBrasil(int numeroSessao,
                                                    string codigoAtivacao,
                                                    string certificado)
        {
            return _comunicarCertificadoICPBRASIL(numeroSessao, codigoAtivacao, certificado);
        }

        /// <summary>
        /// Works without an activation code, but the session number must still be supplied.
        /// </summary>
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
        /// cnpj and assinaturaCnpjs are forwarded as given, with no format or length check before
        /// the native call.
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
        /// Declared beside its wrapper rather than with the imports above, but bound the same way:
        /// StdCall with default string marshaling.
        /// </summary>
        [DllImport(NomeDll, EntryPoint = "TrocarCodigoDeAtivacao", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr _trocarCodigoDeAtivacao(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo);

        /// <summary>
        /// confirmacaoNovoCodigo feeds the native confNovoCodigo parameter. opcao is forwarded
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
        /// queried. They are separate values and are never compared here.
        /// </summary>
        public IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado)
        {
            return _consultarNumeroSessao(numeroSessao, codigoAtivacao, numeroSessaoConsultado);
        }

        /// <summary>
        /// Copies four values from SatTesteUtil in a fixed order. If informacoesTeste is null, the
        /// first assignment throws and every default stays. If a later read throws, the fields
        /// already assigned keep their new values and the rest keep their defaults.
        /// </summary>
        private void LerXmlConfiguracaoTestes()
        {
            try
            {
                var informacoesTeste = SatTesteUtil.ObterInformacoesDeTeste();

                SignAc = informacoesTeste.SignAc;
                // The manufacturer CNPJ comes from CnpjSoftwareHouse, not from a property of the
                // same name.
                CnpjFabricante = informacoesTeste.CnpjSoftwareHouse;
                CnpjEmitente = informacoesTeste.CnpjEmitente;
                IeEmitente = informacoesTeste.IeEmitente;

            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
