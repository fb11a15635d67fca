/*
 * Prints saved outgoing movements and decides which document commands the list may offer. Each
 * print method takes a MovimentacaoDto, builds a report that fits the movement type and the
 * printer configuration, and sends it to the non-fiscal printer service. NFS-e printing works
 * differently: it fetches the document bytes from a remote service, writes them to a file and
 * prints that file. The Pode* predicates combine session permissions, DadosSistema flags and the
 * type and situation of the selected list item. Each Adicionar* method passes a view name and a
 * TipoMovimentacao to the inherited Adicionar. FaturarDocumentoAuxiliar asks the user to confirm,
 * then bills either the multi-selection or the single selected item.
 */
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.FilterParser;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ReferenciaVersao;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.Controls;
using Otus.Infraestrutura.Helpers;
using Otus.Infraestrutura.Exceptions.ExceptionsSat;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Models.LoaderProcessoService;
using Otus.Infraestrutura.Reports.DupxEventualSimplificada56mm;
using Otus.Infraestrutura.Reports.DupxEventualSimplificada58mm;
using Otus.Infraestrutura.Reports.DupxEventualSimplificada80mm;
using Otus.Infraestrutura.Reports.PreVenda;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Saidas.FichaToken;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Comum;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Dav;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NFSe.MessageBox;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaManual;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Orcamento;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.PreVenda;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.TeleEntrega;
using Otus.Modulo.Movimentacoes.Saidas.Views.DavOs;
using Otus.Modulo.Movimentacoes.Saidas.Views.Orcamento;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalServico;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalEletronicaSaida;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using IDocument = MelriRa.Infrastructure.Crosscutting.DFe.Boleto.Interfaces.IDocument;
using Microsoft.Win32;
using MelriRa.Distributed.Wcf.Main.Contracts.CarneModule;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Comum.Combo;
using MelriRa.Application.Main.Dto.Financeiro;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Pdv;
using Res = Otus.Recursos.Resources;
using System.Collections.Concurrent;
using MelriRa.Domain.Main.Aggregates.AlmoxarifadoPcAgg.AlmoxarifadoPc;
using Otus.Modulo.PdvZenrizo.ViewModels;
using Otus.Infraestrutura.ViewModels.Ecpf;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel :
        ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService,
            MovimentacaoSaida, IOrigemSaida>
    {
        #region Impressões

        /// <summary>
        /// VerificarImpressaoDav runs before the report is built, and the report then goes to the
        /// printer's "outros impressos" path. ImprimirDavOs and ImprimirOrcamento follow the same
        /// order.
        /// </summary>
        private void ImprimirDav(MovimentacaoDto dto)
        {
            VerificarImpressaoDav(dto);
            var relatorio = ObterImpressoDav(dto);

            _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
        }

        private void ImprimirDavOs(MovimentacaoDto dto)
        {
            VerificarImpressaoDav(dto);
            var relatorio = ObterImpressoDavOs(dto);

            _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
        }

        private void ImprimirDelivery(MovimentacaoDto movimentacao)
        {
            // A null movement returns without printing anything and without showing a message.
            if (movimentacao == null) return;

            var impressao = new ImpressaoPedidoService(_service, movimentacao,
                movimentacao.TotalFrete, Sessao, _impressoraNaoFiscalService);

            // One ImpressaoPedidoService instance prints every copy. The loop count comes straight
            // from NumeroViasDelivery, so a value of 0 prints nothing. ImprimirPreVenda behaves
            // differently here.
            for (var i = 0; i < DadosSistema.ConfiguracaoDto.Saida.NumeroViasDelivery.Valor; i++)
            {
                impressao.ImprimirPedido();
            }
        }

        private void ImprimirPreVenda(MovimentacaoDto dto)
        {
            try
            {
                // The finally block hides this loader even if building the report or printing
                // throws, so the loader is never left on screen after a failure.
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                // The A4 setting takes priority over the roll size. Otherwise Bobina80MM selects
                // the 79/80 mm layout, and every other roll size falls to the 56/57/58 mm layout.
                // The two roll-paper constructors take the left margin and the 40-column flag in
                // different positions.
                var relatorio = DadosSistema.ConfiguracaoDto.Saida.ImprimirPreVendaEmFolhaA4.Valor
                    ? (IRelatorio)new RelatorioPreVendaReduzido(dto)
                    : DadosSistema.TamanhoBobina == TamanhoBobina.Bobina80MM
                        ? new RelatorioPreVenda79Mm80Mm(dto, DadosSistema.ImprimirItemResumidoEm40Colunas,
                            DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                        : new RelatorioPreVenda56Mm57Mm58Mm(dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                            DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.RollPaper);

                var numVias = DadosSistema.ConfiguracaoDto.Saida.NumeroViasPreVenda.Valor;

                // A configured value of 0 is raised to 1, so a pre-venda always prints at least
                // once. A negative value is left unchanged and prints no copies.
                if (numVias == 0) numVias = 1;

                for (var i = 0; i < numVias; i++)
                {
                    // The same report object is sent once per copy. For example, numVias 2 prints
                    // the identical relatorio twice.
                    _impressoraNaoFiscalService.Imprimir(relatorio);
                }
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private void ImprimirOrcamento(MovimentacaoDto dto)
        {
            VerificarImpressaoDav(dto);
            var relatorio = ObterImpressoOrcamento(dto);
            // This title parameter is the only entry in the new Parametros list. It replaces
            // whatever parameter set ObterImpressoOrcamento returned.
            var parametro = new Parametro { Titulo = "Título", Valor = "DOCUMENTO AUXILIAR DE VENDA - ORÇAMENTO" };
            relatorio.Parametros = new Parametros { ListaDeParametros = new List<IParametro> { parametro } };

            _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
        }

        /// <summary>
        /// The "as" cast turns any MovimentacaoBaseDto that is not a MovimentacaoDto into null, and
        /// that null is passed on to ImprimirNotaFiscalServico.
        /// </summary>
        public override void ImprimirNotaFiscalServicoEletronica(MovimentacaoBaseDto dto)
            => ImprimirNotaFiscalServico(dto as MovimentacaoDto);

        private void ImprimirNotaFiscalServico(MovimentacaoDto dto)
        {
            // ".Result" blocks the calling thread until the remote call finishes. A failure
            // surfaces as an AggregateException, which wraps the service's exception.
            var pdf = _service.Canal<INotaFiscalServicoModuleService, Task<byte[]>>(service => service.ObterImpressoAsync(dto)).Result;

            // Only the Simpliss_V1_3 and Sul_Fluminense_V3_00 standards produce an ".html" file.
            // Every other standard is saved as ".pdf".
            var extensao = dto.PadraoNfse == PadraoNfse.Simpliss_V1_3 || dto.PadraoNfse == PadraoNfse.Sul_Fluminense_V3_00 ? ".html" : ".pdf";
            var gerador = new GeradorArquivos(DadosSistema.EmpresaLogada.CpfCnpj);
            // The number is zero-padded to eight digits. For example, number 123 with a PDF
            // standard gives "NFS-e 00000123.pdf". When Situacao.Codigo is 4, the name becomes
            // "NFS-e 00000123 Cancelada.pdf".
            var nome = dto.Situacao.Codigo == 4 ? $"NFS-e {dto.Numero:D8} Cancelada{extensao}" : $"NFS-e {dto.Numero:D8}{extensao}";
            // The folder is chosen by company CpfCnpj, document type NFSE and the current
            // year-month as "yyyyMM". This means the print date, not the note's date, decides
            // where the file lands.
            var pastaFinal = Path.Combine(gerador.ObterPastaImpressosPdfAnoMes(TipoDocumento.NFSE, DateTime.Now.ToString("yyyyMM")), nome);
            // File.WriteAllBytes overwrites an existing file of the same name, so printing the
            // same note again in the same month replaces the earlier file.
            File.WriteAllBytes(pastaFinal, pdf);

            // The printer service receives the saved file path, not the bytes. The file therefore
            // has to be written before this call.
            _impressoraNaoFiscalService.ImprimirPdf(pastaFinal);
        }

        #endregion Impressões

        #region Comandos

        #region Pre Venda

        /// <summary>
        /// PodeImprimir first builds a whitelist of printable types. NotaManual enters the
        /// whitelist only when TransmitirNotaFiscalServico is enabled. The per-type checks below
        /// can then only narrow this result.
        /// </summary>
        private bool PodeImprimir()
        {
            var retorno = Itens.IsNotNull() && Itens.SelecionadoValido &&
                           (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Dav ||
                            Itens.Selecionado.Dto.Tipo == TipoMovimentacao.DavOs ||
                            Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Orcamento ||
                            Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PreVendaNaoFiscal ||
                            Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PreVendaFinanceiro ||
                            Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronicaSaidaProduto ||
                            Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalServico ||
                            (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaManual &&
                             DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor) ||
                            Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NfsManual);

            if (retorno)
            {
                // For DAV, DAV-OS and orçamento, the situation must be Aguardando, exactly
                // Concluido, Devolvido or Aprovado. DadosSistema.PodeImprimirDavNaRetaguarda must
                // also be true, otherwise printing is refused in every situation.
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Dav ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.DavOs ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Orcamento)
                    return (Itens.Selecionado.ViewModel.Situacao.Is<Aguardando>() ||
                            Itens.Selecionado.ViewModel.Situacao.IsExactlyObject<Concluido>() ||
                            Itens.Selecionado.ViewModel.Situacao.Is<Devolvido>() ||
                            Itens.Selecionado.ViewModel.Situacao.Is<Aprovado>()) &&
                           DadosSistema.PodeImprimirDavNaRetaguarda;
            }

            // A NotaManual that reaches this point is printable only when its situation is
            // Concluido or exactly Cancelado.
            if (retorno && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaManual)
                return Itens.Selecionado.ViewModel.Situacao.Is<Concluido>() ||
                       Itens.Selecionado.ViewModel.Situacao.IsExactlyObject<Cancelado>();

            // NF-e output notes are printable in the Concluido, Contingencia or Cancelado
            // situations.
            if (retorno && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronicaSaidaProduto)
                return Itens.Selecionado.ViewModel.Situacao.Is<Concluido>() ||
                       Itens.Selecionado.ViewModel.Situacao.Is<Contingencia>() ||
                       Itens.Selecionado.ViewModel.Situacao.Is<Cancelado>();

            // This check applies only while TransmitirNotaFiscalServico is on. With that setting
            // off, a NotaFiscalServico skips it and reaches the final "return retorno", which is
            // true, so it can be printed in any situation.
            if (retorno && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalServico &&
                DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor)
                return Itens.Selecionado.ViewModel.Situacao.Is<Concluido>() ||
                       Itens.Selecionado.ViewModel.Situacao.Is<Cancelado>();
            // NfsManual is printable in the Concluido or Cancelado situations, whatever the
            // transmission setting is.
            if (retorno && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NfsManual)
                return Itens.Selecionado.ViewModel.Situacao.Is<Concluido>() ||
                       Itens.Selecionado.ViewModel.Situacao.Is<Cancelado>();

            // PreVendaNaoFiscal is printable only outside PAF mode. PreVendaFinanceiro has no
            // specific rule, so it is always printable once it is selected and valid.
            if (retorno && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PreVendaNaoFiscal) return !DadosSistema.IsPaf;

            return retorno;
        }

        #region Adicionar PreVenda

        /// <summary>
        /// This passes the view by a literal name string. Several other Adicionar* methods use
        /// typeof(View).Name, which follows a rename of the view class.
        /// </summary>
        private void AdicionarPreVenda()
            => Adicionar<PreVendaViewModel>("PreVendaFichaAdicionarView", TipoMovimentacao.PreVendaNaoFiscal);

        /// <summary>
        /// Every "add" predicate in this region has the same shape: the type-specific Manter check,
        /// plus PodeNavegarFicha and PodeManterMovimentacao.
        /// </summary>
        private bool PodeAdicionarPreVenda() =>
            PodeManterPreVenda() && PodeNavegarFicha && PodeManterMovimentacao;
        #endregion

        #region ManterPreVenda

        /// <summary>
        /// Pre-venda is allowed only when the client configuration has no ECF set, along with the
        /// permission and one of the Gerencial, Administrador or AdministradorIndustria roles.
        /// </summary>
        private bool PodeManterPreVenda() =>
            Sessao.VerificarPermissao<MovimentacaoSaida, ManterPreVenda>() &&
            _configuracaoClientService.ObterConfiguracao().Ecf == null &&
            DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));

        #endregion ManterPreVenda

        #endregion PreVenda

        #region NotaManual

        #region Adicionar

        private void AdicionarNotaManual()
            => Adicionar<NotaManualViewModel>("NotaManualFichaAdicionarView", TipoMovimentacao.NotaManual);

        private bool PodeAdicionarNotaManual() =>
            PodeManterNotaManual() && PodeNavegarFicha && PodeManterMovimentacao;

        #endregion Adicionar

        #region ManterNotaManual

        /// <summary>
        /// A manual note also requires the fiscal day to be closed for the ECF serial number held
        /// by _arquivoAuxiliarService. It is blocked entirely for fuel-station installations.
        /// </summary>
        private bool PodeManterNotaManual() =>
            Sessao.VerificarPermissao<MovimentacaoSaida, ManterNotaManual>() &&
            DadosSistema.PodeEmitirNotaManualRetaguarda &&
            _registroRRepositoryPafBaseRead.JornadaFiscalFechada(_arquivoAuxiliarService.NumeroFabricacaoEcf) &&
            !DadosSistema.IsPostoCombustivel;

        #endregion ManterNotaManual

        #endregion NotaManual

        #region Dav

        #region Adicionar Dav

        private void AdicionarDav()
            => Adicionar<DavViewModel>("DavFichaAdicionarView", TipoMovimentacao.Dav);

        private bool PodeAdicionarDav() =>
            PodeManterDav() && PodeNavegarFicha && PodeManterMovimentacao;

        #endregion Adicionar Dav

        #region ManterDav

        /// <summary>
        /// DAV is allowed for the three management roles, or for any role when additional module
        /// 121 is present. The permission check applies in both cases.
        /// </summary>
        private bool PodeManterDav() =>
            Sessao.VerificarPermissao<MovimentacaoSaida, ManterDav>() &&
            (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) ||
             DadosSistema.ContemModuloAdicional(121));

        #endregion ManterDav

        #endregion Dav

        #region DavOs

        #region Adicionar DavOs

        private void AdicionarDavOs()
            => Adicionar<DavOsViewModel>(typeof(DavOsFichaAdicionarView).Name, TipoMovimentacao.DavOs);

        private bool PodeAdicionarDavOs() =>
            PodeManterDavOs() && PodeNavegarFicha && PodeManterMovimentacao;

        #endregion Adicionar DavOs

        #region ManterDavOs

        /// <summary>
        /// DAV-OS has no module alternative. It needs the permission and one of the three roles.
        /// </summary>
        private bool PodeManterDavOs() =>
            Sessao.VerificarPermissao<MovimentacaoSaida, ManterDavOs>() &&
            DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));

        #endregion ManterDavOs

        #endregion DavOs

        #region Orcamento

        #region Adicionar Orcamento

        private void AdicionarOrcamento()
            => Adicionar<OrcamentoViewModel>(
                typeof(OrcamentoFichaAdicionarView).Name, TipoMovimentacao.Orcamento);

        private bool PodeAdicionarOrcamento() =>
            PodeManterOrcamento() && PodeNavegarFicha && PodeManterMovimentacao;

        #endregion Adicionar Orcamento

        #region ManterOrcamento

        /// <summary>
        /// Orçamento accepts only Administrador and AdministradorIndustria, so Gerencial users
        /// cannot maintain it even with the permission.
        /// </summary>
        private bool PodeManterOrcamento() =>
            Sessao.VerificarPermissao<MovimentacaoSaida, ManterOrcamento>() &&
            DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));

        #endregion ManterOrcamento

        #endregion Orcamento

        #region NotaFiscalServico

        #region Adicionar NotaFiscalServico

        private void AdicionarNotaFiscalServico()
            => Adicionar<NotaFiscalServicoViewModel>(
                typeof(NotaFiscalServicoFichaAdicionarView).Name, TipoMovimentacao.NotaFiscalServico);

        private bool PodeAdicionarNotaFiscalServico() =>
            PodeManterNotaFiscalServico() && PodeNavegarFicha && PodeManterMovimentacao;

        #endregion Adicionar NotaFiscalServico

        #region ManterNotaFiscalServico

        /// <summary>
        /// NFS-e uses the ManterNotaFiscalServicoEletronica permission and the same three roles as
        /// DAV-OS.
        /// </summary>
        private bool PodeManterNotaFiscalServico() =>
            Sessao.VerificarPermissao<MovimentacaoSaida, ManterNotaFiscalServicoEletronica>() &&
            DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));

        #endregion ManterNotaFiscalServico

        #endregion NotaFiscalServico

        #region NotaFiscalEletronicaSaida

        #region Adicionar NotaFiscalEletronicaSaida

        private void AdicionarNotaFiscalEletronicaSaida()
            => Adicionar<NotaFiscalEletronicaSaidaViewModel>(
                typeof(NotaFiscalEletronicaSaidaFichaAdicionarView).Name, TipoMovimentacao.NotaFiscalEletronicaSaidaProduto);

        /// <summary>
        /// NF-e adds the PodeEmitirNFe flag. It is the only "add" predicate that accepts
        /// PodeManterMovimentacoes as an alternative to PodeManterMovimentacao.
        /// </summary>
        private bool PodeAdicionarNotaFiscalEletronicaSaida() =>
            DadosSistema.PodeEmitirNFe && PodeManterNotaFiscalEletronicaSaida() && PodeNavegarFicha &&
            (PodeManterMovimentacao || PodeManterMovimentacoes);

        #endregion Adicionar NotaFiscalEletronicaSaida

        #region ManterNotaFiscalEletronicaSaida

        /// <summary>
        /// NF-e maintenance depends solely on the session permission, with no role or configuration
        /// check.
        /// </summary>
        private bool PodeManterNotaFiscalEletronicaSaida() =>
            Sessao.VerificarPermissao<MovimentacaoSaida, ManterNotaFiscalEletronicaSaida>();

        #endregion ManterNotaFiscalEletronicaSaida

        #endregion NotaFiscalEletronicaSaida

        #region FaturarDocumentoAuxiliar

        private void FaturarDocumentoAuxiliar()
        {
            try
            {
                // A non-empty multi-selection takes priority over the single selected item. The
                // confirmation text switches to plural when more than one movement is selected.
                if (MovimentacoesSelecionadas.Any())
                {
                    var titulo = MovimentacoesSelecionadas.ToList().Count > 1
                        ? "os documentos selecionados"
                        : "o documento selecionado";

                    if (DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja faturar {titulo}?") !=
                        MessageBoxResult.Yes) return;

                    // The selected DTOs are copied into a list before Faturar is called, so
                    // Faturar receives a fixed snapshot of the selection.
                    Faturar(MovimentacoesSelecionadas.Select(x => x.Dto).ToList());
                }
                else
                {
                    if (DialogoFactory.MostrarDialogoSimNao(
                            "Tem certeza que deseja faturar o documento selecionado?") !=
                        MessageBoxResult.Yes)
                        return;

                    // With no multi-selection, Itens.Selecionado alone is billed after the
                    // singular confirmation.
                    Faturar(new List<MovimentacaoBaseDto> { Itens.Selecionado.Dto });
                }

            }
            catch (Exception e)
            {
                // Any exception from the dialogs or from Faturar is caught here and shown to the
                // user as its message only, so it does not propagate further.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        #endregion

        #endregion Comandos
    }
}
