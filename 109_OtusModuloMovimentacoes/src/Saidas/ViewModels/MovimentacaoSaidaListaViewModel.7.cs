/*
 * Builds and prints the secondary documents for the movement selected in the outgoing-movement
 * list: installment booklets on roll paper, duplicatas, delivery and return receipts, and the main
 * print, which is routed by movement type. The Pode... predicates decide from the selected item's
 * type, situation and user permissions whether each action is allowed. Each print method shows the
 * loader, reloads the selected movement through ObterItemSelecionadoAtualizado, builds a report,
 * and hands it to _impressoraNaoFiscalService. Failures become a dialog rather than an exception,
 * and the loader is hidden in a finally block. The width of the configured paper roll decides
 * which report layout is used.
 */
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.DavOs;
using Otus.Infraestrutura.Reports.Interfaces;
using Otus.Infraestrutura.Reports.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Models.FusoHorario;
using Otus.Modulo.Movimentacoes.Base.Models.RegistroVenda;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Saidas.Views;
using MelriRa.Application.Main.Dto.Financeiros.ContasReceber;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.StandardObjects;
using MelriRa.Application.Main.Dto.Taxas;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Cadastros.Models.Entregador;
using MelriRa.Infrastructure.Crosscutting.Function.Log;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        #region Metodos de auxílio do Click no Show de Mais Opções

        private Task<XtraReport> GerarRelatorioCarne40Colunas(MovimentacaoDto dto)
        {
            // Keeps only non-cash-sale entries whose receipt kind is neither cash nor change.
            // These are the installments that go into the booklet.
            var cpr = dto.PagamentosRecebimentos.Where(x => !x.AVista && x.EspeciePagamento.EspecieRecebimento.Codigo != EspecieRecebimentoConstants.DINHEIRO && x.EspeciePagamento.EspecieRecebimento.Codigo != EspecieRecebimentoConstants.TROCO);
            // Materializes the filtered query, unless it is already a list, so that the emptiness
            // check below does not re-run the filter.
            IEnumerable<PagamentoRecebimentoDto> pagamentoRecebimentoDtos = cpr as IList<PagamentoRecebimentoDto> ?? cpr.ToList();

            // With no qualifying installment the method throws before any report is built. The
            // caller receives the message as the exception text.
            if (HelperObject.IsNull(pagamentoRecebimentoDtos) || !pagamentoRecebimentoDtos.Any())
            {
                throw new Exception("Não existem registros para impressão de carnê");
            }

            var dados = new DadosRelatorioCarne40Colunas();
            // Issuer data comes from the company of the profile selected in the session, not from
            // the movement's own company.
            var empresa = Sessao.Perfis.ItemSelecionado.Empresa;
            dados.NomeEmitente = empresa.Nome;
            dados.FantasiaEmitente = empresa.Fantasia;
            dados.EnderecoEmitente = empresa.EnderecoToText;
            dados.TelefoneEmitente = empresa.Telefone;
            
            // The client is taken from the first non-cash, non-change entry, cast to
            // RecebimentoDto. This search does not apply the AVista filter used above, so the
            // entry can be a cash-sale one.
            var cprCarne = dto.PagamentosRecebimentos.FirstOrDefault(x => x.EspeciePagamento.EspecieRecebimento.Codigo != EspecieRecebimentoConstants.DINHEIRO && x.EspeciePagamento.EspecieRecebimento.Codigo != EspecieRecebimentoConstants.TROCO) as RecebimentoDto;

            dados.NomeCliente = cprCarne?.Pessoa.Nome;
            dados.DocumentoCliente = cprCarne?.Pessoa.CpfCnpjFormatado;

            // Interest and fine percentages are read from that same entry without a null guard,
            // unlike the two lines above.
            dados.Juro = cprCarne.PercentualJuro;
            dados.Multa = cprCarne.PercentualMulta;

            // OfType skips entries that are not RecebimentoDto. Rows are sorted by document, then
            // order, so ("B",1), ("A",2), ("A",1) print as A1, A2, B1.
            foreach (RecebimentoDto item in dto.PagamentosRecebimentos.OfType<RecebimentoDto>().Where(x => !x.AVista && x.EspeciePagamento.EspecieRecebimento.Codigo != EspecieRecebimentoConstants.DINHEIRO && x.EspeciePagamento.EspecieRecebimento.Codigo != EspecieRecebimentoConstants.TROCO).OrderBy(x => x.Documento).ThenBy(x => x.Ordem))
            {
                var carneItem = new DadosRelatorioCarneItem40Colunas { Documento = item.Documento, Ordem = item.Ordem, Vencimento = item.DataVencimento, ValorParcela = item.Valor, Referencia = item.Referencia };
                dados.CarneItens.Add(carneItem);
            }

            IRelatorio relatorioCarne;
            // Any roll size other than 56 mm gets the 79/80 mm layout. Only the 56 mm setting uses
            // the narrow layout, which also takes the non-fiscal printer's left margin.
            if (DadosSistema.TamanhoBobina != TamanhoBobina.Bobina56Mm)
                relatorioCarne = new CarneDeRecebimento79Mm80Mm(DadosSistema.RollPaper)
                {
                    Parametros = new Parametros
                    {
                        Objeto = dados
                    }
                };
            else
            {
                relatorioCarne = new CarneDeRecebimento56Mm57Mm58Mm(DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                {
                    Parametros = new Parametros
                    {
                        Objeto = dados
                    }
                };

            }

            // Report processing runs as a background task, and the caller awaits the resulting
            // XtraReport.
            return Task.Factory.StartNew(relatorioCarne.Processar);
        }

        /// <summary>
        /// Returns true only for a valid selection of type NFe, NFCe or service invoice whose
        /// situation code equals Gerado. Every other case falls through to false.
        /// </summary>
        private bool PodeImprimirCarne()
        {
            if (Itens != null && Itens.SelecionadoValido)
            {
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalServico)
                {
                    return Itens.Selecionado.Dto.Situacao.Codigo == SituacaoMovimentacaoPadraoConstants.Gerado;
                }
            }

            return false;
        }
        #endregion

        #region ImprimirDuplicata

        private async Task ImprimirDuplicata()
        {
            try
            {
                Otus.Infraestrutura.Models.LoaderProcessoService.MostrarLoader("Imprimindo duplicata...");

                // Works on a freshly reloaded copy of the movement, not the list row, so the
                // installments reflect the current server state.
                MovimentacaoDto dtoAtualizada = await ObterItemSelecionadoAtualizado();

                Relatorio relatorio = GerarRelatorioDuplicata(dtoAtualizada);

                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
            }
            catch (Exception ex)
            {
                // Any failure, including an error while building the report, is shown as a
                // confirmation dialog and is not rethrown.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                // Runs on success and on failure, so the loader shown above never stays open.
                LoaderProcessoService.EsconderLoader();
            }
        }

        private Relatorio GerarRelatorioDuplicata(MovimentacaoDto dto)
        {
            bool imprimirDuplicataConfigurada = Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ImprimirDuplicataUnica.Valor;
            // Installments are entries whose inclusion date differs from their due date. An entry
            // due on the day it was entered, such as a down payment, is left out.
            List<PagamentoRecebimentoDto> parcelasDuplicata = dto.PagamentosRecebimentos.Where(a => a.DataInclusao.Date != a.DataVencimento.Date).ToList();

            // Prints a single document when the configuration asks for it or when there are no
            // installments. Example: total 300 with three installments of 100 gives one document
            // worth 300 listing three rows. With the setting off, the loop below gives three
            // documents of 100 each.
            if (imprimirDuplicataConfigurada || parcelasDuplicata.Count == 0)
            {
                DadosRelatorioDuplicata duplicata = PreencherImpressoDaDuplicata(dto);

                // In the single mode, every installment becomes a row of the same document. With
                // zero installments, the document has no rows.
                foreach (PagamentoRecebimentoDto parcela in parcelasDuplicata)
                {
                    PreencherDadosRelatorioParcelaDuplicata(duplicata, parcela);
                }

                // The flag is true here, where Objeto holds one DadosRelatorioDuplicata, and false
                // below, where Objeto holds a list.
                return new Otus.Infraestrutura.Reports.Duplicata(true)
                {
                    Parametros = new Parametros
                    {
                        Objeto = duplicata
                    }
                };
            }

            var listaDuplicata = new List<DadosRelatorioDuplicata>();

            foreach (PagamentoRecebimentoDto parcela in parcelasDuplicata)
            {
                var duplicata = PreencherImpressoDaDuplicata(dto);
                // Replaces the movement total set by PreencherImpressoDaDuplicata with this
                // installment's own value and its amount in words.
                duplicata.ValorFatura = parcela.Valor;
                duplicata.ValorExtenso = Conversoes.DecimalPorExtenso(parcela.Valor);
                // Empties the row list so that each per-installment document carries only its own
                // installment row.
                duplicata.ParcelasDuplicata.Clear();

                PreencherDadosRelatorioParcelaDuplicata(duplicata, parcela);
                listaDuplicata.Add(duplicata);
            }

            return new Otus.Infraestrutura.Reports.Duplicata(false)
            {
                Parametros = new Parametros
                {
                    Objeto = listaDuplicata
                }
            };
        }
        #endregion

        #region Comprovante Entrega
        private async Task ImprimirComprovanteEntrega()
        {
            try
            {
                Otus.Infraestrutura.Models.LoaderProcessoService.MostrarLoader("Imprimindo comprovante de entrega...");

                MovimentacaoDto dtoAtualizada = await ObterItemSelecionadoAtualizado();

                // When this configuration flag is on, the 40-column receipt is printed through
                // Imprimir, with the layout chosen by roll width as in the booklet.
                if (Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.UsarImpresso40ColunasComprovanteEntrega.Valor)
                {
                    IRelatorio relatorio;
                    if (DadosSistema.TamanhoBobina != TamanhoBobina.Bobina56Mm)
                        relatorio = new RelatorioComprovanteEntregaOrdemServico79Mm80Mm(dtoAtualizada, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
                    else
                        relatorio = new RelatorioComprovanteEntregaOrdemServico56Mm57Mm58Mm(dtoAtualizada, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);

                    _impressoraNaoFiscalService.Imprimir(relatorio);

                    // Skips the generic receipt below. The finally block still hides the loader.
                    return;
                }

                // The default path builds the generic receipt object and sends it to the printer's
                // other-documents routine.
                var dados = new ComprovanteEntregaOrdemServico(dtoAtualizada);

                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(dados);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        #endregion

        #region Comprovante Devolução

        /// <summary>
        /// Same flow as the delivery receipt, but with no configuration switch and no
        /// width-specific layout.
        /// </summary>
        private async Task ImprimirComprovanteDevolucao()
        {
            try
            {
                Otus.Infraestrutura.Models.LoaderProcessoService.MostrarLoader("Imprimindo comprovante de devolução...");

                MovimentacaoDto dtoAtualizada = await ObterItemSelecionadoAtualizado();

                var dados = new ComprovanteDevolucaoOrdemServico(dtoAtualizada);

                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(dados);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        #endregion

        /// <summary>
        /// Fills the header fields shared by every duplicata from the movement. Amount and
        /// amount-in-words start as the movement total, so 123 as the number prints as "00000123".
        /// DataImpressao uses the local clock.
        /// </summary>
        private DadosRelatorioDuplicata PreencherImpressoDaDuplicata(MovimentacaoDto dto)
        {
            var duplicata = new DadosRelatorioDuplicata()
            {

                DataImpressao = DateTime.Now,

                ValorFatura = dto.Total,

                NumeroFatura = dto.Numero.ToString("00000000"),

                NomeEmitente = dto.Empresa.Nome,

                EnderecoEmitente = dto.Empresa.EnderecoPrincipal.ToText,

                CidadeEmitente = dto.Empresa.EnderecoPrincipal.Municipio.Nome,

                UfEmitente = dto.Empresa.EnderecoPrincipal.Municipio.UF.Sigla,

                CnpjEmitente = dto.Empresa.CpfCnpjFormatado,

                NomeCliente = dto.Pessoa.Nome,

                EnderecoCliente = dto.Pessoa.EnderecoPrincipal.ToText,

                CpfCnpjCliente = dto.Pessoa.CpfCnpjFormatado,

                ValorExtenso = Conversoes.DecimalPorExtenso(dto.Total),
            };
            return duplicata;
        }

        /// <summary>
        /// Appends one installment row holding its document, order and due date. Callers decide
        /// whether a document gets one row or all of them.
        /// </summary>
        private static void PreencherDadosRelatorioParcelaDuplicata(IDadosRelatorioDuplicata impressoDuplicata, PagamentoRecebimentoDto parcela)
        {
            impressoDuplicata.ParcelasDuplicata.Add(new DadosRelatorioParcelasDuplicata()
            {
                Numero = parcela.Documento,
                Ordem = parcela.Ordem,
                Vencimento = parcela.DataVencimento
            });
        }

        #region Metodos de auxílio do Click no Show de Mais Opções Médios

        /// <summary>
        /// Unlike the booklet, excludes NFCe: only NFe and service invoices in situation Gerado
        /// qualify. Even then, permission is delegated to DadosSistema.PodeExecutarFuncao with the
        /// three profile types.
        /// </summary>
        private bool PodeImprimirDuplicata()
        {
            if (Itens != null && Itens.SelecionadoValido)
            {
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalServico)
                {
                    if (Itens.Selecionado.Dto.Situacao.Codigo == SituacaoMovimentacaoPadraoConstants.Gerado)
                    {
                        return DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Service orders in situation Gerado only, blocked when DadosSistema.IsPaf is set, and
        /// subject to the same permission check as duplicatas.
        /// </summary>
        private bool PodeImprimirComprovanteEntrega()
        {
            return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.OrdemServico && Itens.Selecionado.Dto.Situacao.Codigo == SituacaoMovimentacaoPadraoConstants.Gerado && !DadosSistema.IsPaf && DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
        }

        /// <summary>
        /// Mirrors the delivery check but requires situation ConvertidoEmEntregas, so the two
        /// receipts apply to different stages of a service order.
        /// </summary>
        private bool PodeImprimirComprovanteDevolucao()
        {
            return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.OrdemServico && Itens.Selecionado.Dto.Situacao.Codigo == SituacaoMovimentacaoPadraoConstants.ConvertidoEmEntregas && !DadosSistema.IsPaf && DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
        }

        #endregion

        private async Task Imprimir()
        {
            try
            {
                // Disables the view while printing. The finally block restores Ativo even if
                // printing fails.
                Ativo = false;
                RecuperarFoco();

                Otus.Infraestrutura.Models.LoaderProcessoService.MostrarLoader("Imprimindo...");

                // NFe is printed from the row's current DTO without reloading. Every other type is
                // reloaded first.
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica)
                {
                    await ImprimirDocumentoFiscalEletronico(Itens.ObterDtoItemSelecionado());
                }
                else
                {
                    MovimentacaoDto dtoAtualizada = await ObterItemSelecionadoAtualizado();

                    // The type checks are independent ifs on distinct enum values, so at most one
                    // runs. A type matching none prints nothing, yet still records history.
                    if (dtoAtualizada.Tipo == TipoMovimentacao.Dav)
                        ImprimirDav(dtoAtualizada);

                    if (dtoAtualizada.Tipo == TipoMovimentacao.OrdemServico)
                        ImprimirDavOs(dtoAtualizada);

                    if (dtoAtualizada.Tipo == TipoMovimentacao.Delivery)
                        ImprimirDelivery(dtoAtualizada);

                    if (dtoAtualizada.Tipo == TipoMovimentacao.PreVenda)
                        ImprimirPreVenda(dtoAtualizada);

                    if (dtoAtualizada.Tipo == TipoMovimentacao.Orcamento)
                        ImprimirOrcamento(dtoAtualizada);

                    if (dtoAtualizada.Tipo == TipoMovimentacao.NotaFiscalServico)
                        ImprimirNotaFiscalServico(dtoAtualizada);

                    if (dtoAtualizada.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica)
                        ImprimirNfce(dtoAtualizada);

                    if (dtoAtualizada.Tipo == TipoMovimentacao.RegistroVenda)
                    {
                        // Sale records are first converted into their print model, which is then
                        // printed.
                        var registroVendaImpresso = ObterRegistroVendaImpresso(dtoAtualizada);
                        ImprimirRegistroVenda(registroVendaImpresso);
                    }
                }

                // Reached only when no exception occurred, so failed prints add no history entry.
                await AdicionarHistorico("Impresso gerado com sucesso");
            }
            catch (Exception ev)
            {
                // Matches the XML deserialization message for an empty or missing document and
                // shows a friendlier text. Every other error goes through
                // HelperException.ShowLastException.
                if (ev.Message.Contains("Erro no documento XML (0, 0)"))
                {
                    DialogoFactory.MostrarDialogoConfirma("XML não localizado.", false, HorizontalAlignment.Center);
                }
                else
                {
                    HelperException.ShowLastException(ev);
                }
            }
            finally
            {
                // Always hides the loader and re-enables the view, whether printing succeeded or
                // failed.
                Otus.Infraestrutura.Models.LoaderProcessoService.EsconderLoader();
                Ativo = true;
            }
        }

        /// <summary>
        /// Throws to block a reprint; it only has effect when DadosSistema.IsPafEcf is set.
        /// </summary>
        private void VerificarImpressaoDav(MovimentacaoDto dto)
        {
            // A movement already printed by ECF may be reprinted only on the day it was issued.
            // Example: issued yesterday gives the exception, issued today passes. The comparison
            // uses the local date.
            if (DadosSistema.IsPafEcf && dto.ImpressoEcf)
                if (dto.DataHoraEmissao.Date != DateTime.Today.Date)
                    throw new Exception("É vedada a re-impressão de DAV impresso por ECF.");

            // Situation code 2 is refused outright, regardless of date or the ImpressoEcf flag.
            if (DadosSistema.IsPafEcf && dto.Situacao.Codigo == 2)
                throw new Exception("É vedada a re-impressão de DAV cujo DANFE respectivo já foi emitido.");
        }
    }
}
