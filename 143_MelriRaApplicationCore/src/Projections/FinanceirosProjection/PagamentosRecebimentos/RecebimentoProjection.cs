using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos
{
    public static class RecebimentoProjection
    {
        public static RecebimentoDto ProjectedAsDto(this ParcelaRecebimento parcelaRecebimento)
        {
            // A null installment yields a RecebimentoDtoNull, not null, so callers can test the
            // result with Is<RecebimentoDtoNull>, as MorfarRecebimento and Morfar do.
            if(parcelaRecebimento.IsNull())
                return new RecebimentoDtoNull();

            // EntityProjection fills the base entity fields on the new instance and returns it as
            // the base type, so the result is cast back to RecebimentoDto.
            var dto = (RecebimentoDto)EntityProjection.ProjectedAsDto(new RecebimentoDto(), parcelaRecebimento);

            // Calls another ProjectedAsDto overload that writes the shared installment fields into
            // this same dto; the assignments below add the receivable-specific ones.
            parcelaRecebimento.ProjectedAsDto(dto);
            dto.Juro = parcelaRecebimento.ValorJuro;
            dto.ValorJuroQuitado = parcelaRecebimento.ValorJuroQuitado;
            // With no interest object attached the percentage becomes 0, and a 0 percentage lets
            // Morfar fall back to the configured rate when the DTO comes back.
            dto.PercentualJuro = parcelaRecebimento.Juro?.Percentual ?? 0;
            dto.Multa = parcelaRecebimento.ValorMulta;
            dto.ValorMultaQuitado = parcelaRecebimento.ValorMultaQuitado;
            dto.PercentualMulta = parcelaRecebimento.Multa?.Percentual ?? 0;
            dto.Referencia = parcelaRecebimento.Referencia;
            // Missing fiscal-invoice references become empty strings rather than null; Morfar
            // applies the same normalisation when rebuilding.
            dto.ContratoReferenciaFaturaFiscal = parcelaRecebimento.ContratoReferenciaFaturaFiscal.ToStringEmptyWhenNull();
            dto.MovimentacaoReferenciaFaturaFiscal = parcelaRecebimento.MovimentacaoReferenciaFaturaFiscal.ToStringEmptyWhenNull();
            dto.IdDePagar = parcelaRecebimento.IdDePagar.ToStringEmptyWhenNull();

            // This block reads boleto-only members, so it is written against
            // ParcelaRecebimentoBoleto and fills the boleto fields and sets IsBoleto.
            parcelaRecebimento.ToDo<ParcelaRecebimentoBoleto>(parcela =>
            {               
                // The boleto account is taken from the earliest history entry, in history order,
                // whose account is an AgenciaBoleto; if no entry matches, ContaDtoNull is used
                // instead of null.
                dto.ContaBoleto = parcela.Historico.FirstOrDefault(historico => historico.Conta is AgenciaBoleto)?.Conta.ProjectedAsDto() ?? new ContaDtoNull();
                dto.NossoNumero = parcela.NossoNumero.ToStringEmptyWhenNull();
                dto.NossoNumeroFormatado = parcela.NossoNumeroFormatado.ToStringEmptyWhenNull();                
                dto.ValorJurosMoraBoleto = parcela.ValorJurosMoraBoleto;
                dto.ValorMultaBoleto = parcela.ValorMultaBoleto;
                dto.IsBoleto = true;
                // A boleto installment without a payment species falls back to the Boleto species
                // looked up by its enum code.
                dto.EspeciePagamento = parcela.EspeciePagamento.IsNotNull() ?
                    parcela.EspeciePagamento.ProjectedAsDto() : EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo((int)EnumEspeciePagamento.Boleto).ProjectedAsDto();
            });

            // Fee-bearing installments (card or digital wallet) carry network, fee and
            // fiscal-document data; Morfar later derives the Manual flag from IsCartao and
            // IsCarteiraDigital.
            parcelaRecebimento.ToDo<IParcelaRecebimentoTaxa>(parcelaCartao =>
            {
                dto.DescricaoRede = parcelaCartao.DescricaoRede.ToStringEmptyWhenNull();
                dto.IsCarteiraDigital = parcelaCartao.IsCarteiraDigital;
                dto.IsCartao = parcelaCartao.IsCartao;
                dto.Taxa = parcelaCartao.TaxaRede.ProjectedAsDto();
                dto.ValorTaxa = parcelaCartao.ValorTaxa;
                // A default reference becomes an empty string; Morfar parses it back with
                // TryParseReferencia.
                dto.PessoaDocumentoFiscalReferencia = parcelaCartao.PessoaDocumentoFiscalReferencia.ToStringEmptyWhenDefault();
                dto.PessoaDocumentoFiscalNome = parcelaCartao.PessoaDocumentoFiscalNome.ToStringEmptyWhenNull();
            });

            // Set last, so the DTO carries the installment's issue date whatever an earlier step
            // wrote to this field.
            dto.DataEmissao = parcelaRecebimento.DataEmissao;

            return dto;
        }

        public static IEnumerable<RecebimentoDto> ProjectedAsCollectionDto(this IEnumerable<ParcelaRecebimento> parcelasRecebimento)
        {
            // A null input becomes an empty list, so both null and empty input return an empty
            // List<RecebimentoDtoNull>; otherwise Select defers each projection until the result
            // is enumerated.
            List<ParcelaRecebimento> recebimentos = parcelasRecebimento.ToListEmptyWhenNull();
            if (recebimentos.Any())
                return recebimentos.Select(ProjectedAsDto);            
            return new List<RecebimentoDtoNull>();
        }

        /// <summary>
        /// A reduced projection for the business-management view: besides the base and shared
        /// fields it keeps only interest, fine, formatted nosso número, fee value and
        /// fiscal-document name.
        /// </summary>
        public static RecebimentoGestaoEmpresarialDto ProjectedAsGestaoEmpresarialDto(this ParcelaRecebimento parcelaRecebimento)
        {
            if (parcelaRecebimento.IsNull())
                return new RecebimentoGestaoEmpresarialDtoNull();

            var dto = (RecebimentoGestaoEmpresarialDto)EntityProjection.ProjectedAsDto(new RecebimentoGestaoEmpresarialDto(), parcelaRecebimento);

            parcelaRecebimento.ProjectedAsDto(dto);

            dto.Juro = parcelaRecebimento.ValorJuro;
            dto.Multa = parcelaRecebimento.ValorMulta;

            parcelaRecebimento.ToDo<ParcelaRecebimentoBoleto>(parcela =>
            {
                dto.NossoNumeroFormatado = parcela.NossoNumeroFormatado.ToStringEmptyWhenNull();
            });

            parcelaRecebimento.ToDo<IParcelaRecebimentoTaxa>(parcelaCartao =>
            {
                dto.ValorTaxa = parcelaCartao.ValorTaxa;
                dto.PessoaDocumentoFiscalNome = parcelaCartao.PessoaDocumentoFiscalNome.ToStringEmptyWhenNull();
            });

            return dto;
        }

        public static IEnumerable<RecebimentoGestaoEmpresarialDto> ProjectedAsGestaoEmpresarialCollectionDto(this IEnumerable<ParcelaRecebimento> pagamentos)
        {
            // Same pattern as ProjectedAsCollectionDto: null or empty input gives an empty
            // null-object list, otherwise a lazy Select.
            List<ParcelaRecebimento> parcelasPagamento = pagamentos.ToListEmptyWhenNull();
            if (parcelasPagamento.Any())
                return parcelasPagamento.Select(ProjectedAsGestaoEmpresarialDto);
            return new List<RecebimentoGestaoEmpresarialDtoNull>();
        }

        /// <summary>
        /// A null-object DTO gives null. Otherwise one installment is built with Morfar and passed
        /// to PagamentoRecebimentoFactory, and the `as` cast yields null if the factory does not
        /// create a Recebimento.
        /// </summary>
        public static Recebimento MorfarRecebimento(this RecebimentoDto recebimentoDto, Pessoa empresa, string nomeUsuario, Financeiro configuracaoFinanceiro)
        {
            if (!recebimentoDto.Is<RecebimentoDtoNull>())
                return FluentFactory<PagamentoRecebimentoFactory>.Init()
                    .AdicionarParcela(recebimentoDto.Morfar(empresa, nomeUsuario, configuracaoFinanceiro)).Criar() as Recebimento;
            return null;
        }

        public static ParcelaRecebimento Morfar(this RecebimentoDto recebimentoDto, Pessoa empresa, string nomeUsuario, Financeiro configuracaoFinanceiro)
        {
            // The DTO's percentage wins when it is positive or when there is no configuration;
            // otherwise the configured one is used. Example: DTO 0 with configured 2 gives 2; DTO
            // 1.5 gives 1.5; with no configuration a DTO 0 stays 0.
            var percentualJuro = recebimentoDto.PercentualJuro > 0 || configuracaoFinanceiro.IsNull() ? recebimentoDto.PercentualJuro : configuracaoFinanceiro.PercentualJuro.Valor;
            var percentualMulta = recebimentoDto.PercentualMulta > 0 || configuracaoFinanceiro.IsNull() ? recebimentoDto.PercentualMulta : configuracaoFinanceiro.PercentualMulta.Valor;
            // Interest and fine objects are built only when a configuration exists, both using its
            // grace days, and interest also using its calculation type; without a configuration
            // both stay null and the percentages above are not used.
            IJuro juro = configuracaoFinanceiro.IsNull() ? default(IJuro) : FluentFactory<JuroFactory>.Init().SetarDiasCarencia(configuracaoFinanceiro.DiasCarenciaJuroMulta.Valor)
                .SetarPercentual(percentualJuro).SetarTipo(configuracaoFinanceiro.TipoCalculoJuro.Valor).Criar();
            Multa multa = configuracaoFinanceiro.IsNull() ? default(Multa) : FluentFactory<MultaFactory>.Init().SetarDiasCarencia(configuracaoFinanceiro.DiasCarenciaJuroMulta.Valor)
                .SetarPercentual(percentualMulta).Criar();

            // This check runs after the interest and fine objects are built, so the configuration
            // is still read for a null-object DTO.
            if (recebimentoDto.Is<RecebimentoDtoNull>())
                return null;

            // Manual is true only when the DTO is neither digital wallet, boleto nor card, and
            // GerarBoleto is true when the species code is Boleto or Cobranca. The fiscal
            // reference string is parsed back with TryParseReferencia, and the invoice references
            // and IdDePagar are normalised to empty strings. ParcelaFactory returns a general
            // type, so the result is cast to ParcelaRecebimento.
            return (ParcelaRecebimento)((ParcelaFactory)FluentFactory<ParcelaFactory>.Init()
                 .SetarId(recebimentoDto.Id)
                 .SetarAtivo(recebimentoDto.Ativo)
                 .SetarVersao(recebimentoDto.Versao)
                 .SetarOrdem(recebimentoDto.Ordem)
                 .SetarDescricao(recebimentoDto.Descricao)
                 .SetarDocumento(recebimentoDto.Documento)
                 .SetarPessoa(recebimentoDto.Pessoa.Morfar())
                 .SetarEmpresa(empresa)
                 .SetarVencimento(recebimentoDto.DataVencimento)
                 .SetarValor(recebimentoDto.Valor)
                 .SetarEspeciePagamento(recebimentoDto.EspeciePagamento.Morfar(empresa, nomeUsuario))
                 .SetarCentroCusto(recebimentoDto.CentroCusto.Morfar())
                 .SetarPlanoConta(recebimentoDto.PlanoConta.Morfar())
                 .SetarConta(recebimentoDto.Conta.Morfar())
                 .SetarNomeUsuario(nomeUsuario)
                 .SetarManual(!recebimentoDto.IsCarteiraDigital && !recebimentoDto.IsBoleto && !recebimentoDto.IsCartao)
                 .SetarJuro(juro)
                 .SetarMulta(multa)
                 .SetarReferencia(recebimentoDto.Referencia)
                 .SetarNossoNumero(recebimentoDto.NossoNumero) 
                 .SetarTaxaRede(recebimentoDto.Taxa.Morfar())
                 .SetarDescricaoRede(recebimentoDto.DescricaoRede)
                 .SetarIsCarteiraDigital(recebimentoDto.IsCarteiraDigital)
                 .SetarPessoaDocumentoFiscalReferencia(recebimentoDto.PessoaDocumentoFiscalReferencia.TryParseReferencia())
                 .SetarPessoaDocumentoFiscalNome(recebimentoDto.PessoaDocumentoFiscalNome)
                 .SetarObservacao(recebimentoDto.Observacao)
                 .SetarDataEmissao(recebimentoDto.DataEmissao)
                 .SetarGerarBoleto(recebimentoDto.EspeciePagamento.Codigo == (int)EnumEspeciePagamento.Boleto || recebimentoDto.EspeciePagamento.Codigo == (int)EnumEspeciePagamento.Cobranca)
                 .SetarContratoReferenciaFaturaFiscal(recebimentoDto.ContratoReferenciaFaturaFiscal.ToStringEmptyWhenNull())
                 .SetarMovimentacaoReferenciaFaturaFiscal(recebimentoDto.MovimentacaoReferenciaFaturaFiscal.ToStringEmptyWhenNull())
                 .SetarIdDePagar(recebimentoDto.IdDePagar.ToStringEmptyWhenNull()))
             .Criar();
        }


        /// <summary>
        /// A report projection for any Parcela. Null input gives an empty report DTO rather than a
        /// null-object subtype.
        /// </summary>
        public static PagamentoRecebimentoRelatorioDto ProjectedAsDto(this Parcela parcela)
        {
            if (parcela.IsNull())
                return new PagamentoRecebimentoRelatorioDto();

            // When the last history entry is a HistoricoQuitadoParcial, Valor and ValorCorrigido
            // both show the amount paid and Situacao reads "Quitada parcial". Example: a 100
            // installment with 40 paid partially reports 40 and 40; otherwise Valor, ValorTotal
            // and the situation description are reported. The fiscal-document name is filled only
            // for fee-bearing installments, and is empty otherwise.
            var recebimentoDto = new PagamentoRecebimentoRelatorioDto
            {
                Valor = parcela.Historico.LastOrDefault().Is<HistoricoQuitadoParcial>() ? parcela.ValorQuitacao : parcela.Valor,
                ValorCorrigido = parcela.Historico.LastOrDefault().Is<HistoricoQuitadoParcial>() ? parcela.ValorQuitacao : parcela.ValorTotal,
                Situacao = parcela.Historico.LastOrDefault().Is<HistoricoQuitadoParcial>() ? "Quitada parcial" : parcela.Situacao.Descricao.ToStringEmptyWhenNull(),
                DataInclusao = parcela.DataInclusao,
                DataEmissao = parcela.DataEmissao,
                Ordem = parcela.Ordem,
                Pessoa = parcela.Pessoa?.Nome.ToStringEmptyWhenNull() ?? string.Empty,
                Documento = parcela.Documento.ToStringEmptyWhenNull(),
                DataQuitacao = parcela.DataQuitacao,
                DataVencimento = parcela.Vencimento,
                Especie = parcela.EspeciePagamento.Descricao.ToStringEmptyWhenNull(),
                ValorQuitado = parcela.ValorQuitacao,
                Empresa = parcela.Empresa.Nome.ToStringEmptyWhenNull(),
                EmpresaCnpj = parcela.Empresa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                PessoaDocumentoFiscalNome = parcela.To<IParcelaRecebimentoTaxa>()?.PessoaDocumentoFiscalNome.ToStringEmptyWhenNull() ?? string.Empty,
                ContaReferencia = parcela.ContaReferencia.ToStringEmptyWhenDefault(),
                ContaDescricao = parcela.Conta?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                Observacao = parcela.Observacao.ToStringEmptyWhenNull()
            };

            // Only boleto installments get the formatted nosso número; for the rest the report DTO
            // keeps its initial value.
            parcela.ToDo<ParcelaRecebimentoBoleto>(boleto =>
            {
                recebimentoDto.NossoNumero = boleto.NossoNumeroFormatado.ToStringEmptyWhenNull();                
            });

            return recebimentoDto;
        }

        public static IEnumerable<PagamentoRecebimentoRelatorioDto> ProjectedAsRelatorioCollectionDto(this IEnumerable<Parcela> parcelasRecebimento)
        {
            // Null or empty input gives an empty plain report list; otherwise projection is
            // deferred through Select.
            List<Parcela> recebimentos = parcelasRecebimento.ToListEmptyWhenNull();
            if (recebimentos.Any())
                return recebimentos.Select(ProjectedAsDto);
            return new List<PagamentoRecebimentoRelatorioDto>();
        }

        /// <summary>
        /// The boleto-printing projection copies its fields directly and does not call the shared
        /// installment overload. Person and company go through the boleto-specific person
        /// projection.
        /// </summary>
        public static RecebimentoBoletoDto ProjectedAsRecebimentoBoletoDto(this ParcelaRecebimento parcelaRecebimento)
        {
            if (parcelaRecebimento.IsNull())
                return new RecebimentoBoletoDtoNull();

            var dto = (RecebimentoBoletoDto)EntityProjection.ProjectedAsDto(new RecebimentoBoletoDto(), parcelaRecebimento);

            dto.Pessoa = parcelaRecebimento.Pessoa.ProjectedAsPessoaBoletoDto();
            dto.Empresa = parcelaRecebimento.Empresa.ProjectedAsPessoaBoletoDto();
            dto.DataEfetivacao = parcelaRecebimento.DataEfetivacao;
            dto.DataVencimento = parcelaRecebimento.Vencimento;
            dto.DataEmissao = parcelaRecebimento.DataEmissao;
            dto.Valor = parcelaRecebimento.Valor;
            dto.Documento = parcelaRecebimento.Documento;
            dto.Ordem = parcelaRecebimento.Ordem;
            dto.Conta = parcelaRecebimento.Conta.ProjectedAsDto();
            dto.ValorTotal = parcelaRecebimento.ValorTotal;            
            // The species DTO is built inline, with IsUsoEcf true when the species is an
            // EspeciePagamentoECF; when the installment has no species, the Boleto species is
            // used, as in ProjectedAsDto.
            dto.EspeciePagamento = parcelaRecebimento.EspeciePagamento.IsNotNull() ?
                new EspeciePagamentoDto
                {
                    Descricao = parcelaRecebimento.EspeciePagamento.Descricao.ToStringEmptyWhenNull(),
                    Codigo = parcelaRecebimento.EspeciePagamento.Codigo,
                    EspecieRecebimento = parcelaRecebimento.EspeciePagamento.EspecieRecebimento.ProjectedAsDto(),
                    IsUsoEcf = parcelaRecebimento.EspeciePagamento.Is<EspeciePagamentoECF>()
                } : EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo((int)EnumEspeciePagamento.Boleto).ProjectedAsDto();
            dto.DataQuitacao = parcelaRecebimento.DataQuitacao;
            dto.ValorQuitacao = parcelaRecebimento.ValorQuitacao;
            dto.Situacao = parcelaRecebimento.Situacao.ProjectedAsDto();
            dto.Descricao = parcelaRecebimento.Descricao.ToStringEmptyWhenNull();
            // The user name is lowercased and then passed through PrimeiraLetraMaiuscula; a null
            // name gives an empty string.
            dto.NomeUsuario = parcelaRecebimento.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty;

            parcelaRecebimento.ToDo<ParcelaRecebimentoBoleto>(parcela =>
            {
                // Same boleto-account lookup as in ProjectedAsDto: the earliest AgenciaBoleto
                // account in the history, or ContaDtoNull when none is found.
                dto.ContaBoleto = parcela.Historico.FirstOrDefault(historico => historico.Conta is AgenciaBoleto)?.Conta.ProjectedAsDto() ?? new ContaDtoNull();
                dto.ValorJurosMoraBoleto = parcela.ValorJurosMoraBoleto;
                dto.ValorMultaBoleto = parcela.ValorMultaBoleto;
            });

            return dto;
        }


    }
}
