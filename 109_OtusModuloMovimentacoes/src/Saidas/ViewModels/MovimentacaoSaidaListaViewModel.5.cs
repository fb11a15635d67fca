/*
 * Part of the list view model for outgoing movements. It covers parameter-driven searches,
 * reloading a service note after navigation, and the gate on selection. It also handles printing
 * promissory notes, rental contracts and fiscal invoices, emailing a movement according to its
 * type, and choosing DAV report layouts. Each print command shows the loader, fetches a refreshed
 * copy of the selected item through ObterItemSelecionadoAtualizado, builds a report and hands it
 * to the non-fiscal printer service, then hides the loader in a finally block. The class state
 * these members share is Itens, Pesquisa.Contexto, Ativo, _podeSelecionar and _enviandoEmail.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Helpers;
using MelriRa.Application.Main.Dto.Enum;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ClausulasWhere;
using MelriRa.Infrastructure.Crosscutting.Model.ClausulasWhereMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Right.Base;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Enum;
using Otus.Infraestrutura.Functions;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.Dav;
using Otus.Infraestrutura.Reports.DavOs;
using Otus.Infraestrutura.Reports.Interfaces;
using Otus.Infraestrutura.Reports.Models;
using Otus.Infraestrutura.Reports.Orcamento;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Otus.Infraestrutura.Extensions;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
  public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
  {
    #region Metodos Sobreescritos

    /// <summary>
    /// The situation and origin options must be positioned before PesquisarCommand runs, because
    /// the search reads them. They are reset to code 99 only after Limpar. If Pesquisa.Contexto is
    /// not an EntityFiltroMovimentacao of this shape, contexto is null and the search runs with
    /// only the information text changed.
    /// </summary>
    private void PesquisarOnParametroInformado(int codigoOrigem, int codigoSituacao, string informacaoPesquisa)
    {
      var contexto = Pesquisa.Contexto as EntityFiltroMovimentacao<MovimentacaoBaseDto, IMovimentacaoSaidaModuleService, IOrigemSaida>;

      Pesquisa.Contexto.Informacao = informacaoPesquisa;
      contexto?.OpcoesSituacao.Posicionar(x => x.Codigo == codigoSituacao);
      contexto?.OpcoesOrigem.Posicionar(x => x.Codigo == codigoOrigem);
      Pesquisa.Contexto.PesquisarCommand.Execute(1);
      Pesquisa.Contexto.Limpar();

      contexto?.OpcoesSituacao.Posicionar(x => x.Codigo == 99);
      contexto?.OpcoesOrigem.Posicionar(x => x.Codigo == 99);
      // Clearing the flag makes PodeSelecionar return false until something sets it again.
      _podeSelecionar = false;
    }

    /// <summary>
    /// Ativo is cleared while the navigation parameter is processed and restored on every exit
    /// path. Only a MovimentacaoBaseDto whose Tipo is NotaServico causes a reload.
    /// </summary>
    private async void ProcessarNotaServico(NavigationParameters navigationParameters)
    {
      Ativo = false;

      var foiRetornadoCriterios = navigationParameters[nameof(MovimentacaoDto)] as MovimentacaoBaseDto;
      if (HelperObject.IsNull(foiRetornadoCriterios) || foiRetornadoCriterios.Tipo != TipoMovimentacao.NotaServico)
      {
        Ativo = true;
        return;
      }

      // The continuation inspects the fault itself and does not read Result on failure. The
      // awaited task therefore completes normally, and a failed AtualizarDto only re-enables the
      // view without touching the list.
      await AtualizarDto(foiRetornadoCriterios).ContinueWith(task =>
      {
        if (task.IsFaulted)
        {
          Ativo = true;
          return;
        }

        // ContinueWith does not promise the UI thread, so the collection update is dispatched
        // through ThreadPrincipal.Executar.
        ThreadPrincipal.Executar(() => Itens.Atualizar(task.Result));
        Ativo = true;
      });
    }

    /// <summary>
    /// Selection needs both the base rule and the local flag set by PesquisarOnParametroInformado.
    /// </summary>
    protected override bool PodeSelecionar() => base.PodeSelecionar() && _podeSelecionar;

    protected override async Task<MovimentacaoBaseDto> ObterDtoItemSelecionado()
    {
      try
      {
        return await ObterItemSelecionadoAtualizado();
      }
      catch (Exception ex)
      {
        // The error is shown to the user and then rethrown, so the caller still sees the failure
        // and gets no DTO.
        HelperException.ShowLastException(ex);
        throw;
      }
    }
    #endregion

    #region Comandos

    /// <summary>
    /// There is no catch here, so errors propagate to the caller, but the loader is still hidden by
    /// the finally block.
    /// </summary>
    private async Task ImprimirPromissoria()
    {
      try
      {
        LoaderProcessoService.MostrarLoader("Imprimindo nota promissória...");

        var movimentacao = await ObterItemSelecionadoAtualizado();
        var dadosRelatorioNotaPromissoria = RetornarDadosRelatorioNotaPromissoria(movimentacao);
        // With the 40-column setting on, the roll size picks the layout: any TamanhoBobina other
        // than Nao_Se_Aplica uses the 79/80 mm report, otherwise the 56–58 mm one.
        if (DadosSistema.ConfiguracaoDto.Saida.ImprimirNotaPromissoria40Colunas.Valor)
        {
          IRelatorio relatorioPromissoria = DadosSistema.TamanhoBobina != TamanhoBobina.Nao_Se_Aplica ?
            (IRelatorio)new NotaPromissoria79Mm80Mm(DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
            {
              Parametros = new Parametros
              {
                Objeto = new List<IDadosRelatorioNotaPromissoria> { dadosRelatorioNotaPromissoria }
              }
            } :
            new NotaPromissoria56Mm57Mm58Mm(DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
            {
              Parametros = new Parametros
              {
                Objeto = new List<IDadosRelatorioNotaPromissoria> { dadosRelatorioNotaPromissoria }
              }
            };

          _impressoraNaoFiscalService.Imprimir(relatorioPromissoria);
          // Returning here skips the standard NotaPromissoria path. The finally block still runs.
          return;
        }

        var notaPromissoria = new NotaPromissoria
        {
          Parametros = new Parametros
          {
            Objeto = new List<IDadosRelatorioNotaPromissoria> { dadosRelatorioNotaPromissoria }
          }
        };
        _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(notaPromissoria);
      }
      finally
      {
        LoaderProcessoService.EsconderLoader();
      }
    }

    /// <summary>
    /// The note is built from all payments of the movement. Vencimento is the latest due date and
    /// Valor is the sum. For example, installments of 100 due on the 10th and 150 due on the 20th
    /// give Valor 250 and Vencimento the 20th, and both are also written out in words.
    /// </summary>
    private DadosRelatorioNotaPromissoria RetornarDadosRelatorioNotaPromissoria(MovimentacaoDto dto)
    {
      var dadosRelatorioNotaPromissoria = new DadosRelatorioNotaPromissoria
      {
        DataImpressao = DateTime.Now
      };

      dadosRelatorioNotaPromissoria.Vencimento = dto.PagamentosRecebimentos.Max(a => a.DataVencimento);
      dadosRelatorioNotaPromissoria.VencimentoExtenso =
        Conversoes.DataPorExtenso(dadosRelatorioNotaPromissoria.Vencimento);
      dadosRelatorioNotaPromissoria.Valor = dto.PagamentosRecebimentos.Sum(a => a.Valor);
      dadosRelatorioNotaPromissoria.ValorExtenso =
        Conversoes.DecimalPorExtenso(dadosRelatorioNotaPromissoria.Valor);

      // The issuer data comes from the company of the profile selected in the session, not from
      // the movement.
      var pessoa = Sessao.Perfis.ItemSelecionado.Empresa;
      dadosRelatorioNotaPromissoria.NomeEmitente = pessoa.Nome;
      dadosRelatorioNotaPromissoria.CidadeEmitente = pessoa.Municipio.Nome;
      dadosRelatorioNotaPromissoria.UfEmitente = pessoa.Municipio.Uf.Sigla;
      dadosRelatorioNotaPromissoria.CnpjEmitente = Formatacoes.FormatarCpfCnpj(pessoa.CpfCnpj);

      // Customer fields are copied only from the first payment. With no payments they stay unset.
      var pagamento = dto.PagamentosRecebimentos.FirstOrDefault();
      if (pagamento != null)
      {
        dadosRelatorioNotaPromissoria.NomeCliente = pagamento.Pessoa.Nome;
        dadosRelatorioNotaPromissoria.EnderecoCliente = pagamento.Pessoa.EnderecoPrincipal.ToText;
        // An empty observation yields just "Documento {Numero}". Otherwise the document line is
        // appended after a line break.
        dadosRelatorioNotaPromissoria.Observacao = string.IsNullOrEmpty(pagamento.Observacao)
          ? $"Documento {dto.Numero}"
          : $"{pagamento.Observacao}\nDocumento {dto.Numero}";
        dadosRelatorioNotaPromissoria.CnpjCpfClienteFormatado = pagamento.Pessoa.CpfCnpjFormatado;
      }

      return dadosRelatorioNotaPromissoria;
    }

    /// <summary>
    /// Allowed only for Orcamento or NotaServico movements whose situation code is 2, and only for
    /// users allowed to run the Gerencial, Administrador or AdministradorIndustria functions.
    /// </summary>
    private bool PodeImprimirNotaPromissoria()
    {
      if (HelperObject.IsNotNull(Itens) &&
         Itens.SelecionadoValido &&
         (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Orcamento || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaServico))
      {
        return Itens.Selecionado.Dto.Situacao.Codigo == 2 && DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
      }
      return false;
    }

    protected override async Task EnviarEmail()
    {
      try
      {
        // _enviandoEmail stays true for the whole send and is cleared in finally even if a send
        // throws.
        _enviandoEmail = true;
        var envioEmailService = ObterEnvioEmailService();
        // DtoSelecionado is set before the switch so the email service works on the currently
        // selected movement.
        DtoSelecionado = Itens.Selecionado.Dto;
        // Each type maps to one of three send methods. A type not listed in the switch sends
        // nothing, but the finally block still runs.
        switch (Itens.Selecionado.Dto.Tipo)
        {
          case TipoMovimentacao.NotaConsumidor:
            await envioEmailService.EnviarEmailNotaManual(AdicionarHistoricoEmailEnviado);
            break;

          case TipoMovimentacao.NotaFiscal:
          case TipoMovimentacao.TicketBalanca:
          case TipoMovimentacao.RecebimentoLocacao:
            await envioEmailService.EnviarEmailDocumentoAuxiliarSaida(
              Itens.Selecionado.Dto.Tipo, AdicionarHistoricoEmailEnviado);
            break;

          case TipoMovimentacao.NotaServico:
          case TipoMovimentacao.Orcamento:
          case TipoMovimentacao.FaturaLocacao:
          case TipoMovimentacao.Cupom:
          case TipoMovimentacao.Bonificacao:
          case TipoMovimentacao.Troca:
          case TipoMovimentacao.Bonificacao2:
          case TipoMovimentacao.Nenhum:
          case TipoMovimentacao.Davs:
            await envioEmailService.EnviarEmailDocumentoFiscal(AdicionarHistoricoEmailEnviado);
            break;
        }
      }
      finally
      {
        _enviandoEmail = false;
        // The search is re-run on page 1 after every attempt, successful or not, so the list
        // reflects any change the send made.
        Pesquisa.Contexto.PesquisarCommand.Execute(1);
      }
    }

    /// <summary>
    /// This and the next two helpers choose between a DAV report and a regular one based on
    /// DadosSistema.IsPafEcf.
    /// </summary>
    private Relatorio ObterImpressoDav(MovimentacaoDto dto)
    {
      return DadosSistema.IsPafEcf ? new RelatorioDav(dto) :
          (Relatorio)new RelatorioPedidoVenda(dto);
    }

    private Relatorio ObterImpressoDavOs(MovimentacaoDto dto)
    {
      return DadosSistema.IsPafEcf ? new RelatorioDavOs(dto) :
          (Relatorio)new RelatorioOrdemServico(dto);
    }

    private Relatorio ObterImpressoOrcamento(MovimentacaoDto dto)
    {
      return DadosSistema.IsPafEcf ? new RelatorioDavOrcamento(dto) :
          (Relatorio)new RelatorioOrcamento(dto);
    }

    /// <summary>
    /// Attachments are offered only for a selected NotaFiscal.
    /// </summary>
    private bool PodeExibirAnexos()
    {
      return HelperObject.IsNotNull(Itens) &&
             Itens.SelecionadoValido &&
             Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscal;
    }

    /// <summary>
    /// The history entry is written only after the print call returns without throwing. Errors are
    /// shown and swallowed, unlike in ImprimirPromissoria.
    /// </summary>
    private async Task ImprimirContratoLocacao()
    {
      try
      {
        LoaderProcessoService.MostrarLoader("Imprimindo...");
        var foiRetornado = await ObterItemSelecionadoAtualizado();
        var contratoLocacao = new RelatorioContratoLocacao(foiRetornado);
        _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(contratoLocacao);

        await AdicionarHistorico("Impresso do contrato gerado com sucesso");
      }
      catch (Exception ex)
      {
        HelperException.ShowLastException(ex);
      }
      finally
      {
        LoaderProcessoService.EsconderLoader();
      }
    }

    private async Task ImprimirFaturaFiscal()
    {

      try
      {
        LoaderProcessoService.MostrarLoader("Imprimindo...");
        // The refreshed movement is read again rather than using the list item, so the invoice
        // uses current data.
        var movimentacao = await ObterItemSelecionadoAtualizado();
        var dadosRelatorio = new FaturaFiscalDto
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

        _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(new RelatorioFaturaFiscal(dadosRelatorio));

        await AdicionarHistorico("Impresso da fatura gerado com sucesso");
      }
      catch (Exception ex)
      {
        HelperException.ShowLastException(ex);
      }
      finally
      {
        LoaderProcessoService.EsconderLoader();
      }
    }

    /// <summary>
    /// A contract needs a NotaFiscal whose TipoDavOs code is 1.
    /// </summary>
    private bool PodeImprimirContrato()
    {
      return HelperObject.IsNotNull(Itens) &&
             Itens.SelecionadoValido &&
             Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscal &&
             Itens.Selecionado.Dto.TipoDavOs.Codigo == 1;
    }

    /// <summary>
    /// Uses the same checks as PodeImprimirContrato and also excludes the AFATURAR and NOVO
    /// situations. Only then is the session permission PermitirGerarFaturaFiscal on
    /// MovimentacaoSaida consulted.
    /// </summary>
    private bool PodeGerarFaturaFiscal()
    {
      if (HelperObject.IsNotNull(Itens) &&
          Itens.SelecionadoValido &&
          Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscal &&
          Itens.Selecionado.Dto.TipoDavOs.Codigo == 1 &&
          (!Itens.Selecionado.Dto.Situacao.Codigo.Equals((int)EnumMovimentacaoSituacao.AFATURAR)) && (!Itens.Selecionado.Dto.Situacao.Codigo.Equals((int)EnumMovimentacaoSituacao.NOVO)))
      {
          return Sessao.VerificarPermissao<MovimentacaoSaida, PermitirGerarFaturaFiscal>();
      }
      return false;
    }
    #endregion
  }
}
