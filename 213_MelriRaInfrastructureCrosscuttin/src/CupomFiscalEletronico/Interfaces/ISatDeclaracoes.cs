/*
 * Low-level SAT entry points, one per device command. Each takes a session number first and
 * returns a native pointer to the raw response, the same type the ComRetorno overloads on the
 * result types accept. Every command except ConsultarSat also needs an activation code. Because it
 * extends the test-data contract, an implementation must also supply those test strings.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.Int32;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatDeclaracoes : ISatDadosTeste
    {
        IntPtr AtivarSat(int numeroSessao,int subComando, string codigoDeAtivacao, string cnpj, int cUf);
        IntPtr ComunicarCertificadoIcpBrasil(int numeroSessao, string codigoAtivacao, string certificado);
        IntPtr ConsultarSat(int numeroSessao);
        IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoAtivacao);
        IntPtr AssociarAssinatura(int numeroSessao, string codigoAtivacao, string cnpj, string assinaturaCnpjs);
        IntPtr AtualizarSoftwareSat(int numeroSessao, string codigoAtivacao);
        IntPtr BloquearSat(int numeroSessao, string codigoAtivacao);
        IntPtr DesbloquearSat(int numeroSessao, string codigoAtivacao);
        IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoAtivacao, string dadosConfiguracao);
        IntPtr TesteFimAFim(int numeroSessao, string codigoAtivacao, string dadosVenda);
        IntPtr EnviarDadosVenda(int numeroSessao, string codigoAtivacao, string xml);
        IntPtr CancelarUltimaVenda(int numeroSessao, string codigoAtivacao, string chave, string xml);
        IntPtr ExtrairLogs(int numeroSessao, string codigoAtivacao);
        /// <summary>
        /// Takes the new code twice, matching NovoCodigo and CofirmacaoNovoCodigo on the input
        /// type, and the option as a plain int, whereas the input type uses OpcaoCodigoAtivacaoSat
        /// with values 1 or 2.
        /// </summary>
        IntPtr TrocarCodigoDeAtivacao(int numeroSessao, string codigoAtivacao, int opcao, string novoCodigo, string confirmacaoNovoCodigo);
        IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoAtivacao, int numeroSessaoConsultado);
    }
}
