/*
 * Converts contract-management aggregates to DTOs and back. ProjectedAsDto and its collection
 * method build the detailed contract DTO, handing nested parts to their own projection classes.
 * Morfar goes the other way: it rebuilds the aggregate through a fluent factory from a DTO plus
 * the company, user name and available products. A second pair of methods flattens contracts into
 * report rows. A null aggregate maps to GestaoContratoDtoNull, and Morfar turns that type back
 * into null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Objetos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
	public static class GestaoContratoProjection
	{
		public static GestaoContratoDto ProjectedAsDto( this GestaoContrato gestaoContrato )
		{
			// A null contract yields a GestaoContratoDtoNull instance instead of null. Morfar
			// recognizes that type and maps it back to null.
			if (gestaoContrato.IsNull())
			{
				return new GestaoContratoDtoNull();
			}
			
			// The shared entity projection fills the base fields on a fresh GestaoContratoDto. The
			// cast is needed because its return is not statically a GestaoContratoDto. The
			// contract-specific fields are then assigned on top.
			var gestaoContratoDto = (GestaoContratoDto)EntityProjection.ProjectedAsDto( new GestaoContratoDto(), gestaoContrato );
			gestaoContratoDto.NomeUsuario = gestaoContrato.NomeUsuario;
			gestaoContratoDto.Pessoa = gestaoContrato.GetPessoa().ProjectedAsDto();
			// Id is assigned after the base projection, so this ToStringOrEmpty value is the one
			// the DTO keeps.
			gestaoContratoDto.Id = gestaoContrato.Id.ToStringOrEmpty();
			gestaoContratoDto.NumeroContrato = gestaoContrato.NumeroContrato;
			gestaoContratoDto.DataInicial = gestaoContrato.DataInicial;
			gestaoContratoDto.DataFinal = gestaoContrato.DataFinal;
			gestaoContratoDto.TipoContrato = gestaoContrato.TipoContrato.ProjectedAsDto();
			gestaoContratoDto.Observacao = gestaoContrato.Observacao;
			gestaoContratoDto.Servicos = gestaoContrato.ServicosContrato.ProjectedAsCollectionDto();
			gestaoContratoDto.Conta = gestaoContrato.Conta.ProjectedAsDto();
			gestaoContratoDto.PlanoConta = gestaoContrato.PlanoConta.ProjectedAsDto();
			gestaoContratoDto.CentroCusto = gestaoContrato.CentroCusto.ProjectedAsDto();
			gestaoContratoDto.EspeciePagamento = gestaoContrato.EspeciePagamento.ProjectedAsDto();
			gestaoContratoDto.ContratoMensal = gestaoContrato.ContratoMensal;
			gestaoContratoDto.FaturaFiscal = gestaoContrato.FaturaFiscal;
			gestaoContratoDto.Cancelado = gestaoContrato.Cancelado;
			gestaoContratoDto.StatusContrato = gestaoContrato.StatusContrato.ProjectedAsDto();
			gestaoContratoDto.Historicos = gestaoContrato.ObterHistoricos();
			gestaoContratoDto.HistoricosFaturamento = gestaoContrato.ObterHistoricosFaturamento();
			gestaoContratoDto.DataUltimoFaturamento = gestaoContrato.DataUltimoFaturamento;
			gestaoContratoDto.Tecnico = gestaoContrato.GetTecnico().ProjectedAsDto();
			gestaoContratoDto.DiaVencimentoFinanceiro = gestaoContrato.DiaVencimentoFinanceiro;
			gestaoContratoDto.DadosContrato = gestaoContrato.DadosContrato.ToStringEmptyWhenNull();
			gestaoContratoDto.ImprimirPagamentoContrato = gestaoContrato.ImprimirPagamentoContrato;
			gestaoContratoDto.TipoImpressaoContrato = gestaoContrato.TipoImpressaoContrato;
			gestaoContratoDto.CaminhoModeloContrato = gestaoContrato.CaminhoModeloContrato.ToStringEmptyWhenNull();
			gestaoContratoDto.NomeArquivoModeloContrato = gestaoContrato.NomeArquivoModeloContrato.ToStringEmptyWhenNull();
			gestaoContratoDto.DataModeloContrato = gestaoContrato.DataModeloContrato;
			gestaoContratoDto.ObjetoReferencia = gestaoContrato.ObjetoReferencia.ToStringEmptyWhenNull();
			// Like Pessoa and Tecnico, the object is fetched through a Get method before
			// projection, while ObjetoReferencia above keeps only its reference as text.
			gestaoContratoDto.Objeto = gestaoContrato.GetObjeto().ProjectedAsDto();
   
		    return gestaoContratoDto;
		}

		public static IEnumerable<GestaoContratoDto> ProjectedAsCollectionDto( this IEnumerable<GestaoContrato> gestaoContrato )
		{
			var gestoesContrato = gestaoContrato.ToListEmptyWhenNull();
			if( gestoesContrato.Any() )
			{
				return gestoesContrato.Select( ProjectedAsDto );
			}
			// When there are no contracts, the method returns an empty
			// List<GestaoContratoDtoNull>, which converts to IEnumerable<GestaoContratoDto>
			// through covariance. The list holds no elements, not null-object entries.
			IEnumerable<GestaoContratoDto> gestaoContratoDtos = new List<GestaoContratoDtoNull>();
			return gestaoContratoDtos;
		}

		public static GestaoContrato Morfar( this GestaoContratoDto gestaoContratoDto, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa empresa, string nomeUsuario, IEnumerable<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> produtos)
		{
			// The user name is resolved before the null-object check. The DTO's own name passes
			// through IsEmptyUseNull and IsNullUse, with the nomeUsuario argument as the fallback.
			var nomeUsuarioCorrigido = gestaoContratoDto.NomeUsuario.IsEmptyUseNull().IsNullUse( nomeUsuario );
			// GestaoContratoDtoNull, which ProjectedAsDto produces for a null contract, maps back
			// to null here.
			if( gestaoContratoDto.Is<GestaoContratoDtoNull>() ) return null;

			// empresa must be non-null, because its Id is read directly. Objeto alone uses ?., so
			// a missing object passes null to SetarObjetoReferencia. EspeciePagamento receives the
			// nomeUsuario argument as given, not nomeUsuarioCorrigido. Services are converted
			// together with the supplied produtos through MorfarCollection. Criar runs last, after
			// every setter.
			var gestao = FluentFactory<GestaoContratoFactory>.Init()
                    .SetarId( gestaoContratoDto.Id )
                    .SetarAtivo( gestaoContratoDto.Ativo )
                    .SetarVersao( gestaoContratoDto.Versao )
                    .SetarEmpresaReferencia( empresa.Id.ToString() )
				    .SetarNomeUsuario( nomeUsuarioCorrigido )
                    .SetarPessoa( gestaoContratoDto.Pessoa.Morfar( false ) )
                    .SetarNumeroContrato( gestaoContratoDto.NumeroContrato )
                    .SetarDataInicialContrato( gestaoContratoDto.DataInicial )
		            .SetarDataFinalContrato( gestaoContratoDto.DataFinal )
		            .SetarTipoContrato( gestaoContratoDto.TipoContrato.Morfar() )
		            .SetarServicos( gestaoContratoDto.Servicos.MorfarCollection(produtos) )
                    .SetarObservacao( gestaoContratoDto.Observacao )
		            .SetarEspeciePagamento( gestaoContratoDto.EspeciePagamento.Morfar(empresa, nomeUsuario) )
		            .SetarCentroCusto( gestaoContratoDto.CentroCusto.Morfar() )
		            .SetarPlanoConta( gestaoContratoDto.PlanoConta .Morfar() )
		            .SetarConta( gestaoContratoDto.Conta.Morfar() )
		            .SetarContratoMensal( gestaoContratoDto.ContratoMensal )
		            .SetarFaturaFiscal( gestaoContratoDto.FaturaFiscal )
		            .SetarIsCancelado( gestaoContratoDto.Cancelado )
					.SetarTecnico( gestaoContratoDto.Tecnico.Morfar( false ) )
					.SetarDiaVencimentoFinanceiro( gestaoContratoDto.DiaVencimentoFinanceiro )
					.SetarDadosContrato(gestaoContratoDto.DadosContrato.ToStringEmptyWhenNull())
					.SetarImprimirPagamentoContrato( gestaoContratoDto.ImprimirPagamentoContrato )
					.SetarTipoImpressaoContrato( gestaoContratoDto.TipoImpressaoContrato )
					.SetarCaminhoModeloContrato(gestaoContratoDto.CaminhoModeloContrato.ToStringEmptyWhenNull())
					.SetarNomeArquivoModeloContrato(gestaoContratoDto.NomeArquivoModeloContrato.ToStringEmptyWhenNull())
					.SetarDataModeloContrato( gestaoContratoDto.DataModeloContrato )
					.SetarObjetoReferencia(gestaoContratoDto.Objeto?.Morfar())
		            .Criar();

			return gestao;
		}
		
		/// <summary>
		/// Flattens one contract into a report row of plain text and totals. A null contract gives
		/// an empty GestaoContratoRelatorioDto rather than a null-object type.
		/// </summary>
		public static GestaoContratoRelatorioDto ProjectedListaContratosRelatorioDto( this GestaoContrato contrato )
		{
			if (contrato.IsNull())
			{
				return new GestaoContratoRelatorioDto();
			}
			
			// The billing type is text: ContratoMensal true gives "Mensal", and false gives
			// "Anual".
			var tipo = contrato.ContratoMensal ? "Mensal" : "Anual";
			// The person, its Carteira, the main address and StatusContrato.Status are read
			// without null checks. Phone and e-mail fall back to an empty string when missing.
			var pessoa = contrato.GetPessoa();
			
			// Service descriptions are joined with ", " and their values are summed. For two
			// services described A and B worth 100 and 50, this gives "A, B" and 150. A null
			// service list gives an empty string and 0.
			var gestaoContratoRelatorioDto = new GestaoContratoRelatorioDto
			{
				PessoaNome = pessoa.Nome,
				PessoaDocumento = pessoa.CpfCnpjFormatado,
				PessoaTelefone = pessoa.Carteira.TelefonePrincipal?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
				PessoaEmail = pessoa.Carteira.EmailPrincipal?.Endereco.ToStringEmptyWhenNull() ?? string.Empty,
				PessoaEndereco = pessoa.Carteira.EnderecoPrincipal.ToText,
				Servicos = string.Join(", ", contrato.ServicosContrato?.Select(x => x.GetServico().ProdutoServico.Descricao) ?? Enumerable.Empty<string>()),
				NumeroContrato = contrato.NumeroContrato,
				DataInicial = contrato.DataInicial,
				DataFinal = contrato.DataFinal,
				Valor = contrato.ServicosContrato?.Sum(x => x.Valor) ?? 0,
				TipoFaturamento = tipo,
				Status = contrato.StatusContrato.Status.Descricao,
				DiaVencimentoFinanceiro = contrato.DiaVencimentoFinanceiro
			};

			return gestaoContratoRelatorioDto;
		}
		
		/// <summary>
		/// Works the same way as ProjectedAsCollectionDto: rows are mapped lazily from a
		/// materialized list, and no contracts gives Enumerable.Empty.
		/// </summary>
		public static IEnumerable<GestaoContratoRelatorioDto> ProjectedListaContratosRelatorioCollectionDto( this IEnumerable<GestaoContrato> contrato )
		{
			var contratos = contrato.ToListEmptyWhenNull();
			if( contratos.Any() )
			{
				return contratos.Select( ProjectedListaContratosRelatorioDto );
			}
			return Enumerable.Empty<GestaoContratoRelatorioDto>();
		}
	}
}
