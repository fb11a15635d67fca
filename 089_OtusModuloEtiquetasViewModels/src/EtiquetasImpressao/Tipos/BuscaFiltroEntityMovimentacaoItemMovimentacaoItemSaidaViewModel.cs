/*
 * Turns an outgoing movement picked in the movement list view into label rows held in
 * DadosTemporarios. SelecaoCommand clears the rows and passes the picked movement to
 * AdicionarItensTemporarios, while SetarMovimentacao takes the same path without clearing. Each
 * uncancelled item gives one row, or one row per grade cell, serial or lot when its stock is
 * special; the two Preencher methods build these rows. UtilizarQuantidadeDisponivel chooses
 * between stock quantities and a fixed 1, and PreencherNumeroEtiquetasPorItem reads the same flag
 * when it sets label counts.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
  public class BuscaFiltroEntityMovimentacaoItemMovimentacaoItemSaidaViewModel : BuscaFiltroMovimentacaoItemViewModel<MovimentacaoDto>
  {
    public BuscaFiltroEntityMovimentacaoItemMovimentacaoItemSaidaViewModel()
        : base("MovimentacaoSaidaListaView") { }

    public override ISelecaoCommandParameter SelecaoCommand()
    {
      var comando = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", movimentacao =>
      {
        DescricaoReferencia = movimentacao.ToText;
        // Clearing first makes a new pick replace the rows of the previous one instead of adding
        // to them.
        DadosTemporarios.Limpar();
        var lista = new List<MovimentacaoDto>() { movimentacao };
        AdicionarItensTemporarios(lista);
      }, true);
      // The OcultarCheckbox parameter travels with the command to MovimentacaoSaidaListaView.
      comando.AdicionarParametro("OcultarCheckbox", true);

      return comando;
    }

    /// <summary>
    /// Walks every movement in the list; each call adds rows and never removes any.
    /// </summary>
    public override void AdicionarItensTemporarios(IEnumerable<MovimentacaoDto> lista)
    {
      foreach (MovimentacaoDto movimentacao in lista)
      {
        // Cancelled items are skipped, so a movement whose items are all cancelled adds no rows.
        foreach (ItemDto movimentacaoItem in movimentacao.Itens.Where(x => !x.Cancelado))
        {
          // A null Estoque makes this comparison false, so such items take the normal branch and
          // give a single row.
          if (movimentacaoItem.Estoque?.IsNormal == false)
          {
            // The three type checks are separate ifs. A non-normal stock that is none of grade,
            // serial or lot adds nothing.
            if (movimentacaoItem.Estoque?.Is<EstoqueGradeDto>() == true)
            {
              AdicionarEstoqueGrade(movimentacao, movimentacaoItem);
            }

            if (movimentacaoItem.Estoque?.Is<EstoqueSerialDto>() == true)
            {
              AdicionarEstoqueSerial(movimentacao, movimentacaoItem);
            }

            if (movimentacaoItem.Estoque?.Is<EstoqueLoteDto>() == true)
            {
              AdicionarEstoqueLote(movimentacao, movimentacaoItem);
            }
          }
          else
          {
            if (UtilizarQuantidadeDisponivel)
            {
              // The row's quantity is the item quantity, rounded up later in the builder. For
              // example, 2.5 becomes 3.
              DadosTemporarios.Adicionar(PreencherDadoMovimentacao(movimentacao, movimentacaoItem, movimentacaoItem.Quantidade));
            }
            else
            {
              DadosTemporarios.Adicionar(PreencherDadoMovimentacao(movimentacao, movimentacaoItem, 1));
            }
          }
        }
      }
    }

    /// <summary>
    /// Adds one row per grade cell and labels each with its line and column descriptions.
    /// </summary>
    public void AdicionarEstoqueGrade(MovimentacaoDto movimentacao, ItemDto movimentacaoItem)
    {
      foreach (GradeDto estoqueGrade in movimentacaoItem.Estoque.To<EstoqueGradeDto>().Grades)
      {
        if (UtilizarQuantidadeDisponivel)
        {
          // Uses the cell's own stock quantity rather than the item's quantity.
          DadosTemporarios.Adicionar(PreencherDadoMovimentacaoEstoqueEspecial(movimentacao, movimentacaoItem, estoqueGrade.Estoque.Quantidade, $"Linha: {estoqueGrade.Linha.Descricao} Coluna: {estoqueGrade.Coluna.Descricao}"));
        }
        else
        {
          DadosTemporarios.Adicionar(PreencherDadoMovimentacaoEstoqueEspecial(movimentacao, movimentacaoItem, 1, $"Linha: {estoqueGrade.Linha.Descricao} Coluna: {estoqueGrade.Coluna.Descricao}"));
        }
      }
    }

    /// <summary>
    /// Adds one row per serial with quantity 1 whatever UtilizarQuantidadeDisponivel says, because
    /// each serial is a single unit.
    /// </summary>
    public void AdicionarEstoqueSerial(MovimentacaoDto movimentacao, ItemDto movimentacaoItem)
    {
      foreach (SerialDto estoqueSerial in movimentacaoItem.Estoque.To<EstoqueSerialDto>().Seriais)
      {
        DadosTemporarios.Adicionar(PreencherDadoMovimentacaoEstoqueEspecial(movimentacao, movimentacaoItem, 1, estoqueSerial.ToText));
      }
    }

    /// <summary>
    /// Adds one row per lot, using the lot's stock quantity when the flag is set and 1 otherwise.
    /// The lot's ToText is stored as the stock information.
    /// </summary>
    public void AdicionarEstoqueLote(MovimentacaoDto movimentacao, ItemDto movimentacaoItem)
    {
      foreach (LoteDto estoqueLote in movimentacaoItem.Estoque.To<EstoqueLoteDto>().Lotes)
      {
        if (UtilizarQuantidadeDisponivel)
        {
          DadosTemporarios.Adicionar(PreencherDadoMovimentacaoEstoqueEspecial(movimentacao, movimentacaoItem, estoqueLote.Estoque.Quantidade, estoqueLote.ToText));
        }
        else
        {
          DadosTemporarios.Adicionar(PreencherDadoMovimentacaoEstoqueEspecial(movimentacao, movimentacaoItem, 1, estoqueLote.ToText));
        }
      }
    }

    /// <summary>
    /// Builds a row for an item with normal stock. It takes customer, address, movement and item
    /// fields and passes an empty string as the stock information.
    /// </summary>
    private DadoMovimentacaoItem PreencherDadoMovimentacao(MovimentacaoDto movimentacao, ItemDto item, decimal quantidade)
    {
      // The principal address city, state and country fall back to an empty string when absent.
      // The quantity is rounded up to a whole number, so 0.2 gives 1 and 3 gives 3.
      return new DadoMovimentacaoItem(
          movimentacao.Pessoa.Nome,
          movimentacao.Pessoa.TelefonePrincipal.Numero,
          movimentacao.Pessoa.EnderecoPrincipal.Logradouro,
          movimentacao.Pessoa.EnderecoPrincipal.Numero,
          movimentacao.Pessoa.EnderecoPrincipal.Bairro,
          movimentacao.Pessoa.EnderecoPrincipal.Cep,
          movimentacao.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty,
          movimentacao.Pessoa.EnderecoPrincipal.Municipio?.UF?.Sigla ?? string.Empty,
          movimentacao.Pessoa.EnderecoPrincipal.Municipio?.UF?.Pais?.Nome ?? string.Empty,
          movimentacao.Pessoa.EnderecoEntrega.Logradouro,
          movimentacao.Pessoa.EnderecoEntrega.Numero,
          movimentacao.Pessoa.EnderecoEntrega.Bairro,
          movimentacao.Pessoa.EnderecoEntrega.Cep,
          movimentacao.Pessoa.EnderecoEntrega.Municipio.Nome,
          movimentacao.Pessoa.EnderecoEntrega.Municipio.UF.Sigla,
          movimentacao.Pessoa.EnderecoEntrega.Municipio.UF.Pais.Nome,
          movimentacao.Pessoa.Juridica.NomeFantasia,
          movimentacao.Pessoa.Juridica.NomeDoResponsavel,
          movimentacao.Pessoa.CpfCnpjFormatado,
          movimentacao.Pessoa.CpfCnpjFormatado,
          movimentacao.Pessoa.EmailPrincipal.Endereco,
          Convert.ToInt64(Math.Ceiling(quantidade)),
          movimentacao.Pessoa.Observacao,
          movimentacao.Numero,
          movimentacao.DataHoraEmissao,
          movimentacao.Total,
          movimentacao.ChaveAcesso,
          movimentacao.TecnicoResponsavel.Nome,
          movimentacao.VendedorResponsavel.Nome,
          movimentacao.Prioridade.Descricao,
          movimentacao.TotalPesoBruto,
          movimentacao.TotalPesoLiquido,
          item.Quantidade,
          item.ProdutoServico?.Descricao,
          item.UnidadeMedida?.Sigla,
          item.Total,
          item.TotalPesoLiquido,
          item.TotalPesoBruto,
          item.ObservacaoDigitada,
          item.ProdutoServico?.CodigoInterno,
          item.ProdutoServico?.Produto?.CodigoBarras,
          item.ProdutoServico?.Produto?.CodigoBarrasTributavel,
          string.Empty);
    }

    /// <summary>
    /// Matches PreencherDadoMovimentacao field for field, except that the last argument carries the
    /// grade, serial or lot description.
    /// </summary>
    private DadoMovimentacaoItem PreencherDadoMovimentacaoEstoqueEspecial(MovimentacaoDto movimentacao, ItemDto item, decimal quantidade, string informacaoEstoque)
    {
      return new DadoMovimentacaoItem(
          movimentacao.Pessoa.Nome,
          movimentacao.Pessoa.TelefonePrincipal.Numero,
          movimentacao.Pessoa.EnderecoPrincipal.Logradouro,
          movimentacao.Pessoa.EnderecoPrincipal.Numero,
          movimentacao.Pessoa.EnderecoPrincipal.Bairro,
          movimentacao.Pessoa.EnderecoPrincipal.Cep,
          movimentacao.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty,
          movimentacao.Pessoa.EnderecoPrincipal.Municipio?.UF?.Sigla ?? string.Empty,
          movimentacao.Pessoa.EnderecoPrincipal.Municipio?.UF?.Pais?.Nome ?? string.Empty,
          movimentacao.Pessoa.EnderecoEntrega.Logradouro,
          movimentacao.Pessoa.EnderecoEntrega.Numero,
          movimentacao.Pessoa.EnderecoEntrega.Bairro,
          movimentacao.Pessoa.EnderecoEntrega.Cep,
          movimentacao.Pessoa.EnderecoEntrega.Municipio.Nome,
          movimentacao.Pessoa.EnderecoEntrega.Municipio.UF.Sigla,
          movimentacao.Pessoa.EnderecoEntrega.Municipio.UF.Pais.Nome,
          movimentacao.Pessoa.Juridica.NomeFantasia,
          movimentacao.Pessoa.Juridica.NomeDoResponsavel,
          movimentacao.Pessoa.CpfCnpjFormatado,
          movimentacao.Pessoa.CpfCnpjFormatado,
          movimentacao.Pessoa.EmailPrincipal.Endereco,
          Convert.ToInt64(Math.Ceiling(quantidade)),
          movimentacao.Pessoa.Observacao,
          movimentacao.Numero,
          movimentacao.DataHoraEmissao,
          movimentacao.Total,
          movimentacao.ChaveAcesso,
          movimentacao.TecnicoResponsavel.Nome,
          movimentacao.VendedorResponsavel.Nome,
          movimentacao.Prioridade.Descricao,
          movimentacao.TotalPesoBruto,
          movimentacao.TotalPesoLiquido,
          item.Quantidade,
          item.ProdutoServico?.Descricao,
          item.UnidadeMedida?.Sigla,
          item.Total,
          item.TotalPesoLiquido,
          item.TotalPesoBruto,
          item.ObservacaoDigitada,
          item.ProdutoServico?.CodigoInterno,
          item.ProdutoServico?.Produto?.CodigoBarras,
          item.ProdutoServico?.Produto?.CodigoBarrasTributavel,
          informacaoEstoque);
    }

    /// <summary>
    /// Appends the movement's rows without clearing DadosTemporarios first. This differs from the
    /// selection command.
    /// </summary>
    public void SetarMovimentacao(MovimentacaoDto movimentacaoDto)
    {
      var lista = new List<MovimentacaoDto>() { movimentacaoDto };
      AdicionarItensTemporarios(lista);
    }

    /// <summary>
    /// Sets the label count on every movement row currently held.
    /// </summary>
    protected override void PreencherNumeroEtiquetasPorItem()
    {
      foreach (DadoMovimentacaoItem item in DadosTemporarios.Itens.OfType<DadoMovimentacaoItem>())
      {
        // decimal.ToInt32 drops the fraction. For example, an item quantity of 2.7 with 3 labels
        // per item gives 2 × 3 = 6, and with the flag off each row gets just 3.
        item.SetarQuantidadeEtiquetas(UtilizarQuantidadeDisponivel ? decimal.ToInt32(item.MovimentacaoItemQuantidade) * NumeroEtiquetasPorItem : NumeroEtiquetasPorItem);
      }
    }

    public override void Limpar()
    {
      base.Limpar();
      // Turning the flag off after the base reset means the next load uses a quantity of 1 per
      // row.
      UtilizarQuantidadeDisponivel = false;
    }
  }
}
