/*
 * When a DAV-OS document changes status, this sends a WhatsApp message about it to the document's
 * customer in the background. Notificar starts a task that runs Enviar and logs any exception
 * instead of rethrowing it. Enviar passes through a chain of guards and builds the message from
 * the status's configured template. Each lookup, and the final submission, goes through a remote
 * channel from DadosSistema.GetService().Canal. The submitted request carries the phone number,
 * the text with placeholders filled in, an optional PDF of the document as Base64, and an event
 * key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.CompartilhamentosWhatsApp;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Util;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports.DavOs;

namespace Otus.Infraestrutura.Services
{
    public static class NotificacaoStatusDavOsWhatsAppService
    {
        /// <summary>
        /// Returns at once and never reports the outcome. The task reads movimentacaoDto later on
        /// another thread, so changes the caller makes to that object afterwards may be picked up.
        /// </summary>
        public static void Notificar(MovimentacaoDto movimentacaoDto, int codigoStatusAnterior)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Enviar(movimentacaoDto, codigoStatusAnterior);
                }
                catch (Exception exception)
                {
                    // Failures only leave a log line, so the caller and the user get no sign that
                    // a message was not sent.
                    new GerarLog()
                        .GravarLog(String.Format("Automação de WhatsApp do status do DAV-OS - Erro: {0}",
                            HelperException.GetLastException(exception).Message));
                }
            });
        }

        /// <summary>
        /// Every guard below ends silently: WhatsApp not configured, no movement or a null-object
        /// status, an unchanged status, no config or template reference, an empty template, or no
        /// phone number. Only when all of them pass is a request submitted.
        /// </summary>
        private static void Enviar(MovimentacaoDto movimentacaoDto, int codigoStatusAnterior)
        {
            if (!DadosSistema.WhatsAppConfigurado)
                return;

            // A missing status arrives as a StatusDocumentoAuxiliarOrdemServicoDtoNull instance
            // rather than null, so both forms are checked.
            if (HelperObject.IsNull(movimentacaoDto) ||
                HelperObject.Is<StatusDocumentoAuxiliarOrdemServicoDtoNull>(movimentacaoDto.StatusDocumentoAuxiliarOrdemServico))
                return;

            var codigoStatusAtual = movimentacaoDto.StatusDocumentoAuxiliarOrdemServico
                .TipoStatusDocumentoAuxiliarOrdemServico.Codigo;

            // Saving a document whose status goes from 3 to 3 sends nothing. Only a real change,
            // such as 3 to 4, goes on.
            if (codigoStatusAtual == codigoStatusAnterior)
                return;

            var configuracaoStatus = ObterConfiguracaoStatus(codigoStatusAtual);
            if (HelperObject.IsNull(configuracaoStatus) ||
                HelperString.IsNullOrEmpty(configuracaoStatus.ModeloMensagemWhatsAppReferencia))
                return;

            var modelo = ObterModeloMensagem(configuracaoStatus.ModeloMensagemWhatsAppReferencia);
            if (HelperString.IsNullOrEmpty(modelo))
                return;

            // The customer is reloaded by Id from the person service, so the phone comes from that
            // copy rather than from the movement's embedded Pessoa.
            var pessoaDto = ObterPessoa(movimentacaoDto);
            var telefone = ObterTelefone(pessoaDto);
            if (HelperString.IsNullOrEmpty(telefone))
                return;

            var mensagem = MensagemWhatsAppPlaceholder.Resolver(modelo,
                MontarValores(movimentacaoDto, configuracaoStatus));

            string nomeArquivo = null;
            string base64Arquivo = null;

            // Without this flag, nomeArquivo and base64Arquivo stay null and reach the DTO as
            // empty strings.
            if (configuracaoStatus.EnviarImpressoWhatsApp)
                base64Arquivo = GerarImpresso(movimentacaoDto, out nomeArquivo);

            DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
                .ICompartilhamentoWhatsAppModuleService>(service =>
            {
                service.AdicionarAsync(new CompartilhamentoWhatsAppDto
                {
                    PessoaReferencia = HelperString.ToStringEmptyWhenNull(movimentacaoDto.Pessoa.Id),
                    TipoMensagem = TipoMensagemWhatsApp.DavOs,
                    Telefone = HelperString.ToStringEmptyWhenNull(telefone),
                    Mensagem = HelperString.ToStringEmptyWhenNull(mensagem),
                    CpfCnpjEmitente = HelperString.ToStringEmptyWhenNull(DadosSistema.EmpresaLogada.CpfCnpj),
                    NomeArquivo = HelperString.ToStringEmptyWhenNull(nomeArquivo),
                    Base64Arquivo = HelperString.ToStringEmptyWhenNull(base64Arquivo),
                    TipoMidia = TipoMidiaWhatsApp.Documento,
                    TipoArquivoWhatsApp = TipoArquivoWhatsApp.PDF,
                    ChaveEvento = MontarChaveEvento(movimentacaoDto, codigoStatusAtual)
                });
            });
        }

        /// <summary>
        /// Movement 42 moving to status 5 gives "42:5:" followed by 17 digits of local time down to
        /// milliseconds. Repeated notifications for the same status therefore get distinct keys.
        /// </summary>
        private static string MontarChaveEvento(MovimentacaoDto movimentacaoDto, int codigoStatus)
        {
            return String.Format("{0}:{1}:{2:yyyyMMddHHmmssfff}",
                movimentacaoDto.Id, codigoStatus, DateTime.Now);
        }

        /// <summary>
        /// Fetches the whole list of status configurations on every call and takes the first whose
        /// Codigo matches. It returns null when the list is null or nothing matches.
        /// </summary>
        private static StatusDavOsCadastroDto ObterConfiguracaoStatus(int codigo)
        {
            return HelperIEnumerable.ToListEmptyWhenNull(
                    DadosSistema.GetService()
                        .Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IStatusDavOsCadastroModuleService,
                            IEnumerable<StatusDavOsCadastroDto>>(service => service.Obter()))
                .FirstOrDefault(x => x.Codigo == codigo);
        }

        /// <summary>
        /// Blocks the background thread on the remote task's Result. Both a
        /// MensagemWhatsappModeloDtoNull and a null DTO yield null, which Enviar treats as no
        /// template.
        /// </summary>
        private static string ObterModeloMensagem(string referencia)
        {
            var modelo = DadosSistema.GetService()
                .Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
                    .IMensagemWhatsappModeloModuleService,
                    Task<MensagemWhatsappModeloDto>>(service => service.ObterPorReferencia(referencia))
                .Result;

            return HelperObject.Is<MensagemWhatsappModeloDtoNull>(modelo) ? null : modelo?.Mensagem;
        }

        private static PessoaDto ObterPessoa(MovimentacaoDto movimentacaoDto)
        {
            return DadosSistema.GetService()
                .Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService, PessoaDto>(
                    service => service.ObterPessoaPorId(movimentacaoDto.Pessoa.Id));
        }

        /// <summary>
        /// Tries the WhatsApp phone first, then the first cellphone with a non-empty number, then
        /// the main phone's number. The last of these may itself be null.
        /// </summary>
        private static string ObterTelefone(PessoaDto pessoa)
        {
            if (HelperObject.Is<PessoaDtoNull>(pessoa))
                return null;

            if (!string.IsNullOrEmpty(pessoa.TelefoneWhatsApp?.Numero))
                return pessoa.TelefoneWhatsApp.Numero;

            var celular = HelperIEnumerable.ToListEmptyWhenNull(pessoa.Celulares)
                .FirstOrDefault(x => !string.IsNullOrEmpty(x?.Numero));

            return HelperObject.IsNotNull(celular) ? celular.Numero : pessoa.TelefonePrincipal?.Numero;
        }

        /// <summary>
        /// Builds the name-to-value map that MensagemWhatsAppPlaceholder.Resolver substitutes into
        /// the template. Each value is made non-null, with an empty string standing for missing
        /// data.
        /// </summary>
        private static IDictionary<string, string> MontarValores(MovimentacaoDto movimentacaoDto,
            StatusDavOsCadastroDto configuracaoStatus)
        {
            IDictionary<string, string> valores = MensagemWhatsAppPlaceholder.NovosValores();
            valores["Nome"] = HelperString.ToStringEmptyWhenNull(movimentacaoDto.Pessoa.Nome);
            valores["PrimeiroNome"] = MensagemWhatsAppPlaceholder.ObterPrimeiroNome(movimentacaoDto.Pessoa.Nome);
            valores["Empresa"] = HelperString.ToStringEmptyWhenNull(DadosSistema.EmpresaLogada.Nome);
            valores["NumeroOs"] = movimentacaoDto.Numero.ToString();
            valores["Status"] = HelperString.ToStringEmptyWhenNull(configuracaoStatus.Descricao);
            valores["Objeto"] = ObterDescricaoObjetos(movimentacaoDto);
            valores["Tecnico"] = HelperObject.Is<PessoaDtoNull>(movimentacaoDto.TecnicoResponsavel)
                ? string.Empty : HelperString.ToStringEmptyWhenNull(movimentacaoDto.TecnicoResponsavel.Nome);
            // DateTime.MinValue means no forecast date, which gives an empty value. Otherwise the
            // date is written day/month/four-digit year.
            valores["DataPrevisao"] =
                movimentacaoDto.DataPrevisaoEntrega > DateTime.MinValue
                    ? movimentacaoDto.DataPrevisaoEntrega.ToString("dd/MM/yyyy") : string.Empty;

            return valores;
        }

        /// <summary>
        /// Skips null entries, entries whose Objeto is ObjetoDtoNull, and empty descriptions.
        /// Objects "Notebook" and "Mouse" give "Notebook, Mouse".
        /// </summary>
        private static string ObterDescricaoObjetos(MovimentacaoDto movimentacaoDto)
        {
            var objetos = HelperIEnumerable.ToListEmptyWhenNull(movimentacaoDto.Objetos)
                .Where(x => HelperObject.IsNotNull(x) && !HelperObject.Is<ObjetoDtoNull>(x.Objeto))
                .Select(x => HelperString.ToStringEmptyWhenNull(x.Objeto.Descricao))
                .Where(x => !string.IsNullOrEmpty(x))
                .ToList();

            return !objetos.Any() ? string.Empty : string.Join(", ", objetos);
        }

        private static string GerarImpresso(MovimentacaoDto movimentacaoDto, out string nomeArquivo)
        {
            // The new Guid keeps file names unique when the same document number is sent more than
            // once.
            nomeArquivo = String.Format("DavOs_{0}_{1}.pdf", movimentacaoDto.Numero, Guid.NewGuid());
            var relatorioDavOs = new RelatorioDavOs(movimentacaoDto);
            using (var memoryStream = new MemoryStream())
            {
                var cpfCnpjLimpo = HelperString.RemoveCaracteresAlfanumerico(
                    HelperString.ToStringEmptyWhenNull(movimentacaoDto.Pessoa.CpfCnpj));
                // A password is set only when the configuration asks for one and the cleaned
                // CpfCnpj has at least 6 characters. The open password is
                // HelperString.CopiarTexto(cpfCnpjLimpo, 6). A shorter document falls through to
                // an unprotected export.
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && cpfCnpjLimpo.Length >= 6)
                    relatorioDavOs.Processar().ExportToPdf(memoryStream,
                        new DevExpress.XtraPrinting.PdfExportOptions
                        {
                            PasswordSecurityOptions =
                                {
                                    OpenPassword = HelperString.CopiarTexto(cpfCnpjLimpo, 6)
                                }
                        });
                else
                    relatorioDavOs.Processar().ExportToPdf(memoryStream);

                // The PDF bytes leave as Base64 text, ready for the DTO's Base64Arquivo field.
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }
    }
}
