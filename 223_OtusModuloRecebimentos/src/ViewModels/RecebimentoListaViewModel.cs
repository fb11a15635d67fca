/*
 * Drives the receivables list screen. It configures the shared payment/receipt list base with the
 * add, update and settle screens, and adds printing, e-mail and WhatsApp actions that all work on
 * the current selection (ItensSelecionados). Each action is a command whose can-execute predicate
 * checks status, active flag, pending boleto or fiscal-invoice reference before any work runs.
 * Boleto files come from ObterArquivoBoleto, which splits the selection between
 * IDePagarModuleService and local generation; that one file then feeds printing, e-mail and
 * WhatsApp, optionally password-protected with iTextSharp. Promissory notes and carnês go either
 * to the non-fiscal printer service or to a DevExpress preview, depending on configuration flags
 * in DadosSistema.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Request.FinanceirosModulo.Filtro;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.Interfaces;
using Otus.Infraestrutura.Reports.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Recebimentos.Views;
using Prism.Regions;

namespace Otus.Modulo.Recebimentos.ViewModels
{
    /// <summary>
    /// The generic arguments bind the base list to RecebimentoDto rows, RecebimentoViewModel items,
    /// IRecebimentoModuleService and the Recebimento permission type used in the
    /// Sessao.VerificarPermissao checks below.
    /// </summary>
    public class RecebimentoListaViewModel : ListaPagamentoRecebimento<RecebimentoDto, RecebimentoViewModel, IRecebimentoModuleService, Recebimento>
    {
        /// <summary>
        /// Prints the 40-column promissory notes and carnês, and is used only when the matching
        /// configuration flags are on.
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Turns each conventional RecebimentoDto into the boleto proxy that
        /// BoletoService.ObterArquivoPdf renders. It is not used for items flagged
        /// EmitirBoletoPorDePagar.
        /// </summary>
        private readonly IBoletoProxyService _boletoProxyService;

        /// <summary>
        /// The base receives the add and update view names, the three filter sources and
        /// "QuitacaoRecebimentoFichaView" as the settle screen. The two extra services are kept in
        /// fields for this class.
        /// </summary>
        public RecebimentoListaViewModel(ISessao sessao, IWService service, IEntityAtivosFiltroPagarReceber<RecebimentoDto, IRecebimentoModuleService> ativos, IEntityInativosFiltroPagarReceber<RecebimentoDto, IRecebimentoModuleService> inativos, IEntityFiltroAvancadoPagarReceber<RecebimentoDto, IRecebimentoModuleService> filtroAvancado, IImpressaoRelatorioService impressaoRelatorioService, IBoletoProxyService boletoProxyService, IImpressoraNaoFiscalService impressoraNaoFiscalService)
            : base(sessao, typeof(RecebimentoFichaAdicionarView).Name, typeof(RecebimentoFichaAtualizarView).Name, service, ativos, inativos, filtroAvancado, "QuitacaoRecebimentoFichaView", impressaoRelatorioService)
        {
            _boletoProxyService = boletoProxyService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            // Each command is paired with its Pode* predicate, so the UI disables the action until
            // the selection qualifies. AnexoCommand has no predicate and is always enabled.
            ImprimirNotaPromissoriaCommand = new AsyncCommand(ImprimirNotaPromissoria, PodeImprimirNotaPromissoria);
            ImprimirCarneCommand = new DelegateCommand(ImprimirCarne, PodeImprimirCarne);
            ImprimirBoletoCommand = new DelegateCommand(ImprimirBoleto, PodeImprimirBoleto);
            EnviarBoletoCommand = new DelegateCommand(EnviarBoleto, PodeEnviarBoleto);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            AnexoCommand = new DelegateCommand(Anexar);
            CompartilharWhatsAppCommand = new AsyncCommand(CompartilharWhatsApp, PodeCompartilharWhatsApp);
        }

        /// <summary>
        /// Fixed help text for the search box, listing the fields matched and the "word + document"
        /// combination syntax.
        /// </summary>
        public string ToolTipPesquisa
        {
            get
            {
                return "Aqui você pode pesquisar por:\n" +
                                "Documento, qualquer palavra da descrição, nosso número, referência impressa no carnê,\n" +
                                "qualquer palavra do nome, telefones, cpf, cnpj da pessoa, entre outros...\n" +
                                "\n" +
                                "Você ainda pode fazer combinações de pesquisa, por exemplo:\n" +
                                "Digite 'qualquer palavra do nome + documento' para retornar cadastros que combinem essas palavras";
            }
        }

        /// <summary>
        /// Applies navigation parameters before the base handles them: a daily-routine entry can
        /// preload a search, and an Identificador opens the list already filtered to that record.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Only navigation whose Titulo contains this text restores the window size and may run
            // a preset search.
            if ((navigationParameters["Titulo"] as string).Contains("Gerenciamento de rotina diária"))
            {
                var informacaoPesquisa = navigationParameters["InformacaoPesquisa"] as string;
                Resolucao.To<ResolucaoBase>().Restaurar();

                if (!string.IsNullOrEmpty(informacaoPesquisa))
                {
                    // The text goes into the first search option and the search runs with argument
                    // 1. When IsObjectIdDefaultOrEmpty is false for the text, the option is
                    // cleared afterwards; otherwise the text stays in the box.
                    Pesquisa.Opcoes.First().Informacao = informacaoPesquisa.ToStringEmptyWhenNull();
                    Pesquisa.Contexto.PesquisarCommand.Execute(1);

                    if (!informacaoPesquisa.IsObjectIdDefaultOrEmpty())
                        Pesquisa.Opcoes.First().Informacao = string.Empty;
                }
            }

            var Identificador = navigationParameters["Identificador"] as string;
            if (!string.IsNullOrEmpty(Identificador))
            {
                // Search by identifier, then Limpar resets the search context.
                Pesquisa.Opcoes.First().Informacao = Identificador.ToStringEmptyWhenNull();
                Pesquisa.Contexto.PesquisarCommand.Execute(1);
                Pesquisa.Contexto.Limpar();
            }

            // Base handling runs last, after both preset searches above.
            base.OnParametroInformado(sender, navigationParameters);
        }

        /// <summary>
        /// Builds promissory-note data for the selection and hands it to the
        /// ImprimirNotaPromissoria overload below. The loader is hidden in finally on every path,
        /// including the early return and exceptions.
        /// </summary>
        private async Task ImprimirNotaPromissoria()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo nota promissória...");

                // With more than one selected item the user may merge them: the note is due on the
                // latest due date and carries the sum of values. Example: values 100, 150 and 200
                // with due dates D1 < D2 < D3 give one note of 450 due on D3, listing every
                // document.
                if (ItensSelecionados.Count() > 1 && DialogoFactory.MostrarDialogoSimNao("Imprimir promissória única?") == MessageBoxResult.Yes)
                {
                    var dadosRelatorioNotaPromissoria = await RetornarDadosRelatorioNotaPromissoria(ItensSelecionados.Max(a => a.To<RecebimentoViewModel>().Vencimento), ItensSelecionados.Sum(a => a.Valor), ItensSelecionados);
                    // The merged note is printed and the per-item loop below is skipped.
                    ImprimirNotaPromissoria(new List<IDadosRelatorioNotaPromissoria> { dadosRelatorioNotaPromissoria });
                    return;
                }

                // Otherwise each item gets its own note with its own due date and value, and all
                // are printed in one call.
                var resultado = new List<IDadosRelatorioNotaPromissoria>();
                foreach (var item in ItensSelecionados)
                {
                    var impressoNotaPromissoria = await RetornarDadosRelatorioNotaPromissoria(item.To<RecebimentoViewModel>().Vencimento, item.Valor, new List<ViewModelPagamentoRecebimentoBase<RecebimentoDto>> { item });
                    resultado.Add(impressoNotaPromissoria);
                }

                ImprimirNotaPromissoria(resultado);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Fills one note from the logged company (emitter) and the first parcel (client). The
        /// object is already complete when returned; the Task only hands it back to the async
        /// caller.
        /// </summary>
        private Task<DadosRelatorioNotaPromissoria> RetornarDadosRelatorioNotaPromissoria(DateTime vencimento, decimal valor, IEnumerable<ViewModelPagamentoRecebimentoBase<RecebimentoDto>> parcelas)
        {
            var impressoNotaPromissoria = new DadosRelatorioNotaPromissoria
            {
                DataImpressao = DateTime.Now,
                Vencimento = vencimento
            };
            impressoNotaPromissoria.VencimentoExtenso = impressoNotaPromissoria.Vencimento.DataPorExtenso();
            impressoNotaPromissoria.Valor = valor;
            impressoNotaPromissoria.ValorExtenso = impressoNotaPromissoria.Valor.DecimalPorExtenso();
            Pessoa empresaLogada = Sessao.Perfis.ItemSelecionado.Empresa;
            impressoNotaPromissoria.NomeEmitente = empresaLogada.Nome;
            impressoNotaPromissoria.CidadeEmitente = empresaLogada.Municipio.Nome;
            impressoNotaPromissoria.UfEmitente = empresaLogada.Municipio.Uf.Sigla;
            impressoNotaPromissoria.CnpjEmitente = empresaLogada.CpfCnpj.FormatarCpfCnpj();
            // Client data comes from the first parcel only, so a merged note names whoever the
            // first selected item belongs to. With no parcels the client fields are null.
            var primeiroItem = parcelas.FirstOrDefault();
            impressoNotaPromissoria.NomeCliente = primeiroItem?.NomePessoa;
            impressoNotaPromissoria.EnderecoCliente = primeiroItem?.Pessoa.EnderecoPrincipal.ToText;
            // Documents are de-duplicated and joined with "/". Example: parcels of documents 123,
            // 123 and 124 give "Documento(s) 123/124"; if the first parcel has observation "Ref",
            // the text becomes "Ref", a new line, then that same list.
            impressoNotaPromissoria.Observacao = string.IsNullOrEmpty(primeiroItem?.Observacao) ?
                $"Documento(s) {string.Join("/", parcelas.DistinctBy(x => x.Documento).Select(x => x.Documento))}" :
                $"{primeiroItem.Observacao}\nDocumento(s) {string.Join("/", parcelas.DistinctBy(x => x.Documento).Select(x => x.Documento))}";
            impressoNotaPromissoria.CnpjCpfClienteFormatado = primeiroItem?.Pessoa.CpfCnpjFormatado;
            return Task.Factory.StartNew(() => impressoNotaPromissoria);
        }

        /// <summary>
        /// ImprimirNotaPromissoria40Colunas picks the output. When on, each note is printed as its
        /// own job on the non-fiscal printer; when off, all notes go into one report shown in a
        /// preview.
        /// </summary>
        private void ImprimirNotaPromissoria(IEnumerable<IDadosRelatorioNotaPromissoria> dadosRelatorioNotaPromissoria)
        {
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirNotaPromissoria40Colunas.Valor)
            {
                foreach (var itemNotaPromissoria in dadosRelatorioNotaPromissoria)
                {
                    IRelatorio relatorio;
                    // Any roll size other than CincoQuatroPontoFourCinco uses the 79/80 mm layout;
                    // that single value selects the 56/57/58 mm layout. Both receive the left
                    // margin and RollPaper settings.
                    if (DadosSistema.TamanhoBobina != TamanhoBobina.CincoQuatroPontoFourCinco)
                    {
                        relatorio = new NotaPromissoria79Mm80Mm(DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                        {
                            Parametros = new Parametros
                            {
                                Objeto = new List<IDadosRelatorioNotaPromissoria> { itemNotaPromissoria }
                            }
                        };
                    }
                    else
                    {
                        relatorio = new NotaPromissoria56Mm57Mm58Mm(DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                        {
                            Parametros = new Parametros
                            {
                                Objeto = new List<IDadosRelatorioNotaPromissoria> { itemNotaPromissoria }
                            }
                        };
                    }

                    _impressoraNaoFiscalService.Imprimir(relatorio);
                }
            }
            else
            {
                var notaPromissoria = new Otus.Infraestrutura.Reports.NotaPromissoria
                {
                    Parametros = new Parametros
                    {
                        Objeto = dadosRelatorioNotaPromissoria
                    }
                };
                // Processar builds one report holding every note, and ShowPreviewDialog shows it
                // modally.
                notaPromissoria.Processar().ShowPreviewDialog();
            }
        }

        /// <summary>
        /// Enabled when at least one selected item is late or pending and active (Any, while the
        /// carnê and settle checks require All), and never when IsSistemaZenriZoMEI is true.
        /// Example: one pending and one settled item selected still enables it, and both get notes.
        /// </summary>
        private bool PodeImprimirNotaPromissoria()
        {
            return Itens != null
                   && ItensSelecionados.Any(a => (a.Situacao.Is<Atrasada>()
                                                  || a.Situacao.Is<Pendente>()) && a.Ativo)
                   && !DadosSistema.IsSistemaZenriZoMEI;
        }

        /// <summary>
        /// Opens the attachments screen for the current Itens.Selecionado, passing its DTO and a
        /// new RecebimentoAnexosViewModel built on it.
        /// </summary>
        private void Anexar()
        {
            var parameters = new NavigationParameters
            {
                { "Dto", Itens.Selecionado.Dto },
                { "RecebimentoAnexosViewModel", new RecebimentoAnexosViewModel(Itens.Selecionado.Dto) }
            };
            Navegar(typeof(RecebimentoAnexosFichaView).Name, navigationResult =>
            {

            },
                parameters);
            // The handler is subscribed after Navegar is called and removes itself the first time
            // Navigated fires, so it runs once.
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            NavigationService.Navigated -= NavigationServiceOnNavigated;
        }

        /// <summary>
        /// ImprimirCarne40Colunas picks the output. When on, each client's carnê goes to the
        /// non-fiscal printer; when off, each is shown in its own modal preview, one after another.
        /// </summary>
        private void ImprimirCarne()
        {
            if (DadosSistema.ConfiguracaoDto.Financeiro.ImprimirCarne40Colunas.Valor)
            {
                foreach (var relatorio in GerarRelatorioCarne40Colunas())
                {
                    _impressoraNaoFiscalService.Imprimir(relatorio);
                }
            }
            else
            {
                foreach (var relatorio in GerarRelatorioCarne())
                {
                    relatorio.ShowPreviewDialog();
                }
            }
        }

        /// <summary>
        /// Builds one carnê report per client: the selection is grouped by Pessoa.Id and each group
        /// becomes one DadosRelatorioCarne.
        /// </summary>
        private IEnumerable<XtraReport> GerarRelatorioCarne()
        {
            var resultado = new List<XtraReport>();
            var itensAgrupadosPorPessoaList = ItensSelecionados.GroupBy(x => x.Pessoa.Id);

            // Asked once, before the loop, so the cover answer applies to every client's carnê.
            var imprimirCapaContraCapa = DialogoFactory.MostrarDialogoSimNao("Imprimir capa e contra capa?") == MessageBoxResult.Yes;

            foreach (var itensAgrupadosPorPessoa in itensAgrupadosPorPessoaList)
            {
                var dadosRelatorioCarne = new DadosRelatorioCarne();
                foreach (var item in itensAgrupadosPorPessoa)
                {
                    // Each item repeats its group's total in TotalDuplicatas. Example: a client
                    // with parcels of 100 and 50 gets 150 on both items, and another client in the
                    // same selection gets its own total.
                    var dadosRelatorioCarneItem = new DadosRelatorioCarneItem
                    {
                        Documento = item.Documento,
                        Ordem = item.Ordem,
                        Vencimento = item.To<RecebimentoViewModel>().Vencimento,
                        TotalDuplicatas = itensAgrupadosPorPessoa.Sum(a => a.Valor),
                        ValorParcela = item.Valor,
                        Referencia = item.Dto.Referencia,
                        Juro = item.Dto.PercentualJuro,
                        Multa = item.Dto.PercentualMulta
                    };

                    // Emitter and client fields are copied onto every item. Client data comes from
                    // the group's first item, which is the same person because the group key is
                    // Pessoa.Id.
                    var empresaLogada = Sessao.Perfis.ItemSelecionado.Empresa;
                    dadosRelatorioCarneItem.NomeEmitente = empresaLogada.Nome;
                    dadosRelatorioCarneItem.FantasiaEmitente = empresaLogada.Fantasia;
                    dadosRelatorioCarneItem.EnderecoEmitente = empresaLogada.EnderecoToText;
                    dadosRelatorioCarneItem.CpfCnpjEmitente = empresaLogada.CpfCnpjFormatado;
                    dadosRelatorioCarneItem.TelefoneEmitente = empresaLogada.Telefone;
                    var primeiroItem = itensAgrupadosPorPessoa.FirstOrDefault();
                    dadosRelatorioCarneItem.NomeCliente = primeiroItem?.NomePessoa;
                    dadosRelatorioCarneItem.EnderecoCliente = primeiroItem?.Pessoa.EnderecoPrincipal.ToText;
                    dadosRelatorioCarneItem.CpfCnpjCliente = primeiroItem?.Pessoa.CpfCnpjFormatado;
                    dadosRelatorioCarneItem.TelefoneCliente = primeiroItem?.Pessoa.TelefonePrincipal.Numero;
                    dadosRelatorioCarneItem.IsImpressaoIndividual = true;
                    dadosRelatorioCarne.CarneItens.Add(dadosRelatorioCarneItem);
                }

                // The cover choice goes into the constructor, and Processar turns the filled
                // parameters into the XtraReport that is collected.
                var carneDeRecebimento = new CarneDeRecebimento(imprimirCapaContraCapa)
                {
                    Parametros = new Parametros
                    {
                        Objeto = dadosRelatorioCarne
                    },
                };
                resultado.Add(carneDeRecebimento.Processar());
            }

            return resultado;
        }

        /// <summary>
        /// The 40-column variant uses the same grouping by Pessoa.Id, but emitter, client, interest
        /// and penalty are set once on the carnê header instead of on each item.
        /// </summary>
        private IEnumerable<XtraReport> GerarRelatorioCarne40Colunas()
        {
            var resultado = new List<XtraReport>();
            var itensAgrupadosPorPessoaList = ItensSelecionados.GroupBy(x => x.Pessoa.Id);
            foreach (var itensAgrupadosPorPessoa in itensAgrupadosPorPessoaList)
            {
                var dadosRelatorioCarne = new DadosRelatorioCarne40Colunas();
                var empresaLogada = Sessao.Perfis.ItemSelecionado.Empresa;
                dadosRelatorioCarne.NomeEmitente = empresaLogada.Nome;
                dadosRelatorioCarne.FantasiaEmitente = empresaLogada.Fantasia;
                dadosRelatorioCarne.EnderecoEmitente = empresaLogada.EnderecoToText;
                dadosRelatorioCarne.TelefoneEmitente = empresaLogada.Telefone;
                var primeiroItem = itensAgrupadosPorPessoa.FirstOrDefault();
                dadosRelatorioCarne.NomeCliente = primeiroItem?.NomePessoa;
                dadosRelatorioCarne.DocumentoCliente = primeiroItem?.Pessoa.CpfCnpjFormatado;
                // A GroupBy group always has at least one element, so primeiroItem is set here.
                // Interest and penalty for the whole carnê come from that first item only.
                dadosRelatorioCarne.Juro = primeiroItem.Dto.PercentualJuro;
                dadosRelatorioCarne.Multa = primeiroItem.Dto.PercentualMulta;
                // Parcels print in Documento, then Ordem order. Example: (124,1), (123,2), (123,1)
                // print as 123-1, 123-2, 124-1.
                foreach (var item in itensAgrupadosPorPessoa.OrderBy(x => x.Documento).ThenBy(x => x.Ordem))
                {
                    var dadosRelatorioCarneItem = new DadosRelatorioCarneItem40Colunas
                    {
                        Documento = item.Documento,
                        Ordem = item.Ordem,
                        Vencimento = item.To<RecebimentoViewModel>().Vencimento,
                        ValorParcela = item.Valor,
                        Referencia = item.Dto.Referencia,
                        IsImpressaoIndividual = true
                    };

                    dadosRelatorioCarne.CarneItens.Add(dadosRelatorioCarneItem);
                }

                IRelatorio relatorio;
                // Same roll-size choice as the promissory note, except that the 79/80 mm carnê
                // takes no left margin.
                if (DadosSistema.TamanhoBobina != TamanhoBobina.CincoQuatroPontoFourCinco)
                {
                    relatorio = new CarneDeRecebimento79Mm80Mm(DadosSistema.RollPaper)
                    {
                        Parametros = new Parametros
                        {
                            Objeto = dadosRelatorioCarne
                        }
                    };
                }
                else
                {
                    relatorio = new CarneDeRecebimento56Mm57Mm58Mm(DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                    {
                        Parametros = new Parametros
                        {
                            Objeto = dadosRelatorioCarne
                        }
                    };
                }

                resultado.Add(relatorio.Processar());
            }

            return resultado;
        }

        /// <summary>
        /// Requires a non-empty selection in which every item is late or pending and active. A
        /// single settled or inactive item disables it.
        /// </summary>
        private bool PodeImprimirCarne()
        {
            if (Itens == null) return false;
            return ItensSelecionados.Any()
                   && ItensSelecionados.All(a => (a.Situacao.Is<Atrasada>()
                                                  || a.Situacao.Is<Pendente>()) && a.Ativo);
        }

        /// <summary>
        /// Opens the generated boleto PDF through Process.Start, and errors are shown in a dialog.
        /// AtualizarDtosItensExistentes runs on every path, including an empty file name and a
        /// failure.
        /// </summary>
        private async void ImprimirBoleto()
        {
            try
            {
                var arquivo = await ObterArquivoBoleto();
                if (arquivo.IsNullOrEmpty()) return;
                Process.Start(arquivo);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                AtualizarDtosItensExistentes();
            }
        }

        /// <summary>
        /// Validates the selection, then splits it by EmitirBoletoPorDePagar into remotely created
        /// and locally generated boletos. It returns one PDF path in each of three cases: only
        /// remote, only local, or both merged.
        /// </summary>
        private async Task<string> ObterArquivoBoleto()
        {
            BoletoEmissaoService.ValidarEmissao(ItensSelecionados.Select(x => x.Dto));
            var dePagar = ItensSelecionados.Where(x => x.Dto.EmitirBoletoPorDePagar).ToList();
            var convencionais = ItensSelecionados.Where(x => !x.Dto.EmitirBoletoPorDePagar).ToList();
            // Only flagged items: IDePagarModuleService creates them, the credit balance is
            // checked, and the response is written to a local file.
            if (!convencionais.Any())
            {
                var response = await DadosSistema.GetService()
                    .Canal<IDePagarModuleService, Task<ArquivoBoletoDto>>(service => service.CriarBoleto(dePagar.Select(x => x.Dto)));
                await VerificarCreditosDePagar();
                return BoletoDePagarService.GerarArquivoLocal(response);
            }

            // Only conventional items: every DTO becomes a proxy, and BoletoService renders them
            // all into one PDF.
            if (!dePagar.Any())
            {
                return BoletoService.ObterArquivoPdf(convencionais.Select(x => _boletoProxyService.RetornarBoletoProxy(x.Dto)).ToList());
            }

            // Mixed selection: the remote file is produced first and its pages lead the merged
            // PDF, followed by the local boletos.
            var arquivoBoletosDePagar = await ObterArquivoBoletosDePagar(dePagar);
            var arquivoBoletosConvencionais = BoletoService.ObterArquivoPdf(convencionais.Select(x => _boletoProxyService.RetornarBoletoProxy(x.Dto)).ToList());
            return MesclarArquivosPdf(arquivoBoletosDePagar, arquivoBoletosConvencionais);
        }

        private async Task<string> ObterArquivoBoletosDePagar(IEnumerable<ViewModelPagamentoRecebimentoBase<RecebimentoDto>> dePagar)
        {
            var response = await DadosSistema.GetService()
                .Canal<IDePagarModuleService, Task<ArquivoBoletoDto>>(service => service.CriarBoleto(dePagar.Select(x => x.Dto)));
            await VerificarCreditosDePagar();
            var arquivoBoletosDePagar = BoletoDePagarService.GerarArquivoLocal(response);
            return arquivoBoletosDePagar;
        }

        /// <summary>
        /// Warns, without stopping the flow, when remaining credits are at or below
        /// QuantidadeMinimaCreditoDePagar. Example: with a minimum of 10, a balance of 10 shows the
        /// warning and 11 does not. It runs after every remote creation.
        /// </summary>
        private async Task VerificarCreditosDePagar()
        {
            var response = await DadosSistema.GetService().Canal<IDePagarModuleService, Task<MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta.CreditosResponse>>(service => service.ObterCreditosDePagar());
            if (response.creditos <= DadosSistema.ConfiguracaoDto.Geral.QuantidadeMinimaCreditoDePagar.Valor)
            {
                DialogoFactory.MostrarDialogoConfirma($"Atenção! Restam {response.creditos} créditos para emissão de boletos na plataforma DePagar. Verifique o saldo.");
            }
        }

        /// <summary>
        /// Concatenates the given PDFs page by page into a new file whose path is a temp file name
        /// with ".tmp" replaced by ".pdf". Null or empty paths are skipped.
        /// </summary>
        private static string MesclarArquivosPdf(params string[] arquivos)
        {
            var mergedFilePath = Path.GetTempFileName().Replace(".tmp", ".pdf");
            var pdfReaders = new List<PdfReader>();
            using (var output = new FileStream(mergedFilePath, FileMode.Create))
            using (var doc = new Document())
            {
                var copy = new PdfCopy(doc, output);
                doc.Open();
                foreach (var file in arquivos)
                {
                    if (string.IsNullOrEmpty(file)) continue;
                    var reader = new PdfReader(file);
                    pdfReaders.Add(reader);
                    // iText pages are numbered from 1, so the loop runs from 1 through
                    // NumberOfPages inclusive.
                    for (var i = 1; i <= reader.NumberOfPages; i++)
                    {
                        copy.AddPage(copy.GetImportedPage(reader, i));
                    }
                }
            }

            // Readers are closed only after the using blocks have closed the document and the
            // output stream.
            foreach (var pdfReader in pdfReaders)
            {
                pdfReader.Close();
            }

            return mergedFilePath;
        }

        /// <summary>
        /// Every selected item must be a RecebimentoViewModel with a pending boleto; a failed cast
        /// counts as false. It is never enabled when IsSistemaZenriZoMEI is true.
        /// </summary>
        private bool PodeImprimirBoleto()
        {
            if (Itens == null) return false;
            return ItensSelecionados.Any()
                   && ItensSelecionados.All(a => a.To<RecebimentoViewModel>()?.IsBoletoPendente ?? false)
                   && !DadosSistema.IsSistemaZenriZoMEI;
        }

        /// <summary>
        /// Builds the boleto, turns it into a configured sender through ObterEnvioEmailService,
        /// registers that sender and sends it. Any exception, including the "will not be sent" ones
        /// thrown when the user cancels, goes to ShowLastException, and nothing is sent.
        /// </summary>
        private async void EnviarBoleto()
        {
            try
            {
                var boleto = await ObterArquivoBoleto();
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(boleto));
                await EmailServiceFactory.Create().Enviar();
                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!");
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Assembles the SMTP sender in a fixed order: settings, boleto attachment, body template,
        /// optional fiscal-invoice attachment, optional user review, then the factory chain.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(string boleto)
        {
            var configuracaoEmail = ObterConfiguracoesEmail();
            // The sender's own address gets a blind copy only when EnviarCopiaRemetente is set.
            var emailCcOculto = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;
            // The recipient, the name in the body and the PDF password all come from the first
            // selected item's person.
            var pessoa = ItensSelecionados.FirstOrDefault().Pessoa;
            // Example: document 123 with orders 1 and 2 gives "Boleto_123-1_123-2 " plus a new
            // GUID and ".pdf", so repeated sends get distinct names.
            var nomeArquivoPdf = $"Boleto_{string.Join("_", ItensSelecionados.Select(x => $"{x.Documento}-{x.Ordem}"))} {Guid.NewGuid()}.pdf";

            var emailDestinatario = pessoa.EmailCobrancaPrincipal.Endereco;

            var anexos = new Lista<AnexoEmail>();

            if (!boleto.IsNullOrEmpty() && !nomeArquivoPdf.IsNullOrEmpty())
            {
                // Protection needs the setting on and a CpfCnpj of at least 6 characters after
                // RemoveCaracteresAlfanumerico. Its CopiarTexto(6) value serves as both user and
                // owner password, and the file keeps printing and copying rights. The protected
                // copy sits beside the original with "_protegido" appended.
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                {
                    string diretorio = Path.GetDirectoryName(boleto);
                    string nomeArquivoSemExtensao = Path.GetFileNameWithoutExtension(boleto);
                    string outputFilePath = Path.Combine(diretorio, $"{nomeArquivoSemExtensao}_protegido.pdf");
                    using (Stream input = new FileStream(boleto, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (Stream output = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        PdfReader reader = new PdfReader(input);
                        PdfEncryptor.Encrypt(reader, output, PdfWriter.ENCRYPTION_AES_128, pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6), pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6), PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_COPY);
                    }

                    anexos.Adicionar(new AnexoEmail(outputFilePath, nomeArquivoPdf));
                }
                else
                {
                    anexos.Adicionar(new AnexoEmail(boleto, nomeArquivoPdf));
                }
            }

            // Must run before the Email object is built, because it rewrites ModeloEmail.Corpo in
            // place and ComCorpo reads it.
            PreencherCorpoEmail(configuracaoEmail);

            // Only the first selected item's references decide whether a fiscal invoice is
            // attached.
            if (!ItensSelecionados.FirstOrDefault().Dto.ContratoReferenciaFaturaFiscal.IsNullOrEmpty() ||
                !ItensSelecionados.FirstOrDefault().Dto.MovimentacaoReferenciaFaturaFiscal.IsNullOrEmpty())
            {
                var faturaFiscal = RetornarFaturaFiscal();
                using (var ms = new MemoryStream())
                {
                    // The invoice report is exported to memory, then written to a new temp path
                    // with ".pdf" in place of ".tmp".
                    new RelatorioFaturaFiscal(faturaFiscal).Processar().ExportToPdf(ms);
                    string caminhoArquivo = Path.GetTempFileName().Replace(".tmp", ".pdf");
                    File.WriteAllBytes(caminhoArquivo, ms.ToArray());
                    anexos.Adicionar(new AnexoEmail(caminhoArquivo, $"Fatura_fiscal_{string.Join("_", ItensSelecionados.Select(x => $"{x.Documento}-{x.Ordem}"))} {Guid.NewGuid()}.pdf"));
                }
            }

            var email = new Email()
                .ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
                .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
                .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
                .ComEmailDestinatario(emailDestinatario)
                .ComAnexos(anexos);

            // The user reviews the message when automatic sending is off or the person's
            // EmailPrincipal is empty.
            if (!configuracaoEmail.EnviarEmailAutomaticamente
                || pessoa.EmailPrincipal.Endereco.IsEmpty())
            {
                // Any result other than OK aborts by throwing. The recipient check that follows
                // reads the Email object, not the local emailDestinatario.
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, email, new EnviarEmail()) != MessageBoxResult.OK)
                {
                    throw new Exception("O e-mail não será enviado.");
                }

                if (email.EmailDestinatario.IsNullOrEmpty())
                {
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
                }
            }

            var enviarEmailService = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(email.Assunto)
                .SetarEmailCopiaOculta(emailCcOculto, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetenteParaResposta(email.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                .AdicionarDestinatarios(email.EmailDestinatario, email.EmailDestinatario)
                .SetarMensagem(email.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Null attachments are skipped, and each remaining file is added under its display
            // name.
            foreach (var item in email.Anexos.Itens.Where(x => x.IsNotNull()))
            {
                enviarEmailService.AdicionarAnexo(item.CaminhoArquivo, item.NomeArquivo);
            }

            return enviarEmailService;
        }

        /// <summary>
        /// Blocks on .Result until the boleto e-mail settings arrive.
        /// </summary>
        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            return _service
                .Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailBoletoAsync()).Result;
        }

        /// <summary>
        /// Renders the selected boleto parcels as HTML and puts it, with the first person's name,
        /// in place of the Pessoa and TituloPagar tags in ModeloEmail.Corpo.
        /// </summary>
        private void PreencherCorpoEmail(ConfiguracaoEmailDto configuracaoEmail)
        {
            var relatorioParcelaStream = new MemoryStream();
            try
            {
                var parcelasReport = ObterDadosParcelaReport(ItensSelecionados.Select(x => x.Dto));
                Parcela.Criar()
                    .ComDadosParcelas(parcelasReport)
                    .Build()
                    .ExportToHtml(relatorioParcelaStream);

                // The export leaves the stream at its end, so it is rewound before the HTML is
                // read.
                relatorioParcelaStream.Seek(0, SeekOrigin.Begin);
                var relatorioParcelaHtml = new StreamReader(relatorioParcelaStream).ReadToEnd();
                configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo
                    .Replace(TagEmailModeloFinanceiro.Pessoa.RetornarDescricao(), ItensSelecionados.FirstOrDefault().Pessoa.Nome)
                    .Replace(TagEmailModeloFinanceiro.TituloPagar.RetornarDescricao(), relatorioParcelaHtml);
            }
            finally
            {
                relatorioParcelaStream.Close();
            }
        }

        /// <summary>
        /// Only DTOs with IsBoleto become report rows. The query is deferred and runs when the
        /// report consumes it, and Ordem is passed as text.
        /// </summary>
        private static IEnumerable<DadosParcelaReport> ObterDadosParcelaReport(IEnumerable<RecebimentoDto> recebimentos)
        {
            return recebimentos.Where(x => x.IsBoleto).Select(parcela => DadosParcelaReport
                .Criar()
                .ComValor(parcela.Valor)
                .ComDataEmissao(parcela.DataInclusao)
                .ComDataVencimento(parcela.DataVencimento)
                .ComDocumento(parcela.Documento)
                .ComJuro(parcela.Juro)
                .ComMulta(parcela.Multa)
                .ComOrdem(parcela.Ordem.ToString())
                .ComValorTotal(parcela.ValorTotal)
                .ComValorQuitacao(parcela.ValorQuitacao));
        }

        /// <summary>
        /// Enabled in two ways. If every selected item references a fiscal invoice (contract or
        /// movement), sharing is enabled even without a pending boleto or when IsSistemaZenriZoMEI
        /// is true. Otherwise the PodeEnviarBoleto rule applies.
        /// </summary>
        private bool PodeCompartilharWhatsApp()
        {
            if (Itens == null) return false;
            if (ItensSelecionados.Any() && ItensSelecionados.All(a => !a.Dto.ContratoReferenciaFaturaFiscal.IsNullOrEmpty() || !a.Dto.MovimentacaoReferenciaFaturaFiscal.IsNullOrEmpty()))
            {
                return true;
            }
            return ItensSelecionados.Any()
                   && ItensSelecionados.All(a => a.To<RecebimentoViewModel>()?.IsBoletoPendente ?? false)
                   && !DadosSistema.IsSistemaZenriZoMEI;
        }

        /// <summary>
        /// Same rule as PodeImprimirBoleto.
        /// </summary>
        private bool PodeEnviarBoleto()
        {
            if (Itens == null) return false;
            return ItensSelecionados.Any()
                   && ItensSelecionados.All(a => a.To<RecebimentoViewModel>()?.IsBoletoPendente ?? false)
                   && !DadosSistema.IsSistemaZenriZoMEI;
        }

        /// <summary>
        /// Sends the selection's fiscal invoice and/or boleto to a WhatsApp number chosen by the
        /// user. A cancelled or empty number ends silently, and any exception is shown as a dialog.
        /// </summary>
        public async Task CompartilharWhatsApp()
        {
            try
            {
                string telefone = RetornarNumeroWhatsAppDestinatario();
                if (string.IsNullOrEmpty(telefone))
                {
                    return;
                }

                var arquivosFaturaFiscal = new List<DadosArquivoFtp>();
                var arquivosBoleto = new List<DadosArquivoFtp>();

                // The first selected item decides whether an invoice is generated. The PDF is sent
                // as Base64 under a name built from documents, orders and a GUID.
                if (!ItensSelecionados.FirstOrDefault().Dto.ContratoReferenciaFaturaFiscal.IsNullOrEmpty() ||
                !ItensSelecionados.FirstOrDefault().Dto.MovimentacaoReferenciaFaturaFiscal.IsNullOrEmpty())
                {
                    var faturaFiscal = RetornarFaturaFiscal();
                    DadosArquivoFtp dadosArquivoFaturaFiscal;
                    using (var ms = new MemoryStream())
                    {
                        new RelatorioFaturaFiscal(faturaFiscal).Processar().ExportToPdf(ms);
                        dadosArquivoFaturaFiscal = DadosArquivoFtp.Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo($"Fatura_Fiscal_{string.Join("_", ItensSelecionados.Select(x => $"{x.Documento}-{x.Ordem}"))} {Guid.NewGuid()}.pdf")
                            .ComArquivoBase64(Convert.ToBase64String(ms.ToArray()))
                        ).ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.FATURA_FISCAL)
                         .ComTipoArquivoCompartilhando("Fatura fiscal");
                    }

                    if (dadosArquivoFaturaFiscal.IsNotNull())
                    {
                        arquivosFaturaFiscal.Add(dadosArquivoFaturaFiscal);
                    }

                    // When the boleto rule fails for the selection (for example, invoices with no
                    // pending boleto), only the invoice is shared and the boleto steps are
                    // skipped.
                    if (!PodeImprimirBoleto())
                    {
                        await CompartilharArquivosAsync(arquivosFaturaFiscal, telefone);
                        return;
                    }
                }

                var nomeArquivo = $"Boleto_{string.Join("_", ItensSelecionados.Select(x => $"{x.Documento}-{x.Ordem}"))} {Guid.NewGuid()}.pdf";
                var arquivoBoleto = await ObterArquivoBoleto();
                DadosArquivoFtp dadosArquivoBoleto;

                // Same password rule as the e-mail path. When protection is on, the protected copy
                // is read and encoded instead of the original.
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && ItensSelecionados.FirstOrDefault().Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                {
                    string diretorio = Path.GetDirectoryName(arquivoBoleto);
                    string nomeArquivoSemExtensao = Path.GetFileNameWithoutExtension(arquivoBoleto);
                    string outputFilePath = Path.Combine(diretorio, $"{nomeArquivoSemExtensao}_protegido.pdf");
                    using (Stream input = new FileStream(arquivoBoleto, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (Stream output = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        PdfReader reader = new PdfReader(input);
                        PdfEncryptor.Encrypt(reader, output, PdfWriter.ENCRYPTION_AES_128, ItensSelecionados.FirstOrDefault().Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6), ItensSelecionados.FirstOrDefault().Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6), PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_COPY);
                    }

                    dadosArquivoBoleto = DadosArquivoFtp.Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivo).ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(outputFilePath))))
                        .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.BOLETO)
                        .ComTipoArquivoCompartilhando("Boleto");
                }
                else
                {
                    dadosArquivoBoleto = DadosArquivoFtp.Criar().ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivo).ComArquivoBase64(Convert.ToBase64String(File.ReadAllBytes(arquivoBoleto))))
                        .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.BOLETO)
                        .ComTipoArquivoCompartilhando("Boleto");
                }

                if (dadosArquivoBoleto.IsNotNull())
                {
                    arquivosBoleto.Add(dadosArquivoBoleto);
                }

                // The boleto goes first, then any invoice, in a single share call.
                await CompartilharArquivosAsync(arquivosBoleto.Concat(arquivosFaturaFiscal), telefone);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Builds the invoice data from the first selected item. A movement reference takes
        /// precedence over a contract reference when both are set.
        /// </summary>
        private MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.FaturaFiscalDto RetornarFaturaFiscal()
        {
            MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.FaturaFiscalDto faturaFiscal;
            if (!ItensSelecionados.FirstOrDefault().Dto.MovimentacaoReferenciaFaturaFiscal.IsNullOrEmpty())
            {
                // Movement path: company, person, number and observation come from the movement,
                // and each item uses the product's internal code, description and net total.
                var movimentacao = _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(x => x.ObterMovimentacao(ItensSelecionados.FirstOrDefault().Dto.MovimentacaoReferenciaFaturaFiscal)).Result;

                faturaFiscal = new MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.FaturaFiscalDto
                {
                    Empresa = movimentacao.Empresa,
                    Pessoa = movimentacao.Pessoa,
                    Itens = movimentacao.Itens.Select(x => new ItemFaturaFiscalDto
                    {
                        Codigo = x.ProdutoServico.CodigoInterno,
                        Descricao = x.ProdutoServico.Descricao,
                        TotalLiquido = x.TotalLiquido
                    }),
                    Numero = movimentacao.Numero,
                    Observacao = movimentacao.Observacao
                };
            }
            else
            {
                // Contract path: the company is loaded by the logged company's id, and each
                // contracted service contributes its code, description and Valor. Both Itens
                // projections are deferred until the report enumerates them.
                var contrato = _service.Canal<IGestaoContratoModuleService, GestaoContratoDto>(x => x.ObterContratoPorId(ItensSelecionados.FirstOrDefault().Dto.ContratoReferenciaFaturaFiscal));
                faturaFiscal = new MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.FaturaFiscalDto
                {
                    Empresa = _service.Canal<IPessoaModuleService, PessoaDto>(x => x.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id)),
                    Pessoa = contrato.Pessoa,
                    Itens = contrato.Servicos.Select(x => new ItemFaturaFiscalDto
                    {
                        Codigo = x.ProdutoServicoEmpresa.ProdutoServico.CodigoInterno,
                        Descricao = x.ProdutoServicoEmpresa.ProdutoServico.Descricao,
                        TotalLiquido = x.Valor
                    }),
                    Numero = contrato.NumeroContrato,
                    Observacao = contrato.Observacao
                };
            }

            return faturaFiscal;
        }

        /// <summary>
        /// Picks the destination from the person reloaded from the server: the WhatsApp number if
        /// set, then all mobiles, falling back to the main phone only when the list is still empty.
        /// Returns null when the user cancels.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario()
        {
            var pessoa = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(ItensSelecionados.FirstOrDefault()?.Pessoa?.Id));
            var telefones = new List<TelefoneDto>();
            if (!string.IsNullOrEmpty(pessoa.TelefoneWhatsApp.Numero))
            {
                telefones.Add(pessoa.TelefoneWhatsApp);
            }

            telefones.AddRange(pessoa.Celulares);
            if (!telefones.Any())
            {
                telefones.Add(pessoa.TelefonePrincipal);
            }

            // With several candidates the user picks one from a combo, and cancelling gives null.
            // Example: a WhatsApp number plus one mobile shows both.
            if (telefones.Count > 1)
            {
                var telefoneDto = DialogoFactory.MostrarDialogoComboBox("Informe o celular com DDD e número.",
                    "WhatsApp", telefones, nameof(TelefoneDto.ToText));
                return telefoneDto?.Numero;
            }

            // Otherwise the single candidate pre-fills an editable text prompt, and any result
            // other than OK returns null.
            var telefone = string.Empty;
            if (telefones.Count == 1)
            {
                telefone = telefones.FirstOrDefault().Numero;
            }

            if (DialogoFactory.MostrarDialogoEntradaString(ref telefone, "WhatsApp",
                    "Informe o celular com DDD e número.") != MessageBoxResult.OK)
            {
                return null;
            }

            return telefone;
        }

        /// <summary>
        /// Uses the WhatsApp message from auxiliary settings when no template reference is
        /// configured; otherwise it fetches the template by reference, blocking on .Result. Server
        /// address and emitter CPF/CNPJ are passed only when there are files.
        /// </summary>
        private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            var mensagemWhatsApp = string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Financeiro.ModeloMensagemBoleto.Referencia)
                ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                : DadosSistema.GetService().Canal<IMensagemWhatsappModeloModuleService, Task<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>>(service => service.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Financeiro?.ModeloMensagemBoleto?.Referencia))
                    .Result.Mensagem;

            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComArquivos(arquivos)
                .ComMensagemWhatsApp(mensagemWhatsApp)
                .ComEnderecoServidor(arquivos.Any() ? DadosSistema.EnderecoServidorWhatsApp : string.Empty)
                .ComCpfCnpjEmitente(arquivos.Any() ? DadosSistema.EmpresaLogada.CpfCnpj : string.Empty)
                .Compartilhar()
                .ContinueWith(task =>
                {
                    // Awaiting the ContinueWith makes the caller wait for this block. A fault
                    // shows the exception, a non-empty returned text is shown as a message, and
                    // the success dialog appears only for shares without files.
                    if (task.IsFaulted)
                    {
                        task.Exception.ShowLastException();
                        return;
                    }

                    if (!string.IsNullOrEmpty(task.Result))
                    {
                        DialogoFactory.MostrarDialogoConfirma(task.Result);
                        return;
                    }

                    if (!arquivos.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
                    }
                });
        }

        /// <summary>
        /// Maximizes the window and opens the report screen. The VoltarAction restores the window
        /// size when the user comes back.
        /// </summary>
        private void Visualizar()
        {
            Resolucao.To<ResolucaoBase>().Maximizar();

            var parameters = new NavigationParameters
            {
                {"ItemModuloCreator", 38},
                {"VoltarAction", new Action(() =>
                {
                        Resolucao.To<ResolucaoBase>().Restaurar();
                })}
            };

            Navegar("RelatorioFichaView", navigationResult =>
           {
           },
          parameters);
        }

        /// <summary>
        /// Needs the VisualizarRelatorio permission, the Administrador or AdministradorIndustria
        /// function, and PodeSelecionar() to be false.
        /// </summary>
        private bool PodeVisualizar()
        {
            return Sessao.VerificarPermissao<Recebimento, VisualizarRelatorio>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                   !PodeSelecionar();
        }

        /// <summary>
        /// Adding is allowed only with nothing selected, on top of the base rule; a null selection
        /// also disables it.
        /// </summary>
        protected override bool PodeAdicionar()
        {
            return ItensSelecionados != null && !ItensSelecionados.Any() && base.PodeAdicionar();
        }

        /// <summary>
        /// Settling needs the PermitirQuitar permission and a non-empty selection in which every
        /// item is late or pending and active.
        /// </summary>
        public override bool PodeQuitar
        {
            get
            {
                if (!Sessao.VerificarPermissao<Recebimento, PermitirQuitar>())
                {
                    return false;
                }

                if (Itens == null) return false;

                if (ItensSelecionados.Any())
                {
                    return ItensSelecionados.All(a => (a.Situacao.Is<Atrasada>()
                                                       || a.Situacao.Is<Pendente>()) && a.Ativo);
                }

                return false;
            }
        }

        /// <summary>
        /// Reversal works on the single Itens.Selecionado, not the multi-selection. It needs
        /// PermitirEstornar, a valid selection and a Quitada status.
        /// </summary>
        public override bool PodeEstornar
        {
            get
            {
                if (!Sessao.VerificarPermissao<Recebimento, PermitirEstornar>())
                {
                    return false;
                }

                if (Itens.IsNull() || !Itens.SelecionadoValido)
                {
                    return false;
                }

                return Itens.Selecionado.Situacao.Is<Quitada>();
            }
        }

        /// <summary>
        /// Takes the rows whose Selecionado flag is set and reloads each DTO from the server one at
        /// a time, blocking on each call. The first ToList forces every reload before sorting, and
        /// the result is ordered by DataVencimento ascending.
        /// </summary>
        protected override IEnumerable<PagamentoRecebimentoDto> ObterPagamentosRecebimentosParaQuitar()
        {
            return Itens.Data.Where(a => a.Selecionado)
                .Select(x => x.Dto)
                .Select(recebimentoDto => _service.Canal<IRecebimentoModuleService, Task<RecebimentoDto>>(service => service.AtualizarDtoAsync(recebimentoDto)).Result)
                .ToList()
                .Cast<PagamentoRecebimentoDto>()
                .ToList()
                .OrderBy(x => x.DataVencimento);
        }

        /// <summary>
        /// Reads the permission flag straight from DadosSistema.
        /// </summary>
        public override bool PodeVisualizarInformacoesGerenciais => DadosSistema.PodeVisualizarInformacoesGerenciaisRecebimento;
        public ICommand ImprimirNotaPromissoriaCommand { get; set; }
        public ICommand ImprimirCarneCommand { get; set; }
        public ICommand ImprimirBoletoCommand { get; set; }
        public ICommand EnviarBoletoCommand { get; set; }
        public ICommand CompartilharWhatsAppCommand { get; set; }
        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand AnexoCommand { get; set; }

        /// <summary>
        /// Clears the printing, e-mail and sharing command references before base disposal.
        /// </summary>
        public override void Dispose()
        {
            ImprimirNotaPromissoriaCommand = null;
            ImprimirCarneCommand = null;
            ImprimirBoletoCommand = null;
            EnviarBoletoCommand = null;
            CompartilharWhatsAppCommand = null;
            base.Dispose();
        }
    }
}
