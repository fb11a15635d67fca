/*
 * Turns cupom fiscal item DTOs into domain IItem objects, one at a time or as a collection. For
 * each item, the tax parts (percentual, reforma tributária, IPI, PIS, COFINS and ISS) go through
 * either the system-calculated or the typed projection. The DTO's CalculadoPeloSistema flag picks
 * the path. The results, together with product, configuration, empresa and destinatario data, are
 * fed into ItemDocumentoFiscalFactory, whose Criar builds the item. The collection method pairs
 * each DTO with its ProdutoServicoEmpresa by Id and then calls the single-item method.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.IsPI;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesMunicipal;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Itens
{
    public static class ItemCupomFiscalProjection
    {
        /// <summary>
        /// Builds one item from the DTO, the matched product-company record, the general
        /// configuration (for decimal places) and the two parties' historical records; returns null
        /// for the null-object DTO.
        /// </summary>
        public static IItem MorfarItemCupomFiscal(this ItemDto itemDto, 
            ProdutoServicoEmpresa produtoServicoEmpresa,
            Geral configuracaoGeral,
            PessoaHistorico empresa,
            PessoaHistorico destinatario)
        {
            // ItemDtoNull is the null-object form of the DTO; it yields null rather than an item,
            // so callers of the collection method can receive null entries.
            if (itemDto.Is<ItemDtoNull>())
            {
                return null;
            }

            // The flag is true only when the destinatario's classification code equals Brasil, its
            // main address has a municipality, and the empresa's state abbreviation differs from
            // the destinatario's. For example, SP against RJ gives true, while SP against SP gives
            // false. Any other classification leaves it false.
            var paisEhBrasil = false;
            if (destinatario.Classificacao.Codigo == (int)EnumeradorHelper.ClassificacaoPais.Brasil)
            {
                if (destinatario.EnderecoPrincipal.Municipio.IsNotNull())
                {
                    // Reads empresa.EnderecoPrincipal.Municipio.Uf without a null check, so the
                    // empresa must have a municipality whenever this branch runs.
                    paisEhBrasil = !empresa.EnderecoPrincipal.Municipio.Uf.Sigla.Equals(destinatario.EnderecoPrincipal.Municipio.Uf.Sigla);
                }
            }

            // The paisEhBrasil flag reaches only the system-calculated path; the typed path always
            // receives false for both flags.
            var percentual = (itemDto.CalculadoPeloSistema)
                ? PercentualProjection.MorfarCalculadoSistema(itemDto.Percentual, itemDto.OperacaoFiscal.Id, paisEhBrasil, false)
                : PercentualProjection.MorfarDigitado(itemDto.Percentual, itemDto.OperacaoFiscal.Id, false, false);     

            var percentualReforma = (itemDto.CalculadoPeloSistema)
                ? MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria.PercentualReformaTributariaProjection.MorfarCalculadoSistema(itemDto.PercentualReformaTributaria, itemDto.OperacaoFiscal.Id)
                : PercentualReformaTributariaProjection.MorfarDigitado(itemDto.PercentualReformaTributaria, itemDto.OperacaoFiscal.Id);

            // IPI, PIS and COFINS choose their path by the same flag, while ISS, like the
            // percentual, also takes the fiscal operation Id.
            var ipi = (itemDto.CalculadoPeloSistema)
                ? IPIProjection.MorfarCalculadoSistema(itemDto.Ipi)
                : IPIProjection.MorfarDigitado(itemDto.Ipi);

            var pis = (itemDto.CalculadoPeloSistema)
                ? PISCOFINSProjection.MorfarCalculadoSistema(itemDto.Pis)
                : PISCOFINSProjection.MorfarDigitado(itemDto.Pis);

            var cofins = (itemDto.CalculadoPeloSistema)
                ? PISCOFINSProjection.MorfarCalculadoSistema(itemDto.Cofins)
                : PISCOFINSProjection.MorfarDigitado(itemDto.Cofins);

            var iss = (itemDto.CalculadoPeloSistema)
                ? TributacaoMunicipalProjection.MorfarCalculadoSistema(itemDto.Iss, itemDto.OperacaoFiscal.Id)
                : TributacaoMunicipalProjection.MorfarDigitado(itemDto.Iss, itemDto.OperacaoFiscal.Id);


            // Quantity and unit price decimals come from the general configuration, not the DTO.
            // The stock is projected with 0.0M as its second argument. Marca and Localizacao are
            // read through To<ProdutoEmpresa>() with null-conditional access, so they pass as null
            // when the record is not a ProdutoEmpresa.
            return FluentFactory<ItemDocumentoFiscalFactory>.Init()
                .SetarCalculadoPeloSistema(itemDto.CalculadoPeloSistema)
                .SetarEstoque(EstoqueProjection.Morfar(itemDto.Estoque, 0.0M))
                .SetarQuantidade(itemDto.QuantidadeInformada)
                .SetarDecimaisQuantidade(configuracaoGeral.CasasDecimaisQuantidade.Valor)
                .SetarPrecoUnitario(itemDto.PrecoUnitarioInformado)
                .SetarDecimaisPrecoUnitario(configuracaoGeral.CasasDecimaisValorUnitario.Valor)
                .SetarDataHora(itemDto.DataHora)
                .SetarProdutoServico(produtoServicoEmpresa.To<IProdutoServicoEmpresa>().ProdutoServico.MorfarProdutoServicoHistorico(produtoServicoEmpresa.PercentualComissao, produtoServicoEmpresa.To<ProdutoEmpresa>()?.Produto?.Marca, itemDto.UnidadeMedida.Morfar(), null, produtoServicoEmpresa.To<ProdutoEmpresa>()?.Localizacao))
                .SetarProdutoServicoEmpresaReferencia(produtoServicoEmpresa.Id)
                .SetarNCMNBS(produtoServicoEmpresa.NcmNbs)
                .SetarObservacao(itemDto.ObservacaoDigitada)
                .SetarPercentual(percentual)
                .SetarPercentualReformaTributaria(percentualReforma)
                .SetarIpi(ipi)
                .SetarPis(pis)
                .SetarIss(iss)
                .SetarCofins(cofins)
                .SetarDescontoDigitado(itemDto.DescontoDigitado)
                .SetarEmpresa(empresa)
                .SetarDestinatario(destinatario)
                .SetarTotalLiquido(itemDto.TotalLiquido)
                .SetarTotalBruto(itemDto.TotalBruto)
                .SetarCancelado(itemDto.Cancelado)
                .SetarOperacaoFiscal(itemDto.OperacaoFiscal.Morfar())
                .SetarCodigoIbgeMunicipioOcorrencia(itemDto.CodigoIbgeMunicipioOcorrencia)
                .SetarCodigoIbgeMunicipioIncidencia(itemDto.CodigoIbgeMunicipioIncidencia)
                .SetarAutorizacoes(itemDto.Autorizacoes.MorfarCollection())
                .SetarCondicaoEspecial(itemDto.CondicaoEspecial.Morfar())
                .SetarLimiteDesconto(itemDto.LimiteDesconto)
                .SetarDescontarValorIcmsDesonerado(itemDto.DescontarValorIcmsDesonerado)
                .Criar();
        }
        /// <summary>
        /// Projects every DTO, finding its ProdutoServicoEmpresa by comparing the record Id with
        /// the DTO's ProdutoServicoEmpresaReferencia parsed as an ObjectId.
        /// </summary>
        public static IEnumerable<IItem> MorfarItemCupomFiscalCollection(this IEnumerable<ItemDto> itensDto,
            IEnumerable<ProdutoServicoEmpresa> produtoServicoEmpresas,
            Geral configuracaoGeral,
            PessoaHistorico empresa,
            PessoaHistorico destinatario)
        {
            // A null DTO sequence becomes an empty one. The Select is lazy, so parsing, lookup and
            // projection happen only on enumeration, and they repeat each time the result is
            // enumerated again. ObjectId.Parse throws when the reference is not a valid ObjectId.
            // FirstOrDefault yields null when no record matches.
            return itensDto.ToListEmptyWhenNull().Select(x =>
                 x.MorfarItemCupomFiscal(produtoServicoEmpresas.FirstOrDefault(a =>
                    a.Id.Equals(MongoDB.Bson.ObjectId.Parse(x.ProdutoServicoEmpresaReferencia))), configuracaoGeral, empresa, destinatario));
        }
    }
}
