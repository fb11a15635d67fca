namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas;
    using MelriRa.Application.Core.Projections.MovimentacoesProjection.Itens;
    using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static partial class MovimentacaoProjection
    {
        /// <summary>
        /// Chooses the type-specific builder from dto.Tipo. The builders take different arguments:
        /// purchase order, quote and purchase invoice get only the user name, and the rest also get
        /// configuracao. Manual invoices also receive the DTO's own NaturezaOperacao, outgoing NF-e
        /// gets false, and NFC-e gets null. Complementary outgoing NF-e, CT-e and any type not
        /// listed throw NotImplementedException, so a new enum value must be added here before it
        /// can be converted.
        /// </summary>
        public static Movimentacao Morfar(
            this MovimentacaoDto dto,
            string nomeUsuario,
            Configuracao configuracao)
        {
            switch (dto.Tipo)
            {
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.DocumentoAuxiliarVenda:
                    return dto.MorfarDocumentoAuxiliarVenda(nomeUsuario, configuracao);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.DocumentoAuxiliarVendaOrdemServico:
                    return dto.MorfarDocumentoAuxiliarVendaOrdemServico(nomeUsuario, configuracao);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.PedidoCompra:
                    return dto.MorfarPedidoCompra(nomeUsuario);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.Orcamento:
                    return dto.MorfarOrcamento(nomeUsuario);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalCompra:
                    return dto.MorfarNotaFiscalCompra(nomeUsuario);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalEletronicaEntrada:
                    return dto.MorfarNotaFiscalEletronicaEntrada(nomeUsuario, configuracao);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalEletronicaSaidaComplementar:
                    throw new NotImplementedException();
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.PreVenda:
                    return dto.MorfarPreVenda(nomeUsuario, configuracao);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalServico:
                    return dto.MorfarNotaFiscalServico(nomeUsuario, configuracao);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalManual:
                    return dto.MorfarNotaFiscalManual(nomeUsuario, configuracao, dto.NaturezaOperacao);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalEletronicaSaida:
                    return dto.MorfarNotaFiscalEletronicaSaida(nomeUsuario, configuracao, false);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalConsumidorEletronica:
                    return dto.MorfarNotaFiscalConsumidorEletronica(nomeUsuario, configuracao, null);
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalCTe:
                    throw new NotImplementedException();
                case Infrastructure.Crosscutting.Enum.TipoMovimentacao.DocumentoAuxiliarVendaDelivery:
                    return dto.MorfarDocumentoAuxiliarVendaDelivery(nomeUsuario, configuracao);
                default:
                    throw new NotImplementedException();
            }
        }

        #region PARA HISTORICO PESSOA

        /// <summary>
        /// Returns a materialized list when there is at least one movement. The Select runs over
        /// the original sequence, not over the list that was checked.
        /// </summary>
        public static IEnumerable<HistoricoMovimentacaoPessoaDto> ProjectedAsCollectionHistoricoMovimentacaoPessoaDto(this IEnumerable<Movimentacao> movimentacoes)
        {
            return movimentacoes.ToListEmptyWhenNull().Any()
                ? movimentacoes.Select(ProjectedAsHistoricoMovimentacaoPessoaDto).ToList()
                : Enumerable.Empty<HistoricoMovimentacaoPessoaDto>();
        }

        /// <summary>
        /// Pessoa must be non-null; only its Nome and CpfCnpjFormatado are guarded, and they become
        /// empty strings when null. DescricaoNaturezaOperacao is filled only for NotaFiscal
        /// movements and is empty for any other type.
        /// </summary>
        private static HistoricoMovimentacaoPessoaDto ProjectedAsHistoricoMovimentacaoPessoaDto(this Movimentacao movimentacao)
        {
            var historicoMovimentacoesPessoa = new HistoricoMovimentacaoPessoaDto
            {
                PessoaNome = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull(),
                PessoaDocumento = movimentacao.Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                TipoMovimentacao = movimentacao.Tipo,
                Numero = movimentacao.Numero,
                Emissao = movimentacao.DataHoraEmissao,
                TotalProdutos = movimentacao.TotalProdutos,
                TotalServicos = movimentacao.TotalServicos,
                Total = movimentacao.Total,
                Situacao = movimentacao.Situacao.Descricao,
                Itens = movimentacao.Itens.ProjectedAsHistoricoMovimentacaoItemCollectionDto(),
                DescricaoNaturezaOperacao = movimentacao.To<NotaFiscal>()?.NaturezaOperacao.Descricao.ToStringEmptyWhenNull() ?? string.Empty
            };

            // Objetos is set only for DocumentoAuxiliarVendaOrdemServico movements. For every
            // other type it keeps the DTO's default value.
            movimentacao.ToDo<DocumentoAuxiliarVendaOrdemServico>(x =>
            {
                historicoMovimentacoesPessoa.Objetos = x.Objetos.ProjectedAsCollectionDto();
            });

            return historicoMovimentacoesPessoa;
        }

        #endregion PARA HISTORICO PESSOA

        #region PARA HISTORICO VENDEDOR/TECNICO

        /// <summary>
        /// Unlike the person history projection, this one returns the lazy Select without ToList.
        /// The projection therefore runs again each time the caller enumerates the result.
        /// </summary>
        public static IEnumerable<HistoricoMovimentacaoVendedorTecnicoDto> ProjectedAsCollectionHistoricoMovimentacaoVendedorTecnicoDto(this IEnumerable<Movimentacao> movimentacoes)
        {
            return movimentacoes.ToListEmptyWhenNull().Any()
                ? movimentacoes.Select(ProjectedAsHistoricoMovimentacaoVendedorTecnicoDto)
                : Enumerable.Empty<HistoricoMovimentacaoVendedorTecnicoDto>();
        }

        /// <summary>
        /// The customer name has non-printable characters removed, and null becomes an empty string
        /// before that call. A movement without a Pessoa would fail here.
        /// </summary>
        private static HistoricoMovimentacaoVendedorTecnicoDto ProjectedAsHistoricoMovimentacaoVendedorTecnicoDto(this Movimentacao movimentacao)
        {
            return new HistoricoMovimentacaoVendedorTecnicoDto
            {
                TipoMovimentacao = movimentacao.Tipo,
                Numero = movimentacao.Numero,
                Emissao = movimentacao.DataHoraEmissao,
                Total = movimentacao.Total,
                NomeCliente = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                CpfCnpjCliente = movimentacao.Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                Situacao = movimentacao.Situacao.Descricao
            };
        }

        #endregion PARA HISTORICO VENDEDOR/TECNICO

        #region PARA HISTORICO PESSOA MOVIMENTACAO

        /// <summary>
        /// ValorItens is products plus services before discounts, for example 80 + 20 = 100. Total
        /// comes from the entity and is not recomputed from ValorItens minus Desconto. Items
        /// receive true when the situation is Cancelado, so the item projection can treat canceled
        /// movements differently.
        /// </summary>
        public static HistoricoPessoaMovimentacaoDto ProjectedAsHistoricoPessoaMovimentacaoDto(this Movimentacao movimentacao)
        {
            var dto = new HistoricoPessoaMovimentacaoDto
            {
                DataEmissao = movimentacao.DataHoraEmissao,
                Numero = movimentacao.Numero,
                Origem = ((Enum)movimentacao.Tipo).RetornarDescricao().ToStringEmptyWhenNull(),
                ValorItens = movimentacao.TotalProdutos + movimentacao.TotalServicos,
                Desconto = movimentacao.TotalDescontos,
                Total = movimentacao.Total,
                Situacao = movimentacao.Situacao.ProjectedAsDto(),
                Itens = movimentacao.Itens.ProjectedAsCollectionHistoricoPessoaItemMovimentacaoDto(movimentacao.Situacao.Is<Cancelado>())
            };

            // Serie and Modelo exist only on fiscal documents. Other movements keep the DTO
            // defaults for these two fields.
            movimentacao.ToDo<DocumentoFiscal>(documentoFiscal =>
            {
                dto.Serie = documentoFiscal.Serie.ToStringEmptyWhenNull();
                dto.Modelo = documentoFiscal.Modelo.Modelo.ToStringEmptyWhenNull();
            });

            movimentacao.ToDo<DocumentoAuxiliarVendaOrdemServico>(documentoAuxiliarVendaOrdemServico =>
            {
                dto.Objetos = documentoAuxiliarVendaOrdemServico.Objetos.ProjectedAsCollectionDto().ToListEmptyWhenNull();
            });

            return dto;
        }

        /// <summary>
        /// The source is materialized once, so the emptiness check and the later Select use the
        /// same list. The projection of each element is still deferred until the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<HistoricoPessoaMovimentacaoDto> ProjectedAsCollectionHistoricoPessoaMovimentacaoDto(this IEnumerable<Movimentacao> movimentacoes)
        {
            var lista = movimentacoes.ToListEmptyWhenNull();
            if (!lista.Any())
                return Enumerable.Empty<HistoricoPessoaMovimentacaoDto>();

            return lista.Select(ProjectedAsHistoricoPessoaMovimentacaoDto);
        }

        #endregion PARA HISTORICO PESSOA MOVIMENTACAO

        #region RELATORIO

        /// <summary>
        /// No product/service list is passed on, so the item projection receives null for
        /// produtosServicos. The vendedorReferencia and tipoPrecoCusto arguments are forwarded
        /// unchanged.
        /// </summary>
        public static IEnumerable<MovimentacaoRelatorioBaseDto> ProjectedAsCollectionMovimentacaoRelatorioBaseDto(
            this IEnumerable<Movimentacao> movimentacoes,
            int tipoPrecoCusto,
            string vendedorReferencia = null)
        {
            return movimentacoes
                .ToListEmptyWhenNull()
                .Select(x => x.ProjectedAsMovimentacaoRelatorioBaseDto(vendedorReferencia, tipoPrecoCusto));
        }

        /// <summary>
        /// UfPessoa falls back to the company's main address when the person has none. The company
        /// must then have a main address. TipoMovimento is "Saída" for movements implementing
        /// IMovimentacaoSaida and "Entrada" for everything else.
        /// </summary>
        public static MovimentacaoRelatorioBaseDto ProjectedAsMovimentacaoRelatorioBaseDto(
            this Movimentacao movimentacao,
            string vendedorReferencia,
            int tipoPrecoCusto,
            IEnumerable<ProdutoServicoEmpresa> produtosServicos = null)
        {
            var dto = new MovimentacaoRelatorioBaseDto
            {
                Empresa = movimentacao.Empresa.Nome.RemoverCaracteresNaoImprimiveis(),
                CnpjEmpresa = movimentacao.Empresa.CpfCnpjFormatado,
                Numero = movimentacao.Numero,
                NomePessoa = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                CpfCnpjPessoa = movimentacao.Pessoa.CpfCnpjFormatado,
                UfPessoa = movimentacao.Pessoa.EnderecoPrincipal?.ObterSiglaUf() ?? movimentacao.Empresa.EnderecoPrincipal.ObterSiglaUf(),
                DataHoraEmissao = movimentacao.DataHoraEmissao,
                Situacao = movimentacao.Situacao.Descricao,
                TipoMovimentacao = movimentacao.Tipo.RetornarDescricao(),
                Total = movimentacao.Total,
                TotalBruto = movimentacao.TotalBruto,
                TipoMovimento = movimentacao.Is<IMovimentacaoSaida>() ? "Saída" : "Entrada"
            };

            // Each callback runs only when the movement is of that type, so one movement can match
            // several of them. If a movement matches both NotaFiscal and NotaFiscalServico, the
            // service nature of operation is kept, because its assignment runs later.
            movimentacao.ToDo<CupomFiscal>(x => dto.TrocoPagamentos = x.ObterTrocoPagamentos());
            movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(x => dto.TotalRecebido = x.ObterTotalRecebido());
            movimentacao.ToDo<PedidoCompra>(x => dto.Complemento = x.Complemento);
            movimentacao.ToDo<RegistroVenda>(x => dto.TotalPagamento = x.ObterTotalPagamento());
            movimentacao.ToDo<DocumentoFiscal>(x => dto.Serie = x.Serie);
            movimentacao.ToDo<DocumentoFiscalEletronico>(x => dto.StatusNFe = x.ProjectedAsDto());
            movimentacao.ToDo<NotaFiscal>(x => dto.NaturezaOperacao = x.NaturezaOperacao.Descricao);
            movimentacao.ToDo<NotaFiscalCompra>(x => dto.NumeroDavOrcamento = x.NumeroDavOrcamento);
            movimentacao.ToDo<NotaFiscalServico>(x => dto.NaturezaOperacao = x.NaturezaOperacaoServico.Descricao);
            movimentacao.ToDo<IMovimentacaoConvenio>(x => dto.Acumulado = x.Acumulado);
            movimentacao.ToDo<DocumentoAuxiliarPrevisao>(x => dto.NumeroPedidoVenda = x.NumeroPedidoVenda);

            // Blank or missing seller names give an empty string. The plain name is used when the
            // seller Id equals vendedorReferencia. Any other seller gets its Id appended, for
            // example Id "7" with reference "3" gives "Name (Ref.: 7)".
            movimentacao.ToDo<IMovimentacaoVendedor>(x => dto.Vendedor =
                !string.IsNullOrWhiteSpace(x.Vendedor?.Nome)
                    ? x.Vendedor.Id == vendedorReferencia
                        ? x.Vendedor.Nome
                        : string.Format("{0} (Ref.: {1})", x.Vendedor.Nome, x.Vendedor.Id)
                    : string.Empty);

            // The joined item sellers are assigned to Vendedor unconditionally, replacing the
            // header seller text set just above. The final value is therefore the item sellers'
            // names, or empty when no item has one.
            var vendedoresItens = RetornarVendedoresItens(movimentacao);
            dto.Vendedor = vendedoresItens.ToStringEmptyWhenNull();

            dto.Itens = new List<ItemRelatorioBaseDto>();
            // The item projection receives the same seller reference, so item sellers can be
            // marked against it. It also receives the optional product/service list and the cost
            // price type.
            dto.Itens = movimentacao.Itens.ProjectedAsCollectionItemRelatorioBaseDto(vendedorReferencia, produtosServicos, tipoPrecoCusto);

            // For DocumentoAuxiliar movements, HoraEmissao keeps only the time-of-day part of the
            // emission timestamp.
            movimentacao.ToDo<DocumentoAuxiliar>(x => dto.HoraEmissao = x.DataHoraEmissao.TimeOfDay);
            movimentacao.ToDo<IMovimentacaoEfetivacao>(x => dto.EstoqueAtualizado = x.EstoqueAtualizado);
            movimentacao.ToDo<IDocumentoFiscalEletronico>(x => dto.Danfe = x.Danfe);

            return dto;
        }

        /// <summary>
        /// Only items implementing IItemSaidaProduto are considered. Grouping by seller name
        /// removes duplicates, and null names, including those of items without a seller, are
        /// dropped. The remaining names are joined with "/", so items sold by A, B and A, plus one
        /// without a seller, give "A/B". The result is an empty string when no name remains.
        /// </summary>
        private static string RetornarVendedoresItens(Movimentacao movimentacao)
        {
            var vendedores = movimentacao.Itens.OfType<IItemSaidaProduto>()
                    .GroupBy(x => x.Vendedor?.Nome)
                    .Where(y => y.Key != null)
                    .Select(x => x.Key);

            var vendedoresItens = string.Join("/", vendedores);
            return vendedoresItens;
        }

        #endregion RELATORIO
    }
}
