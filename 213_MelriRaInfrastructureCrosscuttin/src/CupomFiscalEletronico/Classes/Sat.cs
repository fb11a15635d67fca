using System;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    /// <summary>
    /// Wraps the device library behind ISat. Instances are built with Criar, then ComCodigoAtivacao
    /// and ComSatDeclaracoes, and each of these returns a new instance that carries both values.
    /// </summary>
    public class Sat : ISat
    {
        private string _codigoAtivacao;
        private ISatDeclaracoes _satDeclaracoes;

        private Sat() { }

        /// <summary>
        /// When a library is given, the constructor queries the device's operational status right
        /// away, so building the instance needs a working device and a valid activation code.
        /// </summary>
        private Sat(string codigoAtivacao, ISatDeclaracoes satDeclaracoes)
        {
            _codigoAtivacao = codigoAtivacao;
            _satDeclaracoes = satDeclaracoes;

            if (_satDeclaracoes != null)
                this.VersaoLayoutXml = ConsultarStatusOperacional(new SatStatusOperacional()).StatusSat.VersaoLayout;
        }

        public static ISat Criar()
        {
            return new Sat();
        }

        /// <summary>
        /// This also stores the code on the current instance, but callers should use the returned
        /// instance, because only that one has VersaoLayoutXml loaded.
        /// </summary>
        public ISat ComCodigoAtivacao(string codigoAtivacao)
        {
            _codigoAtivacao = codigoAtivacao;
            return new Sat(_codigoAtivacao, _satDeclaracoes);
        }

        /// <summary>
        /// The order matters: if the activation code is set after the library, the status query in
        /// the constructor runs with a null code.
        /// </summary>
        public ISat ComSatDeclaracoes(ISatDeclaracoes satDeclaracoes)
        {
            _satDeclaracoes = satDeclaracoes;
            return new Sat(_codigoAtivacao, _satDeclaracoes);
        }

        #region Implementação de ISat

        #region Propriedades de ISat

        /// <summary>
        /// Versao do Layout do Xml
        /// </summary>
        public VersaoLayoutXml VersaoLayoutXml { get; }

        /// <summary>
        /// Implementação dat DLL.
        /// </summary>
        public ISatDadosTeste SatDeclaracoes => _satDeclaracoes;

        #endregion

        #region Métodos de ISat

        /// <summary>
        /// Função utilizada para ativar o equipamento após o fabricante inserir o certificado digital do equipamento (Função:AtivarSAT).
        /// </summary>
        public ISatAtivarSatRetorno AtivarSat(ISatAtivar ativarSat)
        {
            // The certificate type enum is passed to the library as its integer value.
            var retorno = _satDeclaracoes.AtivarSat(ativarSat.NumeroSessao, (int) ativarSat.TipoCertificado, _codigoAtivacao, ativarSat.Cnpj, ativarSat.CodigoUf);
            return SatAtivarSatRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Função utilizada para comunicar o AC ICP Brasil para autorizar a comunicação e envio do CF-e com o Sefaz (Função:ComunicarCertificadoICPBRASIL).
        /// </summary>
        public ISatCertificadoDigitalIcpBrasilRetorno ComunicarCertificadoIcpBrasil(ISatCertificadoDigitalIcpBrasil certificadoDigitalIcpBrasil)
        {
            var retorno = _satDeclaracoes.ComunicarCertificadoIcpBrasil(certificadoDigitalIcpBrasil.NumeroSessao, _codigoAtivacao, certificadoDigitalIcpBrasil.Certificado);
            return SatCertificadoDigitalIcpBrasilRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// .Função utilizada para consultar o status do SAT-CFe em funcionamento no aplicativo comercial para testes da plataforma de homologação de desenvolvimento (Função:ConsultarSAT).
        /// </summary>
        /// <param name="numeroSessao">Número de Sessão.</param>
        public ISatConsultarSatRetorno ConsultarSat(ISatNumeroSessao numeroSessao)
        {
            var retorno = _satDeclaracoes.ConsultarSat(numeroSessao.NumeroSessao);
            return SatConsultarSatRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Consultar o status operacional do equipamento SAT.
        /// </summary>
        public ISatStatusOperacionalRetorno ConsultarStatusOperacional(ISatStatusOperacional statusOperacional)
        {
            var retorno = _satDeclaracoes.ConsultarStatusOperacional(statusOperacional.NumeroSessao, _codigoAtivacao);
            return SatStatusOperacionalRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// . Associar a assinatura SEFAZ/Aplicativo Comercial (Função:AssociarAssinatura)
        /// </summary>
        public ISatAssociarAssinaturaRetorno AssociarAssinatura(ISatAssociarAssinatura associarAssinatura)
        {
            var retorno = _satDeclaracoes.AssociarAssinatura(associarAssinatura.NumeroSessao, _codigoAtivacao, associarAssinatura.CnpjValue, associarAssinatura.AssinaturaCnpjs);
            return SatAssociarAssinaturaRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Atualizar o aplicativo armazenado no equipamento SAT, operação necessárias após ser realizado a substituição da DLL do fisco (Função:AtualizarSoftwareSAT)
        /// </summary>
        public ISatAtualizarSoftwareSatRetorno AtualizarSoftwareSat(ISatAtualizarSoftwareSat atualizarSoftwareSat)
        {
            var retorno = _satDeclaracoes.AtualizarSoftwareSat(atualizarSoftwareSat.NumeroSessao, _codigoAtivacao);
            return SatAtualizarSoftwareSatRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Bloquear a operação de comercialização do equipamento SAT (Função:BloquearSAT)
        /// </summary>
        public ISatBloquearSatRetorno BloquearSat(ISatBloquearSat bloquearSat)
        {
            var retorno = _satDeclaracoes.BloquearSat(bloquearSat.NumeroSessao, _codigoAtivacao);
            return SatBloquearSatRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Desbloquear a operação de comercialização do equipamento SAT (Função:DesbloquearSAT).
        /// </summary>
        public ISatDesbloquearSatRetorno DesbloquearSat(ISatDesbloquearSat desbloquearSat)
        {
            var retorno = _satDeclaracoes.DesbloquearSat(desbloquearSat.NumeroSessao, _codigoAtivacao);
            return SatDesbloquearSatRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Configurar a interface de rede.
        /// </summary>
        public ISatConfigurarInterfaceRedeRetorno ConfigurarInterfaceDeRede(ISatConfigurarInterfaceRede configurarInterfaceRede)
        {
            var retorno = _satDeclaracoes.ConfigurarInterfaceDeRede(configurarInterfaceRede.NumeroSessao, _codigoAtivacao, configurarInterfaceRede.DadosConfiguracao);
            return SatConfigurarInterfaceRedeRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Efetuar o teste fim-a-fim.
        /// </summary>
        public ISatTesteFimAFimRetorno TesteFimAFim(ISatTesteFimAFim testeFimAFim)
        {
            var retorno = _satDeclaracoes.TesteFimAFim(testeFimAFim.NumeroSessao, _codigoAtivacao, testeFimAFim.DadosVenda);
            return SatTesteFimAFimRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Efetuar as operações da venda.
        /// </summary>
        public ISatEnviarDadosVendaRetorno EnviarDadosVenda(ISatEnviarDadosVenda enviarDadosVenda, bool isMfe)
        {
            // The XML is built before anything is sent, and the temporary copy is written before
            // the device call, so a copy exists even when the send fails.
            var cfeXml = CupomFiscalEletronico.CFeProjections.Morfar(enviarDadosVenda.CFe, SatDeclaracoes, VersaoLayoutXml, isMfe);
            // Failures while writing the temporary copy are swallowed inside this helper, so they
            // never stop the sale.
            GerarArquivoTemporarioDadosVenda(cfeXml, enviarDadosVenda.CFe);

            var retorno = _satDeclaracoes.EnviarDadosVenda(enviarDadosVenda.NumeroSessao, _codigoAtivacao, cfeXml);
            return SatEnviarDadosVendaRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Cancelar a última venda efetuada para a SEFAZ.
        /// </summary>
        public ISatCancelarUltimaVendaRetorno CancelarUltimaVenda(ISatCancelarUltimaVenda cancelarUltimaVenda)
        {
            // Cancellations always pass false for the isMfe flag, unlike sales, which pass the
            // caller's value.
            var cfeCancXml = CupomFiscalEletronico.CFeCancProjections.Morfar(cancelarUltimaVenda.CFeCanc, SatDeclaracoes, VersaoLayoutXml, false);

            var retorno = _satDeclaracoes.CancelarUltimaVenda(cancelarUltimaVenda.NumeroSessao, _codigoAtivacao, cancelarUltimaVenda.CFeCanc.ChaveAcesso, cfeCancXml);
            return SatCancelarUltimaVendaRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Função utilizada para extrair os logs do equipamento SAT-CFE (Função:ExtrairLogs).
        /// </summary>
        public ISatExtrairLogsRetorno ExtrairLogs(ISatExtrairLogs extrairLogs)
        {
            var retorno = _satDeclaracoes.ExtrairLogs(extrairLogs.NumeroSessao, _codigoAtivacao);
            return SatExtrairLogsRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Trocar o código de ativação do equipamento SAT (Função:TrocarCodigoDeAtivacao); the
        /// request carries the code in use, regular or emergency as its option says.
        /// </summary>
        public ISatTrocarCodigoDeAtivacaoRetorno TrocarCodigoDeAtivacao(ISatTrocarCodigoDeAtivacao trocarCodigoDeAtivacao)
        {
            var retorno = _satDeclaracoes.TrocarCodigoDeAtivacao(trocarCodigoDeAtivacao.NumeroSessao, trocarCodigoDeAtivacao.CodigoDeAtivacao,
                (int)trocarCodigoDeAtivacao.OpcaoCodigoAtivacao, trocarCodigoDeAtivacao.NovoCodigo, trocarCodigoDeAtivacao.CofirmacaoNovoCodigo);
            return SatTrocarCodigoDeAtivacaoRetorno.Criar().ComRetorno(retorno);
        }

        /// <summary>
        /// Consultar o resultado de uma sessão anterior (Função:ConsultarNumeroSessao).
        /// </summary>
        public ISatConsultarNumeroSessaoRetorno ConsultarNumeroSessao(ISatConsultarNumeroSessao consultarNumeroSessao)
        {
            var retorno = _satDeclaracoes.ConsultarNumeroSessao(consultarNumeroSessao.NumeroSessao, consultarNumeroSessao.CodigoDeAtivacao,
                consultarNumeroSessao.NumeroSessaoConsultado);
            return SatConsultarNumeroSessaoRetorno.Criar().ComRetorno(retorno);
        }

        #endregion

        #endregion

        /// <summary>
        /// The folder sits under the application base directory, for example bin\CFe, and the per
        /// company folders go inside it.
        /// </summary>
        public string Diretorio => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CFe");

        /// <summary>
        /// Any exception from the file or folder work is ignored on purpose, because the copy is
        /// only auxiliary to the sale.
        /// </summary>
        private void GerarArquivoTemporarioDadosVenda(string cfeXml, CupomFiscalEletronico.CFeDto cFe)
        {
            try
            {
                GerarArquivoTemporario(cfeXml, cFe);
            }
            catch
            { }
        }

        private void GerarArquivoTemporario(string cfeXml, CupomFiscalEletronico.CFeDto objeto)
        {
            // The folder path already ends in a backslash, so the name is simply appended. Each
            // sale overwrites the same CFe-temp.xml for that company.
            var path = string.Format(@"{0}{1}", ObterPastaTemporarios(objeto.CnpjEmitente), "CFe-temp.xml");
            HelperXml.CriarArquivoXml(cfeXml, path);
        }

        private string ObterPastaTemporarios(string cnpjEmitente)
        {
            // The company's CNPJ is stripped of characters by the helper before it is used as a
            // folder name, for example Diretorio\<cnpj>\Temp\.
            var path = string.Format(@"{0}\{1}\Temp\", Diretorio, cnpjEmitente.RemoveCaracteresAlfanumerico());

            // CreateDirectory also creates any missing parent folders, including CFe itself.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return path;
        }
    }
}
