/*
 * Converts transport-document entries (MovimentacaoCtrc) to and from their DTOs, and builds new
 * entries from parsed CT-e XML. ProjectedAsDto copies entity fields into a MovimentacaoCtrcDto and
 * swaps missing nested parts for null-object DTOs. The DTO Morfar rebuilds the entity through
 * MovimentacaoCtrcBuilder, first turning the DTO's installments into a payment record. The two
 * InfCte Morfar overloads handle the normal CT-e and the other-services CT-e layouts. Each derives
 * a fiscal operation, ICMS and IBS/CBS percentages and municipalities from the XML, and takes
 * number, dates, parties and accounts from the ImportacaoXmlCTe record. No state is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlCTe;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.Cobrancas;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.DocAnteriores;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas
{
    /// <summary>
    /// Stateless extension methods, so every conversion depends only on its arguments and on the
    /// lookups it performs.
    /// </summary>
    public static class MovimentacaoCtrcProjection
    {
        /// <summary>
        /// Never returns null: a null entity gives a MovimentacaoCtrcDtoNull, so callers can read
        /// members of the result without a null check.
        /// </summary>
        public static MovimentacaoCtrcDto ProjectedAsDto(this MovimentacaoCtrc ctrc)
        {
            // The null-object DTO short-circuits all nested projections, which would otherwise be
            // invoked on a null entity.
            if (ctrc.IsNull())
                return new MovimentacaoCtrcDtoNull();

            // Optional text fields go through ToStringEmptyWhenNull, so Serie, SubSerie, the CT-e
            // keys and CodigoContabil are empty strings rather than null in the DTO.
            var projecao = new MovimentacaoCtrcDto
            {
                Numero = ctrc.Numero,
                Serie = ctrc.Serie.ToStringEmptyWhenNull(),
                SubSerie = ctrc.Subserie.ToStringEmptyWhenNull(),
                Modelo = ctrc.Modelo.ProjectedAsDto(),
                DataEmissao = ctrc.DataEmissao,
                DataUtilizacao = ctrc.DataUtilizacao,
                OperacaoFiscal = ctrc.OperacaoFiscal.ProjectedAsDto(),
                TipoCte = ctrc.TipoCte,
                ModalidadeFrete = ctrc.ModalidadeFrete.ProjectedAsDto(),
                SituacaoCtrc = ctrc.Situacao,
                SituacaoToText = ((SituacaoCtrc)ctrc.Situacao).RetornarDescricao(),
                Emissor = ctrc.Emissor.ProjectedPessoaHistoricoAsDto(),
                ChaveCte = ctrc.ChaveCTe.ToStringEmptyWhenNull(),
                ChaveCteReferenciada = ctrc.ChaveCTeReferenciada.ToStringEmptyWhenNull(),
                Percentual = ctrc.Percentual.ProjectedAsDto(),
                Pis = ctrc.Pis.ProjectedAsDto(),
                Cofins = ctrc.Cofins.ProjectedAsDto(),
                TotalIsento = ctrc.TotalIsento,
                TotalOutras = ctrc.TotalOutras,
                TotalServico = ctrc.TotalServico,
                TotalDesconto = ctrc.TotalDesconto,
                TotalItens = ctrc.TotalItens,
                Total = ctrc.Total,
                MunicipioInicio = ctrc.MunicipioInicio.ProjectedAsDto(),
                MunicipioFim = ctrc.MunicipioFim.ProjectedAsDto(),
                CodigoContabil = ctrc.CodigoContabil.ToStringEmptyWhenNull()
            };
            // When the nested projection yields null, the matching null-object DTO is used
            // instead, keeping PlanoConta non-null for consumers.
            projecao.PlanoConta = ctrc.PlanoConta.ProjectedAsDto() ?? new MelriRa.Application.Main.Dto.Financeiros.PlanosConta.PlanoContaDtoNull();
            // Same null-object substitution as PlanoConta, applied to the cost centre.
            projecao.CentroCusto = ctrc.CentroCusto.ProjectedAsDto() ?? new MelriRa.Application.Main.Dto.Financeiros.CentrosCusto.CentroCustoDtoNull();
            // Same null-object substitution, applied to the payment method.
            projecao.FormaPagamento = ctrc.FormaPagamento.ProjectedAsDto() ?? new MelriRa.Application.Main.Dto.Financeiros.Formas.FormaPagamentoDtoNull();
            // An entry with no PagamentoRecebimento gets an empty installment list rather than
            // null, so the DTO's Parcelas can be enumerated directly.
            projecao.Parcelas = ctrc.PagamentoRecebimento?.Parcelas.ProjectedAsCollectionDto() ??
                new List<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoDto>();
            // Cancellation flag and history are set after the initializer; ObterHistoricos is read
            // from the entity at projection time.
            projecao.Cancelado = ctrc.Cancelado;
            projecao.Historicos = ctrc.ObterHistoricos();
            // The tax-reform percentage is assigned without a null-object fallback, unlike the
            // financial fields above.
            projecao.PercentualReformaTributaria = ctrc.PercentualReformaTributaria.ProjectedAsDto();
            // Hands the filled DTO and the entity to the DTO-level ProjectedAsDto overload. The
            // cast requires that overload to return a MovimentacaoCtrcDto (or null); any other
            // type would throw InvalidCastException.
            return (MovimentacaoCtrcDto)projecao.ProjectedAsDto(ctrc);
        }

        /// <summary>
        /// Projects a sequence of entries; a null input is treated like an empty one.
        /// </summary>
        public static IEnumerable<MovimentacaoCtrcDto> ProjectedAsCollectionDto(this IEnumerable<MovimentacaoCtrc> ctrcs)
        {
            // Materialising first lets Any and Select work on one list instead of enumerating the
            // source twice.
            var ctrcsList = ctrcs.ToListEmptyWhenNull();
            // An empty input yields an empty sequence of MovimentacaoCtrcDtoNull, accepted here
            // through IEnumerable covariance. Otherwise the per-item projection runs lazily, only
            // when the result is enumerated.
            return !ctrcsList.Any() ? Enumerable.Empty<MovimentacaoCtrcDtoNull>() : ctrcsList.Select(new Func<MovimentacaoCtrc, MovimentacaoCtrcDto>(ProjectedAsDto));
        }

        /// <summary>
        /// Inverse of ProjectedAsDto: returns null for a null DTO or a null-object DTO. Otherwise
        /// it returns a new entity stamped with the reference company's id and the user name.
        /// </summary>
        public static MovimentacaoCtrc Morfar(this MovimentacaoCtrcDto dto, MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto empresaReferencia, string nomeUsuario)
        {
            if (dto.Is<MovimentacaoCtrcDtoNull>() || dto.IsNull())
                return null;

            // The freight modality is recreated from its code through the factory rather than
            // mapped field by field from the DTO.
            var modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init().Criar(dto.ModalidadeFrete.Codigo);

            // Installments are rebuilt from the DTO's parcel list, using the emission date,
            // emitter, reference company and user as context.
            var parcelas = PagamentoRecebimentoProjection.MorfarParcelaPagamentoAguardandoCollection(dto.Parcelas, dto.DataEmissao, dto.Emissor, empresaReferencia, nomeUsuario);

            // Wraps the installments in a payment record flagged as a payment
            // (SetarIsPagamento(true)) before it is attached to the entry.
            var pagarReceber = FluentFactory<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(parcelas)
                .SetarIsPagamento(true)
                .Criar();

            // Id, version and active flag come from the DTO, so the rebuilt entity keeps the
            // stored identity. The percentage setters pass dto.OperacaoFiscal.Id, so
            // OperacaoFiscal must be present. Linked movement ids go through ObjectId.Parse, which
            // throws FormatException on a malformed id.
            return FluentFactory<MovimentacaoCtrcBuilder>.Init()
                .SetarId(dto.Id)
                .SetarVersao(dto.Versao)
                .SetarAtivo(dto.Ativo)
                .SetarNumero(dto.Numero)
                .SetarModelo(dto.Modelo.Morfar())
                .SetarSerie(dto.Serie)
                .SetarSubserie(dto.SubSerie)
                .SetarDataEmissao(dto.DataEmissao)
                .SetarDataUtilizacao(dto.DataUtilizacao)
                .SetarOperacaoFiscal(dto.OperacaoFiscal.Morfar())
                .SetarTipoCTe(dto.TipoCte)
                .SetarModalidadeFrete(modalidadeFrete)
                .SetarSituacao(dto.SituacaoCtrc)
                .SetarEmissor(dto.Emissor.MorfarPessoaHistorico())
                .SetarChaveCTe(dto.ChaveCte)
                .SetarChaveCTeReferenciada(dto.ChaveCteReferenciada)
                .SetarPercentual(dto.Percentual.MorfarDigitado(dto.OperacaoFiscal.Id, false, false))
                .SetarPis(dto.Pis.MorfarDigitado())
                .SetarCofins(dto.Cofins.MorfarDigitado())
                .SetarTotalIsento(dto.TotalIsento)
                .SetarTotalOutras(dto.TotalOutras)
                .SetarTotalServico(dto.TotalServico)
                .SetarTotalDesconto(dto.TotalDesconto)
                .SetarTotalItens(dto.TotalItens)
                .SetarTotal(dto.Total)
                .SetarEmpresaReferencia(empresaReferencia.Id.TryParseReferencia())
                .SetarMunicipioInicio(dto.MunicipioInicio.Morfar())
                .SetarMunicipioFim(dto.MunicipioFim.Morfar())
                .AdicionarMovimentacoes(dto.Movimentacoes.Select(x => MongoDB.Bson.ObjectId.Parse(x.Id)).ToArray())
                .SetarCodigoContabil(dto.CodigoContabil)
                .SetarPagamentoRecebimento(pagarReceber)
                .SetarCentroCusto(dto.CentroCusto.Morfar())
                .SetarPlanoConta(dto.PlanoConta.Morfar())
                .SetarFormaPagamento(dto.FormaPagamento.Morfar())
                .SetarCancelado(dto.Cancelado)
                .SetarNomeUsuario(nomeUsuario)
                .SetarPercentualReformaTributaria(dto.PercentualReformaTributaria.MorfarDigitado(dto.OperacaoFiscal.Id))
                .Criar();
        }

        /// <summary>
        /// Builds a new entry from a normal CT-e (InfCte of ConhecimentoTransporte). The number,
        /// emission date, supplier, company, cost centre, account plan and linked movements come
        /// from the import record; everything else comes from the XML.
        /// </summary>
        public static MovimentacaoCtrc Morfar(this MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCte infCTe, MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlCTe.ImportacaoXmlCTe importacaoXmlCTe, MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Configuracao configuracao)
        {
            // A null XML body yields null instead of a partial entry.
            if (infCTe.IsNull()) return null;

            // The fiscal operation is created only from the CFOP in the XML, with all four flags
            // set to true: composes note total, PIS/COFINS credit, stock movement and financial
            // movement.
            var operacaoFiscal = FluentFactory<OperacaoFiscalFactory>.Init()
                .SetarCodigoCFOP(infCTe.Ide.Cfop)
                .SetarCompoeTotalNota(true)
                .SetarGeraCreditoPisCofins(true)
                .SetarMovimentaEstoque(true)
                .SetarMovimentaFinanceiro(true)
                .Criar();

            // Looks up the enum pair whose value equals the XML's TipoCte; its Value feeds
            // SetarTipoCTe below.
            var tipoCte = HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.TipoCte>().FirstOrDefault(x => x.Value.Equals(infCTe.Ide.TipoCte));

            // Municipality codes are converted to int and matched against CodigoIbge;
            // FirstOrDefault leaves the municipality null when no code matches.
            var municipioInicio = new MunicipioValueObjectRepository().Dados.FirstOrDefault(x => x.CodigoIbge.Equals(infCTe.Ide.CodigoMunicipioInicioPrestacao.ToInt()));
            // A fresh repository instance is created for each lookup; the end municipality is
            // resolved the same way as the start.
            var municipioFim = new MunicipioValueObjectRepository().Dados.FirstOrDefault(x => x.CodigoIbge.Equals(infCTe.Ide.CodigoMunicipioFimPrestacao.ToInt()));

            // The ICMS percentage is derived from the XML ICMS group together with the operation
            // built above.
            MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces.IPercentualDigitado percentualDigitado = 
                infCTe.Imp.ICMS.Morfar(operacaoFiscal);

            // The IBS/CBS tax-reform percentage is derived from the XML group and the same
            // operation.
            MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces.IPercentualReformaTributariaDigitado percentualReformaTributariaDigitado = 
                infCTe.Imp.IBSCBS.Morfar(operacaoFiscal);

            // The series is left-padded with zeros to three characters, so series 1 becomes "001".
            // The emission timestamp fills both DataEmissao and DataUtilizacao, and the situation
            // is always Confidente. The referenced key follows the first entry at each level of
            // the previous-document chain and becomes empty if any link is missing. The payment is
            // built from Cobr with ValorReceber and stays null without InfCTeNorm or Cobr. PIS and
            // COFINS are always set as not taxed, with an exempt acquisition.
            var ctrc = FluentFactory<MovimentacaoCtrcBuilder>.Init()
                .SetarNumero(importacaoXmlCTe.NumeroConhecimentoTransporteEletronico)
                .SetarModelo(ModelosDocumentoFiscal.ObterPorModelo(infCTe.Ide.Modelo))
                .SetarSerie(infCTe.Ide.Serie.ToString().PreencherComCaractereEsquerda(3, '0'))
                .SetarDataEmissao(importacaoXmlCTe.DataHoraEmissao)
                .SetarDataUtilizacao(importacaoXmlCTe.DataHoraEmissao)
                .SetarOperacaoFiscal(operacaoFiscal)
                .SetarTipoCTe(tipoCte.Value)
                .SetarSituacao(SituacaoCtrc.Confidente)
                .SetarEmissor(importacaoXmlCTe.Fornecedor.MorfarPessoaHistorico())
                .SetarChaveCTe(infCTe.Id.ApenasNumeros())
                .SetarChaveCTeReferenciada(infCTe.InfCTeNorm?.DocumentoAnterior?.EmitenteDocumentoAnterior?.FirstOrDefault()?.IdentificacaoDocumentoAnterior?.FirstOrDefault()?.IdentificacaoDocumentoAnteriorEletronico?.FirstOrDefault()?.ChaveCTe ?? string.Empty)
                .SetarMunicipioInicio(municipioInicio)
                .SetarMunicipioFim(municipioFim)
                .SetarPercentual(percentualDigitado)
                .SetarTotal(infCTe.VPrest.ValorTotalPrestacao)
                .SetarEmpresaReferencia(importacaoXmlCTe.Empresa.Id)
                .AdicionarMovimentacoes(importacaoXmlCTe.MovimentacoesReferencias?.ToArray())
                .SetarPagamentoRecebimento(infCTe.InfCTeNorm?.Cobr?.Morfar(importacaoXmlCTe, infCTe.VPrest.ValorReceber))
                .SetarCentroCusto(importacaoXmlCTe.CentroCusto)
                .SetarPlanoConta(importacaoXmlCTe.PlanoConta)
                .SetarPis(new PISCOFINSNaoTributadoEntrada(new OperacaoDeAquisicaoComIsencao()))
                .SetarCofins(new PISCOFINSNaoTributadoEntrada(new OperacaoDeAquisicaoComIsencao()))
                .SetarPercentualReformaTributaria(percentualReformaTributariaDigitado)
                .Criar();
            // The builder's result is returned as is, without extra checks.
            return ctrc;
        }

        /// <summary>
        /// Same construction for the other-services CT-e layout
        /// (ConhecimentoTransporteOutrosServicos.InfCte), whose XML classes are separate types.
        /// </summary>
        public static MovimentacaoCtrc Morfar(this MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCte infCTe, MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlCTe.ImportacaoXmlCTe importacaoXmlCTe, MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Configuracao configuracao)
        {
            // A null XML body yields null, as in the normal-CT-e overload.
            if (infCTe.IsNull()) return null;

            // Same fiscal operation as the normal CT-e: CFOP from the XML, all four flags true.
            var operacaoFiscal = FluentFactory<OperacaoFiscalFactory>.Init()
                .SetarCodigoCFOP(infCTe.Ide.Cfop)
                .SetarCompoeTotalNota(true)
                .SetarGeraCreditoPisCofins(true)
                .SetarMovimentaEstoque(true)
                .SetarMovimentaFinanceiro(true)
                .Criar();

            // Same TipoCte pair lookup as the normal CT-e overload.
            var tipoCte = HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.TipoCte>().FirstOrDefault(x => x.Value.Equals(infCTe.Ide.TipoCte));

            // Same IBGE matching; the start municipality is null when the code is not found.
            var municipioInicio = new MunicipioValueObjectRepository().Dados.FirstOrDefault(x => x.CodigoIbge.Equals(infCTe.Ide.CodigoMunicipioInicioPrestacao.ToInt()));
            // The end municipality is resolved the same way, with its own repository instance.
            var municipioFim = new MunicipioValueObjectRepository().Dados.FirstOrDefault(x => x.CodigoIbge.Equals(infCTe.Ide.CodigoMunicipioFimPrestacao.ToInt()));

            // ICMS percentage from this layout's ICMS group and the operation above.
            MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces.IPercentualDigitado percentualDigitado = 
                infCTe.Imp.ICMS.Morfar(operacaoFiscal);

            // IBS/CBS percentage from this layout's group and the same operation.
            MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces.IPercentualReformaTributariaDigitado percentualReformaTributariaDigitado = 
                infCTe.Imp.IBSCBS.Morfar(operacaoFiscal);

            // Differs from the normal CT-e build in two ways: no referenced CT-e key is set, and
            // the payment comes from the Cobranca property instead of Cobr.
            var ctrc = FluentFactory<MovimentacaoCtrcBuilder>.Init()
                .SetarNumero(importacaoXmlCTe.NumeroConhecimentoTransporteEletronico)
                .SetarModelo(ModelosDocumentoFiscal.ObterPorModelo(infCTe.Ide.Modelo))
                .SetarSerie(infCTe.Ide.Serie.ToString().PreencherComCaractereEsquerda(3, '0'))
                .SetarDataEmissao(importacaoXmlCTe.DataHoraEmissao)
                .SetarDataUtilizacao(importacaoXmlCTe.DataHoraEmissao)
                .SetarOperacaoFiscal(operacaoFiscal)
                .SetarTipoCTe(tipoCte.Value)
                .SetarSituacao(SituacaoCtrc.Confidente)
                .SetarEmissor(importacaoXmlCTe.Fornecedor.MorfarPessoaHistorico())
                .SetarChaveCTe(infCTe.Id.ApenasNumeros())
                .SetarMunicipioInicio(municipioInicio)
                .SetarMunicipioFim(municipioFim)
                .SetarPercentual(percentualDigitado)
                .SetarTotal(infCTe.VPrest.ValorTotalPrestacao)
                .SetarEmpresaReferencia(importacaoXmlCTe.Empresa.Id)
                .AdicionarMovimentacoes(importacaoXmlCTe.MovimentacoesReferencias?.ToArray())
                .SetarPagamentoRecebimento(infCTe.InfCTeNorm?.Cobranca?.Morfar(importacaoXmlCTe, infCTe.VPrest.ValorReceber))
                .SetarCentroCusto(importacaoXmlCTe.CentroCusto)
                .SetarPlanoConta(importacaoXmlCTe.PlanoConta)
                .SetarPis(new PISCOFINSNaoTributadoEntrada(new OperacaoDeAquisicaoComIsencao()))
                .SetarCofins(new PISCOFINSNaoTributadoEntrada(new OperacaoDeAquisicaoComIsencao()))
                .SetarPercentualReformaTributaria(percentualReformaTributariaDigitado)
                .Criar();
            // The entry is returned without checks, as in the normal-CT-e overload.
            return ctrc;
        }
    }
}
