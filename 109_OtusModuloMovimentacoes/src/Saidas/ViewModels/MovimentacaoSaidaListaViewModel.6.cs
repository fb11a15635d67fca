/*
 * Decides when a selected outgoing movement in the list can be emailed, shared over WhatsApp or
 * given a correction letter, and prints its carnê (installment booklet). Each Pode... predicate
 * reads only the current selection in Itens, its Dto and its ViewModel.Situacao, plus system
 * settings in DadosSistema. The predicates run in two stages: first a set of allowed movement
 * types, then a type-specific status check. Printing loads a refreshed copy of the selected
 * movement and builds one carnê item per qualifying installment. It then sends the result to the
 * non-fiscal printer in either 40-column or standard layout.
 */
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Infraestrutura.Interfaces;
using Infraestrutura.Interfaces.Factories;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Interfaces.Factory;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.Interfaces;
using Otus.Infraestrutura.Reports.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Views;
using Otus.Infraestrutura.Views.Dialogs;
using Otus.Infraestrutura.Views.Pickers;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Views;
using Otus.Modulo.Movimentacoes.Fabricas.Interfaces;
using Otus.Modulo.Movimentacoes.Saidas.Fabricas.Interfaces;
using Otus.Modulo.Movimentacoes.Servicos.Interfaces;
using Prism;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        private bool PodeEnviarEmail()
        {        
            // A service provision counts here only when it carries a boleto; it feeds the wider
            // type test below as one alternative.
            var eBoleto = HelperObject.IsNotNull(Itens) &&
                Itens.SelecionadoValido &&
                Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PrestacaoServico &&
                Itens.Selecionado.Dto.TemBoleto;

            // Since && binds tighter than ||, the TransmitirNotaFiscalServico setting gates only
            // VendaServico and leaves the other types untouched. For example, a VendaServico with
            // the setting off makes this false, and the method returns false.
            var podeEnviarEmail =
                HelperObject.IsNotNull(Itens) &&
                Itens.SelecionadoValido &&
                (eBoleto || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaConsumidor ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaNaoConsumidor ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.OrcamentoVenda ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Locacao || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.LocacaoDevolucao ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.RemessaDevolucao ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaServico &&
                 DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor);

            // Sale and quote types are decided entirely here. Their status must be one of the
            // listed states, and the system must also allow printing DAVs in the back office.
            if (podeEnviarEmail)
            {
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaConsumidor ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaNaoConsumidor ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.OrcamentoVenda)
                {
                    // Concluido is tested with IsExactlyObject while every other state uses Is, so
                    // the two checks may treat derived states differently.
                    return
                        (Itens.Selecionado.ViewModel.Situacao.Is<Aguardando>() ||
                         Itens.Selecionado.ViewModel.Situacao.IsExactlyObject<Concluido>() ||
                         Itens.Selecionado.ViewModel.Situacao.Is<Devolvido>() ||
                         Itens.Selecionado.ViewModel.Situacao.Is<Aprovado>() ||
                         Itens.Selecionado.ViewModel.Situacao
                            .Is<EmitidoCupomFiscal>()) &&
                           DadosSistema.PodeImprimirDavNaRetaguarda;
                }
            }

            // Rental, rental return, shipment return and service sale are decided here by status
            // alone, Concluido or Cancelado.
            if (podeEnviarEmail)
            {
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.LocacaoDevolucao ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Locacao ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.RemessaDevolucao ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaServico)
                {
                    return Itens.Selecionado.ViewModel.Situacao.Is<Concluido>() ||
                           Itens.Selecionado.ViewModel.Situacao.Is<Cancelado>();
                }
            }

            // Only a boleto-bearing service provision gets this far with podeEnviarEmail true. It
            // is the one path that also requires no email to be in progress.
            return podeEnviarEmail && !_enviandoEmail;
        }

        /// <summary>
        /// Uses the same two-stage rule as PodeEnviarEmail, but it also accepts Devolucao and
        /// Remessa and never consults the email-in-progress flag.
        /// </summary>
        private bool PodeCompartilharWhatsApp()
        {       
            var eBoleto = HelperObject.IsNotNull(Itens) &&
                Itens.SelecionadoValido &&
                Itens.Selecionado.Dto.Tipo == TipoMovimentacao.PrestacaoServico &&
                Itens.Selecionado.Dto.TemBoleto;

            // As in the email check, the configuration flag applies only to the VendaServico
            // alternative because && takes precedence over ||.
            var podePartilharWhatsApp =
                HelperObject.IsNotNull(Itens) &&
                Itens.SelecionadoValido &&
                (eBoleto || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaConsumidor ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaNaoConsumidor ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.OrcamentoVenda ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Devolucao ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Locacao || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.LocacaoDevolucao ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Remessa ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.RemessaDevolucao ||
                 Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaServico &&
                 DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor);

            if (podePartilharWhatsApp)
            {
                // Devolucao joins the sale and quote types here and follows the same status list
                // and DAV permission.
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaConsumidor ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaNaoConsumidor ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.OrcamentoVenda ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Devolucao)
                {
                    return
                        (Itens.Selecionado.ViewModel.Situacao.Is<Aguardando>() ||
                         Itens.Selecionado.ViewModel.Situacao.IsExactlyObject<Concluido>() ||
                         Itens.Selecionado.ViewModel.Situacao.Is<Aprovado>() ||
                         Itens.Selecionado.ViewModel.Situacao.Is<Devolvido>() ||
                         Itens.Selecionado.ViewModel.Situacao
                            .Is<EmitidoCupomFiscal>()) &&
                           DadosSistema.PodeImprimirDavNaRetaguarda;
                }
            }

            if (podePartilharWhatsApp)
            {
                // Remessa is added to the rental group, which is accepted when its status is
                // Concluido or Cancelado.
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.LocacaoDevolucao ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Locacao ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.RemessaDevolucao ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Remessa ||
                    Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaServico)
                {
                    return Itens.Selecionado.ViewModel.Situacao.Is<Concluido>() ||
                           Itens.Selecionado.ViewModel.Situacao.Is<Cancelado>();
                }
            }

            // Reached with true only for a service provision that has a boleto; every other
            // allowed type has already returned.
            return podePartilharWhatsApp;
        }

        /// <summary>
        /// Opens the correction letter list for the refreshed selected movement by navigating the
        /// module region.
        /// </summary>
        private async Task AdicionarCartaCorrecao()
        {
            var dto = await ObterItemSelecionadoAtualizado();
            // Passes the movement three ways: a new Guid string under "ID" on each call, the DTO
            // itself, and a ParametroReferencia built from its Id keyed by the type's name.
            var parameters = new NavigationParameters {{"ID", Guid.NewGuid().ToString()}, {"dto", dto}, { typeof(ParametroReferencia).Name,new ParametroReferencia(dto.Id) } };
            // The navigation callback ignores the result, so a failed navigation is not reported
            // to the user.
            NavigationService.Region.RequestNavigate("CartaCorrecaoListaView", result => { }, parameters);
        }

        private bool PodeAdicionarCartaCorrecao()
        {
            // Allows correction letters only for Locacao movements whose situation code is 2 or 4;
            // every other code and type is rejected.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo ==
                   TipoMovimentacao.Locacao
                   &&
                   (Itens.Selecionado.Dto.Situacao.Codigo == 2 ||
                    Itens.Selecionado.Dto.Situacao.Codigo == 4);
        }

        /// <summary>
        /// The loader stays visible for the whole operation, and the finally block hides it again
        /// on every path, including the early return and any exception.
        /// </summary>
        private async Task ImprimirCarne()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo carnê...");
                // Printing works from the server's current version of the movement, not the row
                // cached in the list.
                var movimentacaoDto = await ObterItemSelecionadoAtualizado();
                // The 40-column setting selects an awaited report generator and the plain Imprimir
                // call. Otherwise the standard report goes to the "other prints" printer method.
                if (DadosSistema.ConfiguracaoDto.Financeiro.ImprimirCarne40Colunas.Valor)
                {
                    var relatorioCarne = await GerarRelatorioCarne40Colunas(movimentacaoDto);
                    _impressoraNaoFiscalService.Imprimir(relatorioCarne);
                    return;
                }

                var relatorio = GerarRelatorioCarne(movimentacaoDto);
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
            }
            catch (Exception e)
            {
                // Any failure is shown as a dialog with the exception's message. This includes the
                // "no records" exception from GerarRelatorioCarne.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private Relatorio GerarRelatorioCarne(MovimentacaoDto dto)
        {
            // Keeps only installments that are not cash (AVista false) and whose receipt species
            // code is neither 3 nor 5.
            var pagamentosRecebimentosDto =
                dto.PagamentosRecebimentos.Where(
                    x => !x.AVista && x.EspeciePagamento.EspecieRecebimento.Codigo != 3 &&
                         x.EspeciePagamento.EspecieRecebimento.Codigo != 5);
            // With no qualifying installments the method throws, so no dialog or report is
            // produced.
            if (HelperObject.IsNull(pagamentosRecebimentosDto) || !pagamentosRecebimentosDto.Any())
                throw new Exception("Não existem registros para impressão de carnê");
            var relatorio = new DadosRelatorioCarne();
            foreach (var pagamentoRecebimento in pagamentosRecebimentosDto)
            {
                // TotalDuplicatas takes the movement's TotalFinanceiro, so every item repeats the
                // same total. For example, three installments of 100 on a 300 movement give three
                // items with ValorParcela 100 and TotalDuplicatas 300.
                var impressoCarneItem = new DadosRelatorioCarneItem
                {
                    Documento = pagamentoRecebimento.Documento,
                    Ordem = pagamentoRecebimento.Ordem,
                    Vencimento = pagamentoRecebimento.DataVencimento,
                    TotalDuplicatas = dto.TotalFinanceiro,
                    ValorParcela = pagamentoRecebimento.Valor,
                    Juro = pagamentoRecebimento.To<RecebimentoDto>()?.PercentualJuro ?? 0,
                    Multa = pagamentoRecebimento.To<RecebimentoDto>()?.PercentualMulta ?? 0
                };
                // Referencia is filled only through the RecebimentoDto conversion; otherwise it
                // keeps its default.
                pagamentoRecebimento.ToDo<RecebimentoDto>(x => { impressoCarneItem.Referencia = x.Referencia; });

                // Issuer data comes from the company of the session's selected profile and is
                // copied into each item.
                var empresa = Sessao.Perfis.ItemSelecionado.Empresa;
                impressoCarneItem.NomeEmitente = empresa.Nome;
                impressoCarneItem.FantasiaEmitente = empresa.Fantasia;
                impressoCarneItem.EnderecoEmitente = empresa.EnderecoToText;
                impressoCarneItem.CpfCnpjEmitente = empresa.CpfCnpjFormatado;
                impressoCarneItem.TelefoneEmitente = empresa.Telefone;

                // Customer data is read from each installment's own Pessoa, including its main
                // address and main phone.
                impressoCarneItem.NomeCliente = pagamentoRecebimento.Pessoa.NomeDocumentoToText;
                impressoCarneItem.EnderecoCliente = pagamentoRecebimento.Pessoa.EnderecoPrincipal.ToText;
                impressoCarneItem.CpfCnpjCliente = pagamentoRecebimento.Pessoa.CpfCnpjFormatado;
                impressoCarneItem.TelefoneCliente = pagamentoRecebimento.Pessoa.TelefonePrincipal.Numero;

                relatorio.CarneItens.Add(impressoCarneItem);
            }

            // The cover question is asked once, after all items are built, and only on the
            // standard layout path. Any answer other than Yes prints without cover and back cover.
            var imprimirCapaContraCapa =
                DialogoFactory.MostrarDialogoSimNao("Imprimir capa e contra capa?") == MessageBoxResult.Yes;
            // The assembled DadosRelatorioCarne reaches the report as Parametros.Objeto, and the
            // cover choice goes through the constructor.
            return new CarneDeRecebimento(imprimirCapaContraCapa)
            {
                Parametros = new Parametros {Objeto = relatorio}
            };
        }
    }
}
