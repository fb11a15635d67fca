/*
 * Partial class adding list-screen actions for outgoing movements: merging DAVs and quotes,
 * duplicating, converting a quote or DAV into another type, opening a report screen, querying
 * status eligibility and rebuilding XML. Each action has a Pode… predicate that reads two shared
 * sources: the highlighted row in Itens.Selecionado and the checked rows in
 * MovimentacoesSelecionadas. The action methods do little work themselves. They pass a view name,
 * a target TipoMovimentacao and flags to the inherited Duplicar, Adicionar or Navegar helpers,
 * which open the matching add form or screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.ServiceModel;
using System.Windows;
using DevExpress.Mvvm;
using FontAwesome.WPF;
using Microsoft.Practices.ObjectBuilder2;
using NClone;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Views;
using Otus.Modulo.Movimentacoes.Base.Views.Interfaces;
using Otus.Modulo.Movimentacoes.Dialogos.ViewModels.InformarCodigoTrocaViewModel;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Dav;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalConsumidorEletronicaSaida;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalFinanceira;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalProdutor;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Orcamento;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.PreVenda;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Servico;
using Otus.Modulo.Movimentacoes.Saidas.Views;
using Otus.Modulo.Movimentacoes.Saidas.Views.Dav;
using Otus.Modulo.Movimentacoes.Saidas.Views.DavOs;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalConsumidorEletronicaSaida;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalEletronicaSaida;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalFinanceira;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalProdutor;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalServico;
using Otus.Modulo.Movimentacoes.Saidas.Views.Orcamento;
using Otus.Modulo.Movimentacoes.Saidas.Views.PreVenda;
using Otus.Modulo.Movimentacoes.Saidas.Views.Servico;
using Otus.Modulo.Movimentacoes.Servicos.ViewModels;
using Otus.Modulo.NotificacaoPedido;
using Prism.Commands;
using Prism.Regions;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Boleto;
using MelriRa.Application.Main.Dto.DadosGenericos;
using MelriRa.Application.Main.Dto.Estoque;
using MelriRa.Application.Main.Dto.Financeiro;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Fornecedores;
using MelriRa.Application.Main.Dto.OrigensPesquisaMovimentacao;
using MelriRa.Application.Main.Dto.Pessoas;
using MelriRa.Application.Main.Dto.Sistemas;
using MelriRa.Application.Main.Dto.Tributacao;
using MelriRa.Distributed.Wcf.Main.Contracts.EstoqueModule;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceiroModule;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.DadosGenericos;
using MelriRa.Infrastructure.Crosscutting.Model.Financeiro;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.Tributacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using System.Windows.Controls;
using MelriRa.Application.Main.Dto.Boleto;
using MelriRa.Distributed.Wcf.Main.Contracts.FiscalModule;
using MelriRa.Infrastructure.Crosscutting.Model.Boleto;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Enum;
using Otus.Infraestrutura.Controles.ViewModels.AutoCompleteBox;
using Otus.Modulo.Movimentacoes.AtualizarPreco.ViewModels;
using Otus.Modulo.Movimentacoes.AtualizarPreco.Views;
using Otus.Modulo.Movimentacoes.Dialogos.ViewModels.TransformarOrcamento;
using Otus.Modulo.Movimentacoes.Dialogos.Views.TransformarOrcamento;
using Otus.Modulo.Movimentacoes.ImportarMovimentacaoSaida.ViewModels;
using Otus.Modulo.Movimentacoes.ImportarMovimentacaoSaida.Views;
using Otus.Modulo.Movimentacoes.Saidas.Views.PreVenda;
using Otus.Modulo.NotificacaoPedido.ViewModel;
using MelriRa.Distributed.Wcf.Main.Contracts.ClassificacaoTributariaModule;
using MelriRa.Distributed.Wcf.Main.Contracts.ConfiguracoesSistemaModule;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using Otus.Infraestrutura.TemplatesReports.Base;
using Otus.Modulo.AumentarPrecoEstoque.Views;
using Otus.Modulo.EnderecoEntrega.ViewModels.EnderecoEntregaFicha;
using Otus.Modulo.EnderecoEntrega.Views.EnderecoEntregaFicha;
using Otus.Modulo.Estoques.Base;
using Otus.Modulo.Movimentacoes.AtualizarPreco.Base.ViewModels;
using Otus.Modulo.Movimentacoes.AtualizarPreco.Base.Views;
using Otus.Modulo.Movimentacoes.Base.Converters;
using Otus.Modulo.Movimentacoes.Base.ViewModels.MovimentacaoSaida;
using Otus.Modulo.Movimentacoes.Dialogos.ViewModels.MetodoEntrega;
using Otus.Modulo.Movimentacoes.Dialogos.ViewModels.MetodoPagamento;
using Otus.Modulo.Movimentacoes.Dialogos.ViewModels.MetodoPagamento.MetodoPagamentoAdicionar;
using Otus.Modulo.Movimentacoes.Dialogos.ViewModels.MetodoPagamento.MetodoPagamentoAdicionar.CartaoCredito;
using Otus.Modulo.Movimentacoes.Dialogos.ViewModels.MetodoPagamento.MetodoPagamentoAdicionar.EntradaSaidaValores;
using Otus.Modulo.Movimentacoes.Dialogos.ViewModels.MetodoPagamento.MetodoPagamentoAdicionar.MetodoLoja;
using Otus.Modulo.Movimentacoes.Dialogos.Views.InformarCodigoTroca;
using Otus.Modulo.Movimentacoes.Dialogos.Views.MetodoEntrega;
using Otus.Modulo.Movimentacoes.Dialogos.Views.MetodoPagamento;
using Otus.Modulo.Movimentacoes.Dialogos.Views.MetodoPagamento.MetodoPagamentoAdicionar;
using Otus.Modulo.Movimentacoes.Dialogos.Views.MetodoPagamento.MetodoPagamentoAdicionar.CartaoCredito;
using Otus.Modulo.Movimentacoes.Dialogos.Views.MetodoPagamento.MetodoPagamentoAdicionar.EntradaSaidaValores;
using Otus.Modulo.Movimentacoes.Dialogos.Views.MetodoPagamento.MetodoPagamentoAdicionar.MetodoLoja;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Orcamento.OrcamentoCreator;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Relatorios;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalProdutor.NotaFiscalProdutorPesquisar;
using Otus.Modulo.NotificacaoPedido.Enum;
namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        /// <summary>
        /// Decides whether the checked DAVs can be merged. It works on the checked set when there
        /// is one, and falls back to the highlighted row otherwise.
        /// </summary>
        private bool PodeMesclarDocumentoAuxiliarVenda()
        {
            // Bails out when PodeSelecionar() is true, when there is no list, or when nothing is
            // checked and no valid row is highlighted. This guard also keeps the later
            // Itens.Selecionado.Dto access from running on an invalid selection.
            if (PodeSelecionar() || Itens.IsNull() || (!MovimentacoesSelecionadas.Any() && !Itens.SelecionadoValido))
                return false;

            // The per-document overload below also requires more than one checked movement. So
            // with nothing checked, this branch returns false.
            if(MovimentacoesSelecionadas.Any() == false)
                return PodeMesclarDocumentoAuxiliarVenda(Itens.Selecionado.Dto);

            // Every checked document must share one Pessoa.Id and pass the per-document test. For
            // example, three DAVs for one person in allowed states give true, but adding a DAV for
            // a second person gives two groups and false.
            return MovimentacoesSelecionadas.GroupBy(g => g.Dto.Pessoa.Id).Count() == 1 &&
                   MovimentacoesSelecionadas.All(x => this.PodeMesclarDocumentoAuxiliarVenda(x.Dto));
        }

        /// <summary>
        /// Per-document merge rule for DAVs: status code not 12, 4 or 2, type Dav, the user may
        /// maintain DAVs, and at least two movements are checked.
        /// </summary>
        private bool PodeMesclarDocumentoAuxiliarVenda(MovimentacaoBaseDto dto)
        {
            return dto.Situacao.Codigo != 12 &&
                   dto.Situacao.Codigo != 4 &&
                   dto.Situacao.Codigo != 2 &&
                   dto.Tipo == TipoMovimentacao.Dav &&
                   PodeManterDav() &&
                   MovimentacoesSelecionadas.Count() > 1;
        }

        /// <summary>
        /// Merge entry point: asks for confirmation, then passes the checked DTOs to the overload
        /// that opens a quote form. Any exception is shown to the user as a message instead of
        /// propagating.
        /// </summary>
        private void MesclarOrcamento()
        {
            try
            {
                // Chooses a plural or singular phrase for the question. Two or more checked
                // documents give "os documentos selecionados", otherwise the singular wording is
                // used.
                var texto = MovimentacoesSelecionadas.ToList().Count() > 1
                    ? "os documentos selecionados"
                    : "o documento selecionado";

                // Any answer other than Yes cancels without side effects.
                if (DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja mesclar {texto}?") != MessageBoxResult.Yes)
                    return;

                // Materialises the DTO list before handing it on, so later changes to the checked
                // set do not affect the merge.
                MesclarOrcamento(MovimentacoesSelecionadas.Select(x => x.Dto).ToList());
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; the stack and type are discarded.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Merges the given movements by opening a new quote (Orcamento) add form seeded with their
        /// ids.
        /// </summary>
        private void MesclarOrcamento(IEnumerable<MovimentacaoBaseDto> dtos)
        {
            // Stops silently here when ValidarClienteValorAtraso rejects the set, so no form is
            // opened.
            if (ValidarClienteValorAtraso(dtos) == false)
                return;

            // The ids are copied to an array in enumeration order and passed along with the four
            // boolean flags to the inherited Adicionar helper.
            Adicionar<OrcamentoViewModel>(
                typeof(OrcamentoFichaAdicionarView).Name,
                TipoMovimentacao.Orcamento,
                dtos.Select(x => x.Id).ToArray(),
                false, true, false, false);
        }

        /// <summary>
        /// Same selection rules as the DAV merge check, applied to quotes: one person across all
        /// checked rows, and each row must pass the per-document quote test.
        /// </summary>
        private bool PodeMesclarOrcamento()
        {
            if (PodeSelecionar() || Itens.IsNull() || (!MovimentacoesSelecionadas.Any() && !Itens.SelecionadoValido))
                return false;

            if (!MovimentacoesSelecionadas.Any())
                return PodeMesclarOrcamento(Itens.Selecionado.Dto);

            // With several checked rows, grouping by Pessoa.Id must yield exactly one group. Mixed
            // customers therefore disable the merge.
            return MovimentacoesSelecionadas.GroupBy(g => g.Dto.Pessoa.Id).Count() == 1 &&
                   MovimentacoesSelecionadas.All(x => this.PodeMesclarOrcamento(x.Dto));
        }

        /// <summary>
        /// Per-document merge rule for quotes: status code not 12, 4 or 2, type Orcamento,
        /// quote-maintenance permission, and more than one checked movement.
        /// </summary>
        private bool PodeMesclarOrcamento(MovimentacaoBaseDto dto)
        {
            return dto.Situacao.Codigo != 12 &&
                   dto.Situacao.Codigo != 4 &&
                   dto.Situacao.Codigo != 2 &&
                   dto.Tipo == TipoMovimentacao.Orcamento &&
                   PodeManterOrcamento() &&
                   MovimentacoesSelecionadas.Count() > 1;
        }

        /// <summary>
        /// Duplicates the highlighted movement into a new add form of the same type, passing true
        /// as the last Duplicar argument. The transform actions below pass false instead.
        /// </summary>
        private void DuplicarMovimentacao()
        {
            // Only five types are handled. Any other type falls through the switch and nothing
            // happens.
            switch (Itens.Selecionado.Dto.Tipo)
            {
                case TipoMovimentacao.NotaFiscalEletronica:
                    Duplicar<NotaFiscalEletronicaSaidaViewModel, IMovimentacaoSaidaModuleService>(typeof(NotaFiscalEletronicaSaidaFichaAdicionarView).Name, TipoMovimentacao.NotaFiscalEletronica, true); break;
                case TipoMovimentacao.NotaFiscalServico:
                    Duplicar<NotaFiscalServicoViewModel, IMovimentacaoSaidaModuleService>(typeof(NotaFiscalServicoFichaAdicionarView).Name, TipoMovimentacao.NotaFiscalServico, true); break;
                case TipoMovimentacao.Dav:
                    Duplicar<DavViewModel, IMovimentacaoSaidaModuleService>(typeof(DavFichaAdicionarView).Name, TipoMovimentacao.Dav, true); break;
                case TipoMovimentacao.Orcamento:
                    Duplicar<OrcamentoViewModel, IMovimentacaoSaidaModuleService>(typeof(OrcamentoFichaAdicionarView).Name, TipoMovimentacao.Orcamento, true); break;
                case TipoMovimentacao.DavOs:
                    Duplicar<DavOsViewModel, IMovimentacaoSaidaModuleService>(typeof(DavOsFichaAdicionarView).Name, TipoMovimentacao.DavOs, true); break;
            }
        }

        /// <summary>
        /// Grants duplication when the highlighted row's type matches one of the five handled types
        /// and the user holds that type's maintain permission.
        /// </summary>
        private bool PodeDuplicarMovimentacao()
        {
            // Without a list or a valid highlighted row, the result is false.
            if (Itens.IsNotNull() && Itens.SelecionadoValido)
            {
                //AUTORIZAÇÃO: NotaFiscalEletronicaSaida
                if (Itens.Selecionado.Dto.Tipo != TipoMovimentacao.NotaFiscalEletronica || !PodeManterNotaFiscalEletronicaSaida())
                {
                    //AUTORIZAÇÃO: NotaFiscalServico
                    if (Itens.Selecionado.Dto.Tipo != TipoMovimentacao.NotaFiscalServico || !PodeManterNotaFiscalServico())
                    {
                        //AUTORIZAÇÃO: Dav
                        if (Itens.Selecionado.Dto.Tipo != TipoMovimentacao.Dav || !PodeManterDav())
                        {
                            //AUTORIZAÇÃO: Orcamento
                            if (Itens.Selecionado.Dto.Tipo != TipoMovimentacao.Orcamento || !PodeManterOrcamento())
                            {
                                // Reached when the type matched none of the first four types, or
                                // matched one whose permission is missing. For example, a Dav row
                                // without DAV permission arrives here and returns false, because
                                // its type is not DavOs.
                                return Itens.Selecionado.Dto.Tipo == TipoMovimentacao.DavOs && PodeManterDavOs();
                            }
                        }
                    }
                }

                // Reached only when one of the first four type and permission pairs matched.
                return true;
            }
            return false;
        }

        /// <summary>
        /// AÇÃO: Transformar orçamento em Dav ou Dav Os (baseado itens serviços).
        /// 
        /// REGRA DE PERMISSÃO: PodeManterDav/PodeManterDavOs()
        /// REGRA DE NAVEGAÇÃO: DAV Ou DAV OS
        /// REGRA SELEÇÃO: Necessariamente item Orçamento
        /// </summary>

        public bool TransformarOrcamentoEmDavEDavOsVisivel { get { return PodeTransformarOrcamentoEmDavEDavOs(); } }
        /// <summary>
        /// The target type is chosen from TemServicos. A quote with services becomes a DavOs, and
        /// one without becomes a Dav. Both calls pass false as the last Duplicar argument.
        /// </summary>
        private void TransformarOrcamentoEmDavEDavOs()
        {
            //Orçamento com serviços não terão preços de venda. Ao converter para Dav, irá para o Recebimento resultando em erro pós criação.
            if (Itens.Selecionado.Dto.TemServicos)
            {
                // Service quote goes to the DavOs add form.
                Duplicar<DavOsViewModel, IMovimentacaoSaidaModuleService>(typeof(DavOsFichaAdicionarView).Name, TipoMovimentacao.DavOs, false);
            }
            else
            {
                // Quote without services goes to the plain DAV add form.
                Duplicar<DavViewModel, IMovimentacaoSaidaModuleService>(typeof(DavFichaAdicionarView).Name, TipoMovimentacao.Dav, false);
            }
        }

        /// <summary>
        /// Backs TransformarOrcamentoEmDavEDavOsVisivel as well as command availability, so the
        /// button's visibility and its enabled state follow the same rule.
        /// </summary>
        private bool PodeTransformarOrcamentoEmDavEDavOs()
        {
            // The highlighted quote must have status code 8. The permission checked depends on the
            // target: DAV permission without services, DAV OS permission with services. Holding
            // only one of the two enables conversion only for the matching kind of quote.
            return Itens.IsNotNull() && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Orcamento &&
                   Itens.Selecionado.Dto.Situacao.Codigo == 8 &&
                   ((!Itens.Selecionado.Dto.TemServicos && PodeManterDav()) || (Itens.Selecionado.Dto.TemServicos && PodeManterDavOs()));
        }

        /// <summary>
        /// AÇÃO: Transformar Dav em DavOs.
        /// 
        /// REGRA DE PERMISSÃO: PodeManterDavOs()
        /// REGRA DE NAVEGAÇÃO: DAV OS
        /// REGRA SELEÇÃO: Necessariamente item Dav
        /// </summary>

        public bool TransformarDavEmDavOsVisivel { get { return PodeTransformarDavEmDavOs(); } }
        /// <summary>
        /// Opens a DavOs add form from the highlighted DAV through Duplicar with false as its last
        /// argument, the same pattern used for quote conversion.
        /// </summary>
        private void TransformarDavEmDavOs()
        {
            Duplicar<DavOsViewModel, IMovimentacaoSaidaModuleService>(typeof(DavOsFichaAdicionarView).Name,
                TipoMovimentacao.DavOs, false);
        }

        /// <summary>
        /// Requires a highlighted Dav with status code 1 and DAV OS maintain permission. This rule
        /// also drives TransformarDavEmDavOsVisivel.
        /// </summary>
        private bool PodeTransformarDavEmDavOs()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Dav && PodeManterDavOs() &&
                   Itens.Selecionado.Dto.Situacao.Codigo == 1;
        }

        /// <summary>
        /// Opens the report screen full-size and arranges for the size to be restored when the user
        /// navigates back.
        /// </summary>
        private void Visualizar()
        {
            // Maximises before navigating, so the report view opens at full size.
            Resolucao.To<ResolucaoBase>().Maximizar();
            // VoltarAction is a closure passed to the target screen. Running it undoes the
            // maximise above, so the back path must invoke it to restore the window.
            var parametros = new NavigationParameters
            {
                { "ItemModuloCreator", 42 },
                {
                    "VoltarAction", new Action(() => Resolucao.To<ResolucaoBase>().Restaurar())
                }
            };

            // The completion callback is empty, so navigation failures are not reported here.
            Navegar("RelatorioFichaView",
                navigationResult =>
               {
               }, parametros);
        }

        /// <summary>
        /// Requires the VisualizarRelatorio permission on MovimentacaoSaida, a
        /// DadosSistema.PodeExecutarFuncao check against the Administrador and
        /// AdministradorIndustria types, and PodeSelecionar() being false.
        /// </summary>
        private bool PodeVisualizar()
        {
            // The permission and role checks run before !PodeSelecionar(), and && short-circuits,
            // so later checks are skipped once one fails.
            return Sessao.VerificarPermissao<MovimentacaoSaida, VisualizarRelatorio>() && DadosSistema.PodeExecutarFuncao(new Type[] { typeof(Administrador), typeof(AdministradorIndustria) }) &&
                   !PodeSelecionar();
        }

        /// <summary>
        /// Status lookup is offered only for NotaFiscalEletronica or NotaFiscalProdutor rows.
        /// Unlike the other checks, this one tests Itens against null directly.
        /// </summary>
        private bool PodeConsultarSituacao()
        {
            // The type is read only after SelecionadoValido is true, so Selecionado.Dto is never
            // touched on an invalid selection.
            return Itens != null && Itens.SelecionadoValido && (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalEletronica ||
                                                                Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalProdutor);
        }

        /// <summary>
        /// Rebuilds the highlighted document's XML through the module service that matches its
        /// fiscal model. The loader is hidden on every path.
        /// </summary>
        private void RecriarXml()
        {
            try
            {
                // The loader is shown before the service call, and the finally block below hides
                // it even when the call throws.
                LoaderProcessoService.MostrarLoader("Recriando XML...");

                // Only the exact model string "55" uses the NotaFiscalEletronicaSaida service.
                // Every other value, including an empty one, goes to the consumer electronic
                // invoice service.
                if (Itens.Selecionado.Dto.Modelo.Modelo == "55")
                {
                    RecriarXml<INotaFiscalEletronicaSaidaModuleService>(Itens.Selecionado.Dto);
                }
                else
                {
                    RecriarXml<INotaFiscalConsumidorEletronicaModuleService>(Itens.Selecionado.Dto);
                }

                // Success is reported only when the service call returned without throwing.
                DialogoFactory.MostrarDialogoConfirma("XMLs recriados com sucesso.");

            }
            catch (FaultException fex)
            {
                // WCF faults are caught before the general handler and shown through
                // HelperException. Other exceptions fall through to a plain message dialog.
                HelperException.ShowLastException(fex);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                // Runs after success or either catch, so the loader never stays on screen.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
