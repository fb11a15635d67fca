/*
 * Maps production orders, their stages and collaborators, and disassembly items between domain
 * objects and DTOs in both directions, and builds flat report DTOs from them. The ProjectedAs…
 * methods read entities and fill DTOs, while the Morfar methods go the other way, feeding DTO
 * values into the domain's fluent builders or OrdemProducaoFactory. Each collection overload first
 * turns its source into a list with ToListEmptyWhenNull, returns an empty sequence when that list
 * has no items, and otherwise maps each item with the matching single-item method. The order
 * projection nests the stage projection, which nests the collaborator projection. The disassembly
 * report pairs each disassembled item with the order's disassembly items by product reference.
 */
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.IndustriasProjection.FichasTecnicas;
using MelriRa.Application.Core.Projections.IndustriasProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.OrdensProducao
{
    /// <summary>
    /// Extension methods only, so the same names (ProjectedAsDto, ProjectedAsCollectionDto, Morfar,
    /// MorfarCollection) are overloaded by parameter type and resolved at each call site by the
    /// static type of the receiver.
    /// </summary>
    public static class OrdemProducaoProjection
    {
        /// <summary>
        /// Builds the full order DTO, including situation, available situations, history, stages
        /// and a nested produced-product entry, then hands it with the entity to another
        /// ProjectedAsDto overload and returns that call's result.
        /// </summary>
        public static OrdemProducaoDto ProjectedAsDto(this Domain.Main.Aggregates.IndustriasAgg.OrdensProducao.OrdemProducao ordemProducao)
        {
	        // A null order yields an OrdemProducaoDtoNull instead of null; the Morfar below checks
	        // for that same subtype and turns it back into null.
	        if (HelperObject.IsNull(ordemProducao))
				return new OrdemProducaoDtoNull();

            return (OrdemProducaoDto)new OrdemProducaoDto
			{
				// The produced product's reference and description are written twice: here at top
				// level and again inside the nested ProdutoProduzido entry, which also reuses the
				// order Quantidade as QuantidadeNecessaria.
				Numero = ordemProducao.Numero,
				DataHoraEmissao = ordemProducao.DataHoraEmissao,				
				Descricao = HelperString.ToStringEmptyWhenNull(ordemProducao.Descricao),
				Quantidade = ordemProducao.Quantidade,
				FichaTecnicaDto = ordemProducao.FichaTecnica.ProjectedAsDto(),
				Observacao = HelperString.ToStringEmptyWhenNull(ordemProducao.Observacao),
				OrcamentoIndustriaReferencia = ordemProducao.OrcamentoIndustriaReferencia.ToStringEmptyWhenDefault(),
                ProdutoProduzidoReferencia = ordemProducao.ProdutoProduzidoReferencia.ToStringEmptyWhenDefault(),
                ProdutoProduzidoDescricao = HelperString.ToStringEmptyWhenNull(ordemProducao.ProdutoProduzidoDescricao),
				Situacao = ordemProducao.Situacao.ProjectedAsDto(),
				SituacoesDisponiveis = ordemProducao.SituacoesDisponiveis.ProjectedAsCollectionDto(),
				Historicos = ordemProducao.Historicos.ProjectedAsCollectionDto(),
				Etapas = ordemProducao.Etapas.ProjectedAsCollectionDto(),
				PodeDesmontar = ordemProducao.PodeDesmontar,
				Tempo = ordemProducao.Tempo,
                TempoString = ordemProducao.TempoString,
                ProdutoProduzido = new ItemEstoqueOrdemProducaoDto
                {
					ToText = HelperString.ToStringEmptyWhenNull(ordemProducao.ToTextRelatorio),
                    Estoque = ordemProducao.EstoqueProdutoEmpresa.ProjectedAsDto(),
                    ProdutoReferencia = ordemProducao.ProdutoProduzidoReferencia.ToStringEmptyWhenDefault(),
                    QuantidadeNecessaria = ordemProducao.Quantidade,
                    ProdutoDescricao = HelperString.ToStringEmptyWhenNull(ordemProducao.ProdutoProduzidoDescricao),
                    UnidadeMedida = HelperString.ToStringEmptyWhenNull(ordemProducao.UnidadeMedida),
                    EstoqueSaida = ordemProducao.ProdutoProduzidoEstoque.ProjectedAsDto()
                },
                OrdemProducaoReferenciaParent = ordemProducao.OrdemProducaoReferenciaParent.ToStringEmptyWhenDefault(),
                ProdutoProduzidoImagem = ordemProducao.ProdutoProduzido?.Produto?.Imagem?.ToArrayByteEmptyWhenNull() ?? new byte[0]
            }.ProjectedAsDto(ordemProducao);
        }

        /// <summary>
        /// Unlike the other collection overloads, this one returns the Select without ToList, so
        /// the projection is deferred and runs again every time the caller enumerates the result.
        /// </summary>
        public static IEnumerable<OrdemProducaoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.IndustriasAgg.OrdensProducao.OrdemProducao> itens)
        {
            // Materializing first means Any and Select walk this list rather than enumerating the
            // caller's sequence twice.
            var listaOrigem = itens.ToListEmptyWhenNull();

	        if (listaOrigem.Any())
				return listaOrigem.Select(ProjectedAsDto);

			// An empty sequence typed as the null-DTO subtype still fits the declared
			// IEnumerable<OrdemProducaoDto> return type because IEnumerable<T> is covariant.
			return Enumerable.Empty<OrdemProducaoDtoNull>();
		}

        /// <summary>
        /// Empresa reference and user name come from the caller, not the DTO. Situation, available
        /// situations, history, stages and the produced-product entry are not passed to the
        /// factory, so they do not carry over from DTO to entity here.
        /// </summary>
        public static OrdemProducao Morfar(this OrdemProducaoDto ordemProducaoDto, string empresaReferencia, string nomeUsuario)
        {
			// Reverses the null-object convention of ProjectedAsDto: an OrdemProducaoDtoNull maps
			// back to null.
			if (ordemProducaoDto.Is<OrdemProducaoDtoNull>())
				return null;

			// Every Setar… call returns the factory so the chain can continue; Criar at the end
			// produces the OrdemProducao from the values set so far.
			return FluentFactory<OrdemProducaoFactory>.Init()
								.SetarId(ordemProducaoDto.Id)
                                .SetarVersao(ordemProducaoDto.Versao)
                                .SetarDataHoraEmissao(ordemProducaoDto.DataHoraEmissao)
                                .SetarQuantidade(ordemProducaoDto.Quantidade)
                                .SetarNumero(ordemProducaoDto.Numero)
								.SetarDescricao(ordemProducaoDto.Descricao)
                                .SetarFichaTecnica(ordemProducaoDto.FichaTecnicaDto.Morfar())
                                .SetarObservacao(ordemProducaoDto.Observacao)
                                .SetarOrcamentoIndustriaReferencia(ordemProducaoDto.OrcamentoIndustriaReferencia)
                                .SetarProdutoProduzidoReferencia(ordemProducaoDto.ProdutoProduzidoReferencia)
                                .SetarProdutoProduzidoDescricao(ordemProducaoDto.ProdutoProduzidoDescricao)
                                .SetarEmpresaReferencia(empresaReferencia)
                                .SetarNomeUsuario(nomeUsuario)
                                .SetarOrdemProducaoReferenciaParent(ordemProducaoDto.OrdemProducaoReferenciaParent)
								.Criar();
        }

        public static IEnumerable<EtapaOrdemProducaoDto> ProjectedAsCollectionDto(this IEnumerable<EtapaOrdemProducao> itens)
        {
            // Turns the caller's sequence into a list once so that the emptiness check and the
            // projection both read the same materialized items.
            var listaOrigem = itens.ToListEmptyWhenNull();
            
            // Empty input ends here with an empty sequence; the stage projection is never called.
            if (!listaOrigem.Any()) return Enumerable.Empty<EtapaOrdemProducaoDto>();

            var listaDestino = listaOrigem.Select(ProjectedAsDto).ToList();

            return listaDestino;
        }

        /// <summary>
        /// Stage projection used by the order projection; it nests the item and collaborator
        /// collection projections.
        /// </summary>
        public static EtapaOrdemProducaoDto ProjectedAsDto(this EtapaOrdemProducao etapaOrdemProducao)
        {
            // A null stage becomes an EtapaOrdemProducaoDtoNull, so a null entry in a stage list
            // still produces a DTO.
            if (etapaOrdemProducao.IsNull()) return new EtapaOrdemProducaoDtoNull();

            return new EtapaOrdemProducaoDto
            {
                FaseProducaoReferencia = etapaOrdemProducao.FaseProducaoReferencia.ToStringEmptyWhenDefault(),
                Descricao = etapaOrdemProducao.Descricao.ToStringEmptyWhenNull(),
                DuracaoPrevista = etapaOrdemProducao.DuracaoPrevista.ToStringEmptyWhenNull(),
                DataHoraInicio = etapaOrdemProducao.DataHoraInicio,
                DataHoraFim = etapaOrdemProducao.DataHoraFim,
                Itens = etapaOrdemProducao.Itens.ProjectedAsCollectionDto(),
                Colaboradores = etapaOrdemProducao.Colaboradores.ProjectedAsCollectionDto(),
                Concluida = etapaOrdemProducao.Concluida
            };
        }

        /// <summary>
        /// Only phase reference, start and end times, items and collaborators are copied back;
        /// Descricao, DuracaoPrevista and Concluida from the DTO are not read. A null DTO has no
        /// null check here, so member access throws NullReferenceException.
        /// </summary>
        public static EtapaOrdemProducao Morfar(this EtapaOrdemProducaoDto etapaOrdemProducaoDto)
        {
            return EtapaOrdemProducao.Criar()
                .ComFaseProducaoReferencia(etapaOrdemProducaoDto.FaseProducaoReferencia)
                .ComDataHoraInicio(etapaOrdemProducaoDto.DataHoraInicio)
                .ComDataHoraFim(etapaOrdemProducaoDto.DataHoraFim)
                .ComItens(etapaOrdemProducaoDto.Itens.MorfarCollection())
                .ComColaboradores(etapaOrdemProducaoDto.Colaboradores.MorfarCollection());
        }

        /// <summary>
        /// DTO stages are rebuilt one by one through Morfar and collected with ToList, so the
        /// result is computed once.
        /// </summary>
        public static IEnumerable<EtapaOrdemProducao> MorfarCollection(this IEnumerable<EtapaOrdemProducaoDto> itens)
        {
            var listaOrigem = itens.ToListEmptyWhenNull();

            if (!listaOrigem.Any()) return Enumerable.Empty<EtapaOrdemProducao>();

            var listaDestino = listaOrigem.Select(Morfar).ToList();

            return listaDestino;
        }
        
        public static IEnumerable<ColaboradorEtapaOrdemProducaoDto> ProjectedAsCollectionDto(this IEnumerable<ColaboradorEtapaOrdemProducao> itens)
        {
            var listaOrigem = itens.ToListEmptyWhenNull();
            
            if (!listaOrigem.Any()) return Enumerable.Empty<ColaboradorEtapaOrdemProducaoDto>();

            var listaDestino = listaOrigem.Select(ProjectedAsDto).ToList();

            return listaDestino;
        }

        /// <summary>
        /// No null check: a null collaborator in the source list throws when its members are read.
        /// Time spent is carried as separate Hora, Minuto and Segundo values.
        /// </summary>
        public static ColaboradorEtapaOrdemProducaoDto ProjectedAsDto(this ColaboradorEtapaOrdemProducao colaboradorEtapaOrdemProducao)
        {
            return new ColaboradorEtapaOrdemProducaoDto
            {
                PessoaReferencia = colaboradorEtapaOrdemProducao.PessoaReferencia.ToStringOrEmpty(),
                PessoaNome = colaboradorEtapaOrdemProducao.PessoaNome.ToStringEmptyWhenNull(),
                Hora = colaboradorEtapaOrdemProducao.Hora,
                Minuto = colaboradorEtapaOrdemProducao.Minuto,
                Segundo = colaboradorEtapaOrdemProducao.Segundo
            };
        }

        /// <summary>
        /// The reverse of the collaborator projection, copying the same five fields into the domain
        /// builder.
        /// </summary>
        public static ColaboradorEtapaOrdemProducao Morfar(this ColaboradorEtapaOrdemProducaoDto colaboradorEtapaOrdemProducaoDto)
        {
            return ColaboradorEtapaOrdemProducao.Criar()
                .ComPessoaNome(colaboradorEtapaOrdemProducaoDto.PessoaNome)
                .ComPessoaReferencia(colaboradorEtapaOrdemProducaoDto.PessoaReferencia)
                .ComHora(colaboradorEtapaOrdemProducaoDto.Hora)
                .ComMinuto(colaboradorEtapaOrdemProducaoDto.Minuto)
                .ComSegundo(colaboradorEtapaOrdemProducaoDto.Segundo);
                
        }

        /// <summary>
        /// Used for both stage collaborators and disassembly collaborators, so both paths share the
        /// same conversion.
        /// </summary>
        public static IEnumerable<ColaboradorEtapaOrdemProducao> MorfarCollection(this IEnumerable<ColaboradorEtapaOrdemProducaoDto> itens)
        {
            var listaOrigem = itens.ToListEmptyWhenNull();

            if (!listaOrigem.Any()) return Enumerable.Empty<ColaboradorEtapaOrdemProducao>();

            var listaDestino = listaOrigem.Select(x => x.Morfar()).ToList();

            return listaDestino;
        }

        /// <summary>
        /// The raw-material list comes from the itens argument, not from the order, and the order
        /// reference is its Id as a string. Both the produced entry's stock text and
        /// EstoqueUtilizado are derived from ordemProducao.Estoque.
        /// </summary>
        public static OrdemDesmontagemDto ProjectedAsOrdemDesmontagemDto(this Domain.Main.Aggregates.IndustriasAgg.OrdensProducao.OrdemProducao ordemProducao, IEnumerable<ItemOrdemDesmontagem> itens)
        {
            return new OrdemDesmontagemDto
            {
                MateriasPrimas = itens.ProjectedAsCollectionDto(),
                NumeroOrdemProducao = ordemProducao.Numero,
                OrdemProducaoReferencia = ordemProducao.Id.ToStringEmptyWhenDefault(),
                ProdutoProduzido = new ItemOrdemDesmontagemDto 
                {
                    ToText = EstoqueInformacaoRelatorio.ToTextRelatorio(ordemProducao.Estoque),
                    ProdutoReferencia = ordemProducao.ProdutoProduzidoReferencia.ToStringEmptyWhenDefault(),
                    UnidadeMedida = ordemProducao.UnidadeMedida.ToStringEmptyWhenNull(),
                    ProdutoDescricao = ordemProducao.ProdutoDescricao.ToStringEmptyWhenNull(),
                    EstoqueUtilizado = ordemProducao.Estoque.ProjectedAsDto()
                }
            };
        }

        public static IEnumerable<ItemOrdemDesmontagemDto> ProjectedAsCollectionDto(this IEnumerable<ItemOrdemDesmontagem> itens)
        {
            var listaOrigem = itens.ToListEmptyWhenNull();

            if (!listaOrigem.Any()) return Enumerable.Empty<ItemOrdemDesmontagemDto>();

            var listaDestino = listaOrigem.Select(ProjectedAsDto).ToList();

            return listaDestino;
        }

        /// <summary>
        /// EstoqueUtilizado is filled here, while Morfar for this DTO type reads EstoqueRetornado
        /// instead, so the two directions use different stock fields.
        /// </summary>
        public static ItemOrdemDesmontagemDto ProjectedAsDto(this ItemOrdemDesmontagem itemOrdemDesmontagem)
        {
            return new ItemOrdemDesmontagemDto
            {
                ToText = itemOrdemDesmontagem.ToTextRelatorio,
                ProdutoReferencia = itemOrdemDesmontagem.ProdutoReferencia.ToStringEmptyWhenDefault(),
                UnidadeMedida = itemOrdemDesmontagem.UnidadeMedida.ToStringEmptyWhenNull(),
                ProdutoDescricao = itemOrdemDesmontagem.ProdutoDescricao.ToStringEmptyWhenNull(),
                EstoqueUtilizado = itemOrdemDesmontagem.EstoqueUtilizado.ProjectedAsDto()
            };
        }

        /// <summary>
        /// Rebuilds a Desmontagem from the request DTO; the produced product goes through the same
        /// item Morfar as each raw material, so only its reference and returned stock reach the
        /// domain object.
        /// </summary>
        public static Desmontagem Morfar(this OrdemDesmontagemDto ordemDesmontagemDto)
        {
            return Desmontagem.Criar()
                .ComDataHoraInicio(ordemDesmontagemDto.DataHoraInicio)
                .ComDataHoraFim(ordemDesmontagemDto.DataHoraFim)
                .ComColaboradores(ordemDesmontagemDto.Colaboradores.MorfarCollection())
                .ComItens(ordemDesmontagemDto.MateriasPrimas.MorfarCollection())
                .ComProdutoProduzido(ordemDesmontagemDto.ProdutoProduzido.Morfar());
        }

        /// <summary>
        /// Same conversion as the overload above, for the OrdemDeDesmontagemDto type.
        /// </summary>
        public static Desmontagem Morfar(this OrdemDeDesmontagemDto ordemDesmontagemDto)
        {
            return Desmontagem.Criar()
                .ComDataHoraInicio(ordemDesmontagemDto.DataHoraInicio)
                .ComDataHoraFim(ordemDesmontagemDto.DataHoraFim)
                .ComColaboradores(ordemDesmontagemDto.Colaboradores.MorfarCollection())
                .ComItens(ordemDesmontagemDto.MateriasPrimas.MorfarCollection())
                .ComProdutoProduzido(ordemDesmontagemDto.ProdutoProduzido.Morfar());
        }

        public static IEnumerable<ItemDesmontagem> MorfarCollection(this IEnumerable<ItemOrdemDesmontagemDto> itens)
        {
            var listaOrigem = itens.ToListEmptyWhenNull();

            if (!listaOrigem.Any()) return Enumerable.Empty<ItemDesmontagem>();

            var listaDestino = listaOrigem.Select(Morfar).ToList();

            return listaDestino;
        }

        /// <summary>
        /// The reference string is parsed with TryParseReferencia. If EstoqueRetornado.Morfar(0)
        /// returns null, the null-conditional operator skips ObterEstoqueMovimentacao and null is
        /// passed to ComEstoqueRetornado.
        /// </summary>
        public static ItemDesmontagem Morfar(this ItemOrdemDesmontagemDto item)
        {
            return ItemDesmontagem.Criar()
                .ComProdutoReferencia(item.ProdutoReferencia.TryParseReferencia())
                .ComEstoqueRetornado(item.EstoqueRetornado.Morfar(0)?.ObterEstoqueMovimentacao(null));
        }

        public static IEnumerable<OrdemProducaoRelatorioDto> ProjectedAsCollectionRelatorioDto(this IEnumerable<Domain.Main.Aggregates.IndustriasAgg.OrdensProducao.OrdemProducao> itens)
        {
            var listaOrigem = itens.ToListEmptyWhenNull();

            if (!listaOrigem.Any()) return Enumerable.Empty<OrdemProducaoRelatorioDto>();

            var listaDestino = listaOrigem.Select(ProjectedAsRelatorioDto).ToList();

            return listaDestino;
        }

        /// <summary>
        /// QuantidadeProduzida falls back to 0 when the produced-product stock is null; Situacao is
        /// reduced to its description text.
        /// </summary>
        public static OrdemProducaoRelatorioDto ProjectedAsRelatorioDto(this Domain.Main.Aggregates.IndustriasAgg.OrdensProducao.OrdemProducao ordemProducao)
        {
            return new OrdemProducaoRelatorioDto
            {
                Numero = ordemProducao.Numero,                
                DataHoraEmissao = ordemProducao.DataHoraEmissao,
                Descricao = ordemProducao.Descricao.ToStringEmptyWhenNull(),
                Quantidade = ordemProducao.Quantidade,
                QuantidadeProduzida = ordemProducao.ProdutoProduzidoEstoque?.Quantidade ?? 0,
                ProdutoProduzidoDescricao = ordemProducao.ProdutoProduzidoDescricao.ToStringEmptyWhenNull(),
                Situacao = ordemProducao.Situacao.Descricao.ToStringEmptyWhenNull(),
                Etapas = ordemProducao.Etapas.ProjectedAsCollectionRelatorioDto()
            };
        }

        public static IEnumerable<OrdemProducaoEtapaRelatorioDto> ProjectedAsCollectionRelatorioDto(this IEnumerable<EtapaOrdemProducao> itens)
        {
            var listaOrigem = itens.ToListEmptyWhenNull();

            if (!listaOrigem.Any()) return Enumerable.Empty<OrdemProducaoEtapaRelatorioDto>();

            var listaDestino = listaOrigem.Select(ProjectedAsRelatorioDto).ToList();

            return listaDestino;
        }

        /// <summary>
        /// Start and end are formatted only once the stage reports Iniciada or Concluida; otherwise
        /// the report shows an empty string. In .NET custom formats the slash and colon are
        /// replaced by the current culture's date and time separators.
        /// </summary>
        public static OrdemProducaoEtapaRelatorioDto ProjectedAsRelatorioDto(this EtapaOrdemProducao etapaOrdemProducao)
        {
            return new OrdemProducaoEtapaRelatorioDto
            {
                Descricao = etapaOrdemProducao.Descricao.ToUpper().ToStringEmptyWhenNull(),
                DataHoraInicio = etapaOrdemProducao.Iniciada ? etapaOrdemProducao.DataHoraInicio.ToString("dd/MM/yyyy HH:mm:ss") : string.Empty,
                DataHoraFim = etapaOrdemProducao.Concluida ? etapaOrdemProducao.DataHoraFim.ToString("dd/MM/yyyy HH:mm:ss") : string.Empty,
                DuracaoPrevista = etapaOrdemProducao.DuracaoPrevista.ToStringEmptyWhenNull(),
                MateriasPrimas = etapaOrdemProducao.Itens.ProjectedAsCollectionRelatorioDto(),
                Colaboradores = etapaOrdemProducao.Colaboradores.ProjectedAsCollectionDto()
            };
        }

        public static IEnumerable<OrdemProducaoMateriaPrimaRelatorioDto> ProjectedAsCollectionRelatorioDto(this IEnumerable<IItemEstoqueOrdemProducao> itens)
        {
            var listaOrigem = itens.ToListEmptyWhenNull();

            if (!listaOrigem.Any()) return Enumerable.Empty<OrdemProducaoMateriaPrimaRelatorioDto>();

            var listaDestino = listaOrigem.Select(ProjectedAsRelatorioDto).ToList();

            return listaDestino;
        }

        /// <summary>
        /// QuantidadePrevista is the planned item quantity and QuantidadeUtilizada is the quantity
        /// in the item's stock, or 0 when that stock is null; the description is the item's
        /// ToString output.
        /// </summary>
        public static OrdemProducaoMateriaPrimaRelatorioDto ProjectedAsRelatorioDto(this IItemEstoqueOrdemProducao itemMateriaPrima)
        {
            return new OrdemProducaoMateriaPrimaRelatorioDto
            {
                Descricao = itemMateriaPrima.ToString().ToStringEmptyWhenNull(),
                QuantidadePrevista = itemMateriaPrima.Quantidade,
                QuantidadeUtilizada = itemMateriaPrima.Estoque?.Quantidade ?? 0
            };
        }

        public static IEnumerable<DesmontagemRelatorioDto> ProjectedAsCollectionDesmontagemRelatorioDto(this IEnumerable<OrdemProducao> itens)
        {
            var listaOrigem = itens.ToListEmptyWhenNull();

            if (!listaOrigem.Any()) return Enumerable.Empty<DesmontagemRelatorioDto>();

            var listaDestino = listaOrigem.Select(ProjectedAsDesmontagemRelatorioDto).ToList();

            return listaDestino;
        }

        /// <summary>
        /// Expects an order that has a Desmontagem with its Estoque set, as well as the order's own
        /// Estoque; any of these being null throws. Quantidade is the order stock quantity and
        /// QuantidadeDesmontada the quantity in the disassembly stock.
        /// </summary>
        public static DesmontagemRelatorioDto ProjectedAsDesmontagemRelatorioDto(this OrdemProducao ordemProducao)
        {
            return new DesmontagemRelatorioDto
            {
                NumeroOrdemProducao = ordemProducao.Numero,
                DataHoraInicio = ordemProducao.Desmontagem.DataHoraInicio,
                DataHoraFim = ordemProducao.Desmontagem.DataHoraFim,
                ProdutoProduzido = new DesmontagemItemRelatorioDto
                {
                    ProdutoDescricao = ordemProducao.ProdutoProduzidoDescricao.ToStringEmptyWhenNull(),
                    UnidadeMedida = ordemProducao.UnidadeMedida.ToStringEmptyWhenNull(),
                    Quantidade = ordemProducao.Estoque.Quantidade,
                    InformacaoEstoque = ordemProducao.ToTextRelatorio.ToStringEmptyWhenNull(),
                    QuantidadeDesmontada = ordemProducao.Desmontagem.Estoque.Quantidade, 
                    InformacaoEstoqueDesmontada = EstoqueInformacaoRelatorio.ToTextRelatorio(ordemProducao.Desmontagem.Estoque)
                },
                Itens = ordemProducao.Desmontagem.Itens.ProjectedAsCollectionDesmontagemRelatorioDto(ordemProducao.ObterItensDesmontagem()),
                Colaboradores = ordemProducao.Desmontagem.Colaboradores.ProjectedAsCollectionDto()
            };
        }

        /// <summary>
        /// The whole list of order disassembly items is passed to every item projection so each one
        /// can look up its own counterpart.
        /// </summary>
        public static IEnumerable<DesmontagemItemRelatorioDto> ProjectedAsCollectionDesmontagemRelatorioDto(this IEnumerable<ItemDesmontagem> itens, IEnumerable<ItemOrdemDesmontagem> itensOrdemDesmontagem)
        {
            var listaOrigem = itens.ToListEmptyWhenNull();

            if (!listaOrigem.Any()) return Enumerable.Empty<DesmontagemItemRelatorioDto>();

            var listaDestino = listaOrigem.Select(x => x.ProjectedAsDesmontagemRelatorioDto(itensOrdemDesmontagem)).ToList();

            return listaDestino;
        }

        /// <summary>
        /// Combines what was returned by disassembly, taken from the ItemDesmontagem, with what the
        /// order had used, taken from the matching ItemOrdemDesmontagem.
        /// </summary>
        public static DesmontagemItemRelatorioDto ProjectedAsDesmontagemRelatorioDto(this ItemDesmontagem itemDesmontagem, IEnumerable<ItemOrdemDesmontagem> itensOrdemDesmontagem)
        {
            // Matches on product reference; with duplicates the first match wins, and with no
            // match itemOrdem is null.
            var itemOrdem = itensOrdemDesmontagem.FirstOrDefault(x => x.ProdutoReferencia.Equals(itemDesmontagem.ProdutoReferencia));

            // The returned-stock text gets the "Quantidade retornada:" label only when it is not
            // empty; an empty text gives an empty field with no dangling label.
            var itemRetorno = new DesmontagemItemRelatorioDto
            {
                ProdutoDescricao = itemDesmontagem.ProdutoEmpresa.Produto.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                UnidadeMedida = itemDesmontagem.ProdutoEmpresa.Produto.UnidadeMedida.Sigla.ToStringEmptyWhenNull(),
                QuantidadeDesmontada = itemDesmontagem.Estoque.Quantidade,
                InformacaoEstoqueDesmontada = string.IsNullOrEmpty(EstoqueInformacaoRelatorio.ToTextRelatorio(itemDesmontagem.Estoque)) ? string.Empty : "Quantidade retornada:" + "\n" + EstoqueInformacaoRelatorio.ToTextRelatorio(itemDesmontagem.Estoque)
            };

            // Without a matching order item, Quantidade and InformacaoEstoque keep whatever values
            // the DTO starts with.
            if (itemOrdem.IsNotNull())
            {
                itemRetorno.Quantidade = itemOrdem.EstoqueUtilizado.Quantidade;
                // Follows the same rule as the returned-stock text: the "Quantidade utilizada:"
                // label appears only when the order item's report text is not empty.
                itemRetorno.InformacaoEstoque = string.IsNullOrEmpty(itemOrdem.ToTextRelatorio) ? string.Empty : "Quantidade utilizada:" + "\n" + itemOrdem.ToTextRelatorio.ToStringEmptyWhenNull();
            }
                
            return itemRetorno;
        }
    }
}
