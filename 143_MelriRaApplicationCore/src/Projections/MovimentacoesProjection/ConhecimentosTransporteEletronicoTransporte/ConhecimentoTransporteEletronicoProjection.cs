/*
 * Converts electronic transport documents (CT-e) between the domain aggregate, the DTO used by the
 * application layer and flat report rows. ProjectedAsDto copies the aggregate into a DTO, sends it
 * through another ProjectedAsDto overload that takes the aggregate, and then writes fields that
 * depend on the modal type. Morfar goes the other way. It first derives the modal, the financial
 * party and the payment or receipt instalments from the DTO. Then it feeds them, with every copied
 * field, into the CT-e factory. The report methods flatten each CT-e and its NF-e list into
 * printable strings and values.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;


namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// Static extension methods, so callers write cte.ProjectedAsDto() or dto.Morfar(...) directly
    /// on the entity or DTO.
    /// </summary>
    public static class ConhecimentoTransporteEletronicoProjection
    {
        /// <summary>
        /// Builds the DTO in two stages: an object initializer for the fields shared by every CT-e,
        /// then modal-specific fields written onto the object returned by the DTO-level projection.
        /// </summary>
        public static ConhecimentoTransporteEletronicoDto? ProjectedAsDto(this ConhecimentoTransporteEletronico? cte)
        {
            // A null entity produces a ConhecimentoTransporteEletronicoDtoNull instance instead of
            // null, so callers get an object. Morfar turns that same type back into a null entity.
            if (cte.IsNull()) return new ConhecimentoTransporteEletronicoDtoNull();

            // Nullable text fields pass through ToStringEmptyWhenNull, so the DTO carries empty
            // strings where the entity has nulls. Morfar reverses this only for the two CT-e OS
            // text fields handled by IsEmptyUseNull.
            ConhecimentoTransporteEletronicoDto conhecimentoDto = new()
            {
                Empresa = cte.Empresa.ProjectedPessoaHistoricoAsDto(),
                Remetente = cte.Remetente.ProjectedPessoaHistoricoAsDto(),
                Destinatario = cte.Destinatario.ProjectedPessoaHistoricoAsDto(),
                Expedidor = cte.Expedidor.ProjectedPessoaHistoricoAsDto(),
                Recebedor = cte.Recebedor.ProjectedPessoaHistoricoAsDto(),
                Tomador = cte.Tomador.ProjectedPessoaHistoricoAsDto(),
                TipoServico = cte.TipoServico,
                Tipo = cte.Tipo,
                Serie = cte.Serie.ToStringEmptyWhenNull(),
                SequenciaReferencia = cte.SequenciaMovimentacaoReferencia.ToString(),
                DataHoraEmissao = cte.DataHoraEmissao,
                Numero = cte.Numero,
                ChaveAcesso = cte.ChaveAcesso.ToStringEmptyWhenNull(),
                OperacaoFiscal = cte.OperacaoFiscal.ProjectedAsDto(),
                NaturezaOperacao = cte.NaturezaOperacao.ToStringEmptyWhenNull(),
                TipoTomador = cte.TipoTomador,
                Nfes = cte.NotasFiscaisEletronicas.ProjectedAsCollectionDto(),
                ProdutoPredominante = cte.ProdutoPredominante.ToStringEmptyWhenNull(),
                ValorCarga = cte.ValorCarga,
                ValorAverbacao = cte.ValorAverbacao,
                OutraCaracteristicaCarga = cte.OutraCaracteristicaCarga,
                QuantidadesCarga = cte.QuantidadesCarga.ProjectedAsCollecionDto(),
                ValorPrestacaoServico = cte.ValorPrestacaoServico,
                ValorReceber = cte.ValorReceber,
                ComponentesValorPrestacao = cte.ComponentesValorPrestacao.ProjectedAsCollectionDto(),
                ValorTotalTributos = cte.ValorTotalTributos,
                Imposto = cte.Imposto.ProjectedAsDto(),
                ImpostoReformaTributaria = cte.ImpostoReformaTributaria.ProjectedAsDto(),
                ImpostoPartilha = cte.ImpostoPartilha.ProjectedAsDto(),
                InformacoesAdicionaisInteresseFiscoImposto = cte.InformacoesAdicionaisInteresseFiscoImposto.ToStringEmptyWhenNull(),
                MunicipioInicio = cte.MunicipioInicio.ProjectedAsDto(),
                MunicipioFim = cte.MunicipioFim.ProjectedAsDto(),
                ObservacoesRetirada = cte.ObservacoesRetirada.ToStringEmptyWhenNull(),
                TipoDataEntrega = cte.TipoDataEntrega,
                DataEntrega = cte.DataEntrega,
                DataEntregaFinal = cte.DataEntregaFinal,
                TipoHoraEntrega = cte.TipoHoraEntrega,
                HoraEntrega = cte.HoraEntrega,
                HoraEntregaFinal = cte.HoraEntregaFinal,
                ChaveAcessoAnulacao = cte.ChaveAcessoAnulacao.ToStringEmptyWhenNull(),
                ChaveAcessoSubstituido = cte.ChaveAcessoSubstituido.ToStringEmptyWhenNull(),
                ChaveAcessoSubstituidoAnulacao = cte.ChaveAcessoSubstituidoAnulacao.ToStringEmptyWhenNull(),
                ChaveAcessoComplemento = cte.ChaveAcessoComplemento.ToStringEmptyWhenNull(),
                DocumentosAutorizadosObterXml = cte.DocumentosAutorizadosObterXml.ToListEmptyWhenNull(),
                TipoImpressao = cte.TipoImpressao,
                DocumentosAnteriores = cte.DocumentosAnteriores.ProjectedAsCollectionDto(),
                ServicosMultimodal = cte.ServicosMultimodal.ProjectedAsCollectionDto(),
                CaracteristicaAdicionalServico = cte.CaracteristicaAdicionalServico.ToStringEmptyWhenNull(),
                CaracteristicaAdicionalTransporte = cte.CaracteristicaAdicionalTransporte.ToStringEmptyWhenNull(),
                ObservacoesInteresseContribuinte = cte.ObservacoesInteresseContribuinte.ToStringEmptyWhenNull(),
                ObservacoesInteresseFisco = cte.ObservacoesInteresseFisco.ToStringEmptyWhenNull(),
                Situacao = cte.Situacao.ProjectedAsDto(),
                SituacoesDisponiveis = cte.SituacoesDisponiveis.ProjectedAsCollectionDto(),
                Historicos = cte.Historicos.ProjectAsCollectionDto(),
                TipoGlobalizado = cte.TipoGlobalizado,
                ConhecimentoTransporteEletronicoOutrosServicos = cte.ConhecimentoTransporteEletronicoOutrosServicos.ProjectedAsDto(),
                PlanoConta = cte.PlanoConta.ProjectedAsDto() ?? new PlanoContaDtoNull(),
                CentroCusto = cte.CentroCusto.ProjectedAsDto() ?? new CentroCustoDtoNull(),
                FormaPagamento = cte.FormaPagamento.ProjectedAsDto() ?? new FormaPagamentoDtoNull(),
                Parcelas = cte.PagamentoRecebimento?.Parcelas.ProjectedAsCollectionDto() ?? new List<PagamentoRecebimentoDto>(),
                TipoFaturamento = cte.TipoFaturamento,
                PessoaFinanceiro = cte.PessoaFinanceiro,
                ObservacoesGerais = cte.ObservacoesGerais.ToStringEmptyWhenNull()
            };

            // The initializer's result is passed to the projection that takes the entity, and that
            // call's result is cast back to the CT-e DTO type. The modal lambdas below write into
            // this returned object, not into conhecimentoDto.
            ConhecimentoTransporteEletronicoDto? dto = conhecimentoDto.ProjectedAsDto(cte) as ConhecimentoTransporteEletronicoDto;
            cte.Modal.ToDo<Rodoviario>(rodoviario =>
            {
                dto.Rntrc = rodoviario.Rntrc.ToStringEmptyWhenNull();
                dto.OrdensColeta = rodoviario.OrdensColeta.ProjectedAsCollectionDto();
            });

            cte.Modal.ToDo<RodoviarioCteOs>(rodoviarioCteOs =>
            {
                // This writes into the RodoviarioOutrosServicos object reached through the
                // ConhecimentoTransporteEletronicoOutrosServicos value projected in the
                // initializer. The initializer must therefore run first.
                dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.TermoAutorizacaoFretamento = rodoviarioCteOs.TermoAutorizacaoFretamento.ToStringEmptyWhenNull();
                dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.NumeroRegistroEstadual = rodoviarioCteOs.NumeroRegistroEstadual.ToStringEmptyWhenNull();
                dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.ProprietarioVeiculo = rodoviarioCteOs.Proprietario.ProjectedAsDto();
                dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.Fretamento = rodoviarioCteOs.Fretamento.ProjectedAsDto();
                dto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.PlacaVeiculoCteOs = rodoviarioCteOs.PlacaVeiculo.ToStringEmptyWhenNull();
            });

            return dto;
        }

        /// <summary>
        /// Projects a sequence of CT-es. Null and empty input both return Enumerable.Empty.
        /// </summary>
        public static IEnumerable<ConhecimentoTransporteEletronicoDto>? ProjectedAsCollectionDto(this IEnumerable<ConhecimentoTransporteEletronico>? ctes)
        {
            List<ConhecimentoTransporteEletronico>? list = ctes.ToListEmptyWhenNull();
            if (!list.Any()) return Enumerable.Empty<ConhecimentoTransporteEletronicoDto>();

            // Select is lazy, so each enumeration of the result projects every CT-e again.
            return list.Select(item => item.ProjectedAsDto());
        }

        /// <summary>
        /// Rebuilds the domain aggregate from a DTO. nomeUsuario is passed to the instalment
        /// builders and the factory. configuracao is read only for its Financeiro settings, and
        /// only in the receipt branch.
        /// </summary>
        public static ConhecimentoTransporteEletronico? Morfar(this ConhecimentoTransporteEletronicoDto? dto, string nomeUsuario, Configuracao configuracao)
        {
            // Only the exact null-object DTO type short-circuits to a null entity. Any other DTO
            // is converted.
            if (dto.Is<ConhecimentoTransporteEletronicoDtoNull>()) return null;

            // Picks the modal in three cases. A regular CT-e always gets a Rodoviario. A CT-e OS
            // of service type Redespacho gets no modal (null). Any other CT-e OS gets a
            // RodoviarioCteOs.
            IModal? modal = !dto.IsCteOutrosServicos
                ? dto.MorfarRodoviario()
                : dto.TipoServico == TipoServicoCTe.Redespacho
                    ? null
                    : dto.MorfarRodoviarioCteOs();

            // For a regular CT-e the party tied to the financial entry comes from the
            // PessoaFinanceiro selector, with Remetente as fallback. For a CT-e OS it is always
            // the Tomador.
            var pessoaFinanceiro = !dto.IsCteOutrosServicos
                ? RetornarPessoaFinanceiro(dto)
                : dto.Tomador;

            // TipoFaturamentoCte.Normal builds payment instalments. Every other billing type
            // builds receipt instalments, which also receive configuracao.Financeiro. Both use the
            // emission date, the financial party and the issuing company. For example, Normal with
            // two DTO instalments yields two payment instalments awaiting settlement.
            var parcelas = dto.TipoFaturamento == TipoFaturamentoCte.Normal
                ? dto.Parcelas.MorfarParcelaPagamentoAguardandoCollection(dto.DataHoraEmissao, pessoaFinanceiro, dto.Empresa, nomeUsuario)
                : dto.Parcelas.MorfarParcelaRecebimentoAguardandoCollection(dto.DataHoraEmissao, pessoaFinanceiro, dto.Empresa, nomeUsuario, configuracao.Financeiro);

            // IsPagamento uses the same Normal test as the instalment choice above, so the
            // payment/receipt flag always matches the kind of instalments it holds.
            var pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(parcelas)
                .SetarIsPagamento(dto.TipoFaturamento == TipoFaturamentoCte.Normal)
                .Criar();

            // Maps the DTO field by field into the factory. Nested DTOs go through their own
            // Morfar or MorfarCollection. The modal and pagamentoRecebimento computed above are
            // plugged in here. EmpresaReferencia takes the issuing company's Id, while Empresa
            // takes its full historical copy.
            return FluentFactory<ConhecimentoTransporteEletronicoFactory>.Init()
                .SetarId(dto.Id)
                .SetarVersao(dto.Versao)
                .SetarEmpresaReferencia(dto.Empresa.Id)
                .SetarEmpresa(dto.Empresa.MorfarPessoaHistorico())
                .SetarRemetente(dto.Remetente.MorfarPessoaHistorico())
                .SetarDestinatario(dto.Destinatario.MorfarPessoaHistorico())
                .SetarExpedidor(dto.Expedidor.MorfarPessoaHistorico())
                .SetarRecebedor(dto.Recebedor.MorfarPessoaHistorico())
                .SetarTomador(dto.Tomador.MorfarPessoaHistorico())
                .SetarSequenciaMovimentacaoReferencia(dto.SequenciaReferencia)
                .SetarSerie(dto.Serie)
                .SetarTipoServico(dto.TipoServico)
                .SetarTipoCTe(dto.Tipo)
                .SetarDataHoraEmissao(dto.DataHoraEmissao)
                .SetarNumero(dto.Numero)
                .SetarChaveAcesso(dto.ChaveAcesso)
                .SetarOperacaoFiscal(dto.OperacaoFiscal.Morfar())
                .SetarNaturezaOperavao(dto.NaturezaOperacao)
                .SetarTipoTomador(dto.TipoTomador)
                .SetarNotasFiscaisEletronicas(dto.Nfes.MorfarCollection())
                .SetarProdutoPredominante(dto.ProdutoPredominante)
                .SetarValorCarga(dto.ValorCarga)
                .SetarValorAverbacao(dto.ValorAverbacao)
                .SetarOutraCaracteristicaCarga(dto.OutraCaracteristicaCarga)
                .SetarQuantidadesCarga(dto.QuantidadesCarga.MorfarCollection())
                .SetarValorPrestacaoServico(dto.ValorPrestacaoServico)
                .SetarValorReceber(dto.ValorReceber)
                .SetarComponentesValorPrestacao(dto.ComponentesValorPrestacao.MorfarCollection())
                .SetarValorTotalTributos(dto.ValorTotalTributos)
                .SetarImposto(dto.Imposto.Morfar())
                .SetarImpostoReformaTributaria(dto.ImpostoReformaTributaria.Morfar())
                .SetarImpostoPartilha(dto.ImpostoPartilha.Morfar())
                .SetarInformacoesAdicionaisInteresseFiscoImposto(dto.InformacoesAdicionaisInteresseFiscoImposto)
                .SetarMunicipioInicio(dto.MunicipioInicio.Morfar())
                .SetarMunicipioFim(dto.MunicipioFim.Morfar())
                .SetarObservacaoRetirada(dto.ObservacoesRetirada)
                .SetarTipoDataEntrega(dto.TipoDataEntrega)
                .SetarDataEntrega(dto.DataEntrega)
                .SetarDataEntregaFinal(dto.DataEntregaFinal)
                .SetarTipoHoraEntrega(dto.TipoHoraEntrega)
                .SetarHoraEntrega(dto.HoraEntrega)
                .SetarHoraEntregaFinal(dto.HoraEntregaFinal)
                .SetarChaveAcessoAnulacao(dto.ChaveAcessoAnulacao)
                .SetarDataAnulacao(dto.DataAnulacao)
                .SetarChaveAcessoComplemento(dto.ChaveAcessoComplemento)
                .SetarChaveAcessoSubstituido(dto.ChaveAcessoSubstituido)
                .SetarChaveAcessoSubstituidoAnulacao(dto.ChaveAcessoSubstituidoAnulacao)
                .SetarDocumentosAutorizadosObterXml(dto.DocumentosAutorizadosObterXml)
                .SetarTipoImpressao(dto.TipoImpressao)
                .SetarDocumentosAnteriores(dto.DocumentosAnteriores.MorfarCollection())
                .SetarServicosMultimodal(dto.ServicosMultimodal.MorfarCollection())
                .SetarCaracteristicaAdicionalServico(dto.CaracteristicaAdicionalServico)
                .SetarCaracteristicaAdicionalTransporte(dto.CaracteristicaAdicionalTransporte)
                .SetarObservacoesInteresseContribuinte(dto.ObservacoesInteresseContribuinte)
                .SetarObservacaoInteresseFisco(dto.ObservacoesInteresseFisco)
                .SetarSetarModal(modal)
                .SetarNomeUsuario(nomeUsuario)
                .SetarTipoGlobalizado(dto.TipoGlobalizado)
                .SetarConhecimentoTransporteEletronicoOutrosServicos(dto.ConhecimentoTransporteEletronicoOutrosServicos.Morfar())
                .SetarPagamentoRecebimento(pagamentoRecebimento)
                .SetarCentroCusto(dto.CentroCusto.Morfar())
                .SetarPlanoConta(dto.PlanoConta.Morfar())
                .SetarFormaPagamento(dto.FormaPagamento.Morfar())
                .SetarTipoFaturamento(dto.TipoFaturamento)
                .SetarPessoaFinanceiro(dto.PessoaFinanceiro)
                .SetarObservacoesGerais(dto.ObservacoesGerais)
                .Criar();
        }

        /// <summary>
        /// Resolves which party of the CT-e is tied to the financial entry, according to the DTO's
        /// PessoaFinanceiro selector.
        /// </summary>
        private static PessoaDto? RetornarPessoaFinanceiro(ConhecimentoTransporteEletronicoDto dto)
        {
            PessoaDto? pessoaFinanceiro = null;
            // Each of the five listed selector values maps to the party of the same name. Any
            // other value leaves pessoaFinanceiro null, which falls through to the Remetente
            // fallback below.
            switch (dto.PessoaFinanceiro)
            {
                case PessoaFinanceiroCte.Destinatario:
                    pessoaFinanceiro = dto.Destinatario;
                    break;
                case PessoaFinanceiroCte.Remetente:
                    pessoaFinanceiro = dto.Remetente;
                    break;
                case PessoaFinanceiroCte.Expedidor:
                    pessoaFinanceiro = dto.Expedidor;
                    break;
                case PessoaFinanceiroCte.Recebedor:
                    pessoaFinanceiro = dto.Recebedor;
                    break;
                case PessoaFinanceiroCte.Tomador:
                    pessoaFinanceiro = dto.Tomador;
                    break;
            }

            // The chosen party is used only when it is non-null and not exactly a PessoaDtoNull.
            // The check is on the exact type, so a subclass of PessoaDtoNull would be accepted.
            // For example, a selector of Expedidor with an empty Expedidor placeholder falls back
            // to the Remetente.
            if (!pessoaFinanceiro.IsNull() && !pessoaFinanceiro.IsExactlyObject<PessoaDtoNull>()) return pessoaFinanceiro;

            return dto.Remetente;
        }

        /// <summary>
        /// Builds the road modal from the top-level RNTRC and the collection orders that
        /// ProjectedAsDto placed on the DTO.
        /// </summary>
        public static Rodoviario MorfarRodoviario(this ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto)
        {
            return Rodoviario.Criar()
                .ComRntrc(conhecimentoTransporteEletronicoDto.Rntrc)
                .ComOrdensColeta(conhecimentoTransporteEletronicoDto.OrdensColeta.MorfarCollection())
                .Build();
        }
        /// <summary>
        /// Builds the CT-e OS road modal from the nested RodoviarioOutrosServicos DTO. The
        /// registration texts go through IsEmptyUseNull, so the empty strings written by
        /// ProjectedAsDto become nulls again. The vehicle plate is passed unchanged.
        /// </summary>
        public static RodoviarioCteOs MorfarRodoviarioCteOs(this ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto)
        {
            return RodoviarioCteOs.Criar()
                .ComTermoAutorizacaoFretamento(conhecimentoTransporteEletronicoDto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.TermoAutorizacaoFretamento.IsEmptyUseNull())
                .ComNumeroRegistroEstadual(conhecimentoTransporteEletronicoDto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.NumeroRegistroEstadual.IsEmptyUseNull())
                .ComFretamento(conhecimentoTransporteEletronicoDto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.Fretamento.Morfar())
                .ComProprietario(conhecimentoTransporteEletronicoDto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.ProprietarioVeiculo.Morfar())
                .ComPlacaVeiculo(conhecimentoTransporteEletronicoDto.ConhecimentoTransporteEletronicoOutrosServicos.RodoviarioOutrosServicos.PlacaVeiculoCteOs)
                .Build();
        }

        /// <summary>
        /// Projects a report row for each CT-e. A null sequence yields an empty result. Like the
        /// DTO collection, the Select is lazy.
        /// </summary>
        public static IEnumerable<ConhecimentoTransporteEletronicoRelatorioDto>? ProjectedAsCollectionConhecimentoTransporteEletronicoRelatorioDto(this IEnumerable<ConhecimentoTransporteEletronico?>? ctes)
        {
            return ctes.ToListEmptyWhenNull().Select(x => x.ProjectedAsConhecimentoTransporteEletronicoRelatorioDto());
        }

        /// <summary>
        /// Flattens one CT-e into report text and values. Company, recipient and sender are reached
        /// through null-conditional access, so a missing party leaves those columns null. Fiscal
        /// operation, status and destination municipality are read directly.
        /// </summary>
        private static ConhecimentoTransporteEletronicoRelatorioDto? ProjectedAsConhecimentoTransporteEletronicoRelatorioDto(this ConhecimentoTransporteEletronico? cte)
        {
            ConhecimentoTransporteEletronicoRelatorioDto conhecimento = new();

            // Names have non-printable characters removed before being placed in the report.
            conhecimento.Empresa = cte.Empresa?.Nome.RemoverCaracteresNaoImprimiveis().ToStringEmptyWhenNull();
            conhecimento.CnpjEmpresa = cte.Empresa?.CpfCnpjFormatado.ToStringEmptyWhenNull();
            conhecimento.Numero = cte.Numero;
            conhecimento.Serie = cte.Serie.ToStringEmptyWhenNull();
            conhecimento.NomeDestinatario = cte.Destinatario?.Nome.RemoverCaracteresNaoImprimiveis().ToStringEmptyWhenNull();
            conhecimento.CpfCnpjDestinatario = cte.Destinatario?.CpfCnpjFormatado.ToStringEmptyWhenNull();
            // The state abbreviation comes from the party's main address. The null-conditionals on
            // Municipio and Uf leave the column null when either is missing.
            conhecimento.UfDestinatario = cte.Destinatario?.EnderecoPrincipal.Municipio?.Uf?.Sigla.ToStringEmptyWhenNull();
            conhecimento.NomeRemetente = cte.Remetente?.Nome.RemoverCaracteresNaoImprimiveis().ToStringEmptyWhenNull();
            conhecimento.CpfCnpjRemetente = cte.Remetente?.CpfCnpjFormatado.ToStringEmptyWhenNull();
            conhecimento.UfRemetente = cte.Remetente?.EnderecoPrincipal.Municipio?.Uf?.Sigla.ToStringEmptyWhenNull();
            conhecimento.ChaveAcesso = cte.ChaveAcesso.ToStringEmptyWhenNull();
            conhecimento.DataHoraEmissao = cte.DataHoraEmissao;
            // The fiscal operation code is read from the Cfop property of the fiscal operation's
            // Cfop object.
            conhecimento.CodigoOperacaoFiscal = cte.OperacaoFiscal.Cfop.Cfop.ToStringEmptyWhenNull();
            conhecimento.Situacao = cte.Situacao.Descricao.ToStringEmptyWhenNull();
            conhecimento.ValorPrestacaoServico = cte.ValorPrestacaoServico;
            conhecimento.ValorReceber = cte.ValorReceber;
            conhecimento.ValorTotalTributos = cte.ValorTotalTributos;
            // When the delivery date type is TipoData.Entre (a date range), the report shows the
            // range's end date. Otherwise it shows the single delivery date. For example, a
            // delivery between the 10th and the 15th reports the 15th.
            conhecimento.DataEntregaFinal = cte.TipoDataEntrega == TipoData.Entre ? cte.DataEntregaFinal : cte.DataEntrega;
            conhecimento.Nfes = new List<ConhecimentoTransporteEletronicoNfeRelatorioDto>();
            // The destination is formatted as municipality name, hyphen, state abbreviation, taken
            // from MunicipioFim.
            conhecimento.MunicipioDestino = $"{cte.MunicipioFim.Nome}-{cte.MunicipioFim.Uf.Sigla}";
            // The NF-e rows projected here are what the report row ends up holding for Nfes.
            conhecimento.Nfes = cte.NotasFiscaisEletronicas.ProjectedAsCollectionConhecimentoTransporteEletronicoNfeRelatorioDto();

            return conhecimento;
        }

        /// <summary>
        /// Maps each linked NF-e to its report row, lazily through Select.
        /// </summary>
        private static IEnumerable<ConhecimentoTransporteEletronicoNfeRelatorioDto>? ProjectedAsCollectionConhecimentoTransporteEletronicoNfeRelatorioDto(this IEnumerable<ConhecimentoTransporteEletronicoNfe?>? nfes)
        {
            return nfes.Select(x => x.ProjectedAsConhecimentoTransporteEletronicoNfeRelatorioDto());
        }

        /// <summary>
        /// Copies the NF-e's number, model, emission date, total weight, access key and totals into
        /// a report row. Model and access key go through ToStringEmptyWhenNull, so they become
        /// empty strings when null.
        /// </summary>
        public static ConhecimentoTransporteEletronicoNfeRelatorioDto ProjectedAsConhecimentoTransporteEletronicoNfeRelatorioDto(this ConhecimentoTransporteEletronicoNfe nfe)
        {
            return new()
            {
                Numero = nfe.Numero,
                Modelo = nfe.Modelo.ToStringEmptyWhenNull(),
                DataEmissao = nfe.DataEmissao,
                PesoTotal = nfe.PesoTotal,
                ChaveAcesso = nfe.ChaveAcesso.ToStringEmptyWhenNull(),
                ValorTotalNota = nfe.ValorTotalNota,
                ValorTotalProdutos = nfe.ValorTotalProdutos
            };
        }
    }
}
