/*
 * Converts financial installments (Parcela) between domain objects and DTOs in both directions.
 * The Morfar methods build payment or receipt installments from DTOs through ParcelaFactory, with
 * JuroFactory and MultaFactory filling interest and fine settings from a Financeiro configuration.
 * The Projected methods turn installments into list DTOs, management DTOs or report DTOs. Each
 * collection method first normalises a null input to an empty list and returns an empty sequence
 * when there is nothing to map. Otherwise it returns a deferred LINQ Select, so the per-item
 * mapping runs each time the result is enumerated.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos
{
    public static class PagamentoRecebimentoProjection
    {
        /// <summary>
        /// Picks the projection from the runtime type: the ParcelaPagamento branch and then the
        /// ParcelaRecebimento branch assign to the same variable. If both ran, the receipt result
        /// would win. If neither matches, null is returned.
        /// </summary>
        public static PagamentoRecebimentoDto ProjectedAsDto(this Parcela parcela)
        {
            PagamentoRecebimentoDto pagamentoRecebimentoDto = null;

            parcela.ToDo<ParcelaPagamento>(x => pagamentoRecebimentoDto = x.ProjectedAsDto());
            parcela.ToDo<ParcelaRecebimento>(x => pagamentoRecebimentoDto = x.ProjectedAsDto());

            return pagamentoRecebimentoDto;
        }

        /// <summary>
        /// Builds a payment installment waiting to be paid. Besides its own fields, it takes the
        /// emission date, person, company and user from the caller. Boleto line, barcode and Pix
        /// values are read only when the DTO is a PagamentoDto; otherwise the null-conditional
        /// passes null to the setters. The boleto flag depends only on EspeciePagamento.Codigo
        /// being 8 or 10.
        /// </summary>
        public static Parcela MorfarParcelaPagamentoAguardando(this PagamentoRecebimentoDto parcelaDto, System.DateTime dataEmissao, PessoaDto pessoa, PessoaDto empresa, string nomeUsuario)
        {
            if (parcelaDto.IsNull())
                return null;

            // The company is mapped once so the same instance is used both to map the payment
            // species and as the installment's company.
            var empresaMorfada = empresa.Morfar();

            return FluentFactory<ParcelaFactory>.Init()
                .SetarOrdem(parcelaDto.Ordem)
                .SetarCentroCusto(parcelaDto.CentroCusto.Morfar())
                .SetarDescricao(parcelaDto.Descricao)
                .SetarConta(parcelaDto.Conta.Morfar())
                .SetarEspeciePagamento(parcelaDto.EspeciePagamento.Morfar(empresaMorfada, nomeUsuario))
                .SetarNomeUsuario(nomeUsuario)
                .SetarVencimento(parcelaDto.DataVencimento)
                .SetarPlanoConta(parcelaDto.PlanoConta.Morfar())
                .SetarDataEmissao(dataEmissao)
                .SetarEmpresa(empresaMorfada)
                .SetarPessoa(pessoa.Morfar())
                .SetarValor(parcelaDto.Valor)
                .SetarPagamento()
                .SetarObservacao(parcelaDto.Observacao)
                .SetarReferencia(parcelaDto.Referencia)
                .SetarLinhaDigitavelBoleto(parcelaDto.To<PagamentoDto>()?.LinhaDigitavelBoleto)
                .SetarCodigoBarrasBoleto(parcelaDto.To<PagamentoDto>()?.CodigoBarrasBoleto)
                .SetarPixCopiaECola(parcelaDto.To<PagamentoDto>()?.PixCopiaECola)
                .SetarGerarBoleto(parcelaDto.EspeciePagamento.Codigo == 8 || parcelaDto.EspeciePagamento.Codigo == 10)
                .Criar();
        }

        /// <summary>
        /// Maps every DTO with the same emission date, person, company and user. A null DTO inside
        /// the list yields a null Parcela, because the single-item method returns null.
        /// </summary>
        public static IEnumerable<Parcela> MorfarParcelaPagamentoAguardandoCollection(this IEnumerable<PagamentoRecebimentoDto> parcelas, System.DateTime dataEmissao, PessoaDto pessoa, PessoaDto empresa, string nomeUsuario)
        {
            var parcelasDto = parcelas.ToListEmptyWhenNull();

            // Select is deferred, so the factory builds new Parcela objects each time the result
            // is enumerated.
            return !parcelasDto.Any()
                ? Enumerable.Empty<Parcela>()
                : parcelasDto.Select(x => x
                    .MorfarParcelaPagamentoAguardando(dataEmissao, pessoa, empresa, nomeUsuario));
        }

        /// <summary>
        /// Builds a receipt installment waiting to be received. Unlike the payment version, it
        /// takes an already mapped Pessoa and attaches interest and fine settings from the
        /// Financeiro configuration. It also copies receipt-only data such as fiscal document
        /// reference and name, network description, digital wallet flag and network fee.
        /// </summary>
        public static Parcela MorfarParcelaRecebimentoAguardando(this PagamentoRecebimentoDto parcelaDto, System.DateTime dataHoraEmissao, Pessoa pessoa, PessoaDto empresa, string nomeUsuario, Financeiro configuracaoFinanceiro)
        {
            if (parcelaDto.IsNull())
                return null;

            // The percentage stays 0 unless the DTO is a RecebimentoDto. A positive DTO percentage
            // overrides the configuration: 2.5 stays 2.5, while 0 or a negative value falls back
            // to configuracaoFinanceiro.PercentualJuro.Valor.
            var recebimento = parcelaDto.To<RecebimentoDto>();
            decimal percentualJuro = 0;
            if (recebimento.IsNotNull())
                percentualJuro = recebimento.PercentualJuro > 0 ? recebimento.PercentualJuro : configuracaoFinanceiro.PercentualJuro.Valor;

            var empresaMorfada = empresa.Morfar();

            // Interest and fine share the same grace-day count, DiasCarenciaJuroMulta. Only the
            // fine percentage always comes from configuration. The boleto flag is set when the DTO
            // says IsBoleto or the receipt species code is 6 or 8.
            return FluentFactory<ParcelaFactory>.Init()
                .SetarOrdem(parcelaDto.Ordem)
                .SetarCentroCusto(parcelaDto.CentroCusto.Morfar())
                .SetarDescricao(parcelaDto.Descricao)
                .SetarConta(parcelaDto.Conta.Morfar())
                .SetarEspeciePagamento(parcelaDto.EspeciePagamento.Morfar(empresaMorfada, nomeUsuario))
                .SetarNomeUsuario(nomeUsuario)
                .SetarVencimento(parcelaDto.DataVencimento)
                .SetarPlanoConta(parcelaDto.PlanoConta.Morfar())
                .SetarDataEmissao(dataHoraEmissao)
                .SetarEmpresa(empresaMorfada)
                .SetarPessoa(pessoa)
                .SetarValor(parcelaDto.Valor)
                .SetarJuro(FluentFactory<JuroFactory>.Init()
                    .SetarDiasCarencia(configuracaoFinanceiro.DiasCarenciaJuroMulta.Valor)
                    .SetarPercentual(percentualJuro)
                    .SetarTipo(configuracaoFinanceiro.TipoCalculoJuro.Valor)
                    .Criar())
                .SetarMulta(FluentFactory<MultaFactory>.Init()
                    .SetarPercentual(configuracaoFinanceiro.PercentualMulta.Valor)
                    .SetarDiasCarencia(configuracaoFinanceiro.DiasCarenciaJuroMulta.Valor)
                    .Criar())
                .SetarReferencia(parcelaDto.Referencia)
                .SetarPessoaDocumentoFiscalReferencia(HelperObjectId.TryParseReferencia(recebimento.PessoaDocumentoFiscalReferencia))
                .SetarPessoaDocumentoFiscalNome(recebimento.PessoaDocumentoFiscalNome)
                .SetarDescricaoRede(recebimento.DescricaoRede)
                .SetarIsCarteiraDigital(recebimento.IsCarteiraDigital)
                .SetarTaxaRede(recebimento.Taxa.Morfar())
                .SetarObservacao(parcelaDto.Observacao)
                .SetarGerarBoleto(recebimento.IsBoleto || parcelaDto.EspeciePagamento.EspecieRecebimento.Codigo == 6 || parcelaDto.EspeciePagamento.EspecieRecebimento.Codigo == 8)
                .Criar();
        }

        /// <summary>
        /// Chooses the person per installment before delegating to
        /// MorfarParcelaRecebimentoAguardando. The caller's person is the default.
        /// </summary>
        public static IEnumerable<Parcela> MorfarParcelaRecebimentoAguardandoCollection(this IEnumerable<PagamentoRecebimentoDto> parcelas, System.DateTime dataHoraEmissao, PessoaDto pessoa, PessoaDto empresa, string nomeUsuario, Financeiro configuracaoFinanceiro)
        {
            var parcelasDto = parcelas.ToListEmptyWhenNull();

            return !parcelasDto.Any()
                ? Enumerable.Empty<Parcela>()
                : parcelasDto.Select(x =>
                {
                    // Morfar is called once per element, inside the lambda, so each installment
                    // gets the result of its own mapping call rather than one shared result.
                    var pessoaRecebimento = pessoa.Morfar();
                    // A RecebimentoDto keeps the default person when its Pessoa is the
                    // PessoaDtoNull placeholder or has the same Id as the caller's person. Any
                    // other person is mapped and used instead, so one collection can mix payers.
                    x.ToDo<RecebimentoDto>(recebimento => pessoaRecebimento = recebimento.Pessoa.Is<PessoaDtoNull>() || recebimento.Pessoa.Id.Equals(pessoa.Id) ? pessoaRecebimento : recebimento.Pessoa.Morfar());

                    return x.MorfarParcelaRecebimentoAguardando(dataHoraEmissao, pessoaRecebimento, empresa, nomeUsuario, configuracaoFinanceiro);
                });
        }

        /// <summary>
        /// Builds a manually entered receipt installment with the company already mapped. The
        /// common settings are set first, and the person-dependent part is decided afterwards.
        /// Interest percentage and boleto flag follow the same rules as the waiting-receipt
        /// mapping.
        /// </summary>
        public static Parcela MorfarParcelaRecebimentoManual(this PagamentoRecebimentoDto parcelaDto, System.DateTime dataHoraEmissao, PessoaDto pessoa, Pessoa empresa, string nomeUsuario, Financeiro configuracaoFinanceiro)
        {
            if (parcelaDto.IsNull())
                return null;

            var recebimento = parcelaDto.To<RecebimentoDto>();
            decimal percentualJuro = 0;
            if (recebimento.IsNotNull())
                percentualJuro = recebimento.PercentualJuro > 0 ? recebimento.PercentualJuro : configuracaoFinanceiro.PercentualJuro.Valor;

            // The factory is kept in a variable rather than finished in one chain, because the
            // branch below still has to add settings before Criar.
            var recebimentoFactory = FluentFactory<ParcelaFactory>.Init()
                .SetarOrdem(parcelaDto.Ordem)
                .SetarCentroCusto(parcelaDto.CentroCusto.Morfar())
                .SetarDescricao(parcelaDto.Descricao)
                .SetarConta(parcelaDto.Conta.Morfar())
                .SetarEspeciePagamento(parcelaDto.EspeciePagamento.Morfar(empresa, nomeUsuario))
                .SetarNomeUsuario(nomeUsuario)
                .SetarVencimento(parcelaDto.DataVencimento)
                .SetarPlanoConta(parcelaDto.PlanoConta.Morfar())
                .SetarDataEmissao(dataHoraEmissao)
                .SetarEmpresa(empresa)
                .SetarValor(parcelaDto.Valor)
                .SetarJuro(FluentFactory<JuroFactory>.Init()
                    .SetarDiasCarencia(configuracaoFinanceiro.DiasCarenciaJuroMulta.Valor)
                    .SetarPercentual(percentualJuro)
                    .SetarTipo(configuracaoFinanceiro.TipoCalculoJuro.Valor)
                    .Criar())
                .SetarMulta(FluentFactory<MultaFactory>.Init()
                    .SetarPercentual(configuracaoFinanceiro.PercentualMulta.Valor)
                    .SetarDiasCarencia(configuracaoFinanceiro.DiasCarenciaJuroMulta.Valor)
                    .Criar())
                .SetarReferencia(parcelaDto.Referencia)
                .SetarObservacao(parcelaDto.Observacao)
                .SetarGerarBoleto(recebimento.IsBoleto || parcelaDto.EspeciePagamento.EspecieRecebimento.Codigo == 6 || parcelaDto.EspeciePagamento.EspecieRecebimento.Codigo == 8);

            // IsExactlyObject requires the DTO person to be exactly PessoaDto, not a derived type
            // such as a placeholder. In that case the DTO's own person and the card network fee
            // and description are used.
            if (parcelaDto.Pessoa.IsExactlyObject<PessoaDto>())
            {
                recebimentoFactory
                    .SetarPessoa(parcelaDto.Pessoa.Morfar())
                    .SetarTaxaRede(recebimento.Taxa.Morfar())
                    .SetarDescricaoRede(recebimento.DescricaoRede);
            }
            else
            {
                // Otherwise the caller's person is used and the installment is flagged as manual.
                // No network fee or description is set on this path.
                recebimentoFactory
                    .SetarPessoa(pessoa.Morfar())
                    .SetarManual(true);
            }

            // Criar is called only after one of the two branches has added the person.
            return recebimentoFactory.Criar();
        }

        /// <summary>
        /// Wraps manually mapped receipt installments in one PagamentoRecebimento aggregate. The
        /// installment sequence handed to SetarParcelas is deferred, so the mapping runs when that
        /// sequence is enumerated.
        /// </summary>
        public static Recebimento MorfarParcelaRecebimentoCollection(this IEnumerable<PagamentoRecebimentoDto> parcelasDto, System.DateTime dataHoraEmissao, PessoaDto pessoa, Pessoa empresa, string nomeUsuario, Financeiro configuracaoFinanceiro)
        {
            var parcelas = parcelasDto.ToListEmptyWhenNull();

            var parcelasRecebimentoManual = parcelas.Any()
                ? parcelas.Select(x => x
                    .MorfarParcelaRecebimentoManual(dataHoraEmissao, pessoa, empresa, nomeUsuario, configuracaoFinanceiro))
                : Enumerable.Empty<Parcela>();

            // The as cast gives null if the factory's product is not a Recebimento, instead of
            // throwing.
            return FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(parcelasRecebimentoManual)
                .Criar() as Recebimento;
        }

        /// <summary>
        /// Uses ProjectedAsDto for each item, so an installment that is neither a payment nor a
        /// receipt becomes a null element in the result.
        /// </summary>
        public static IEnumerable<PagamentoRecebimentoDto> ProjectedAsCollectionDto(this IEnumerable<Parcela> parcelas)
        {
            var parcelasList = parcelas.ToListEmptyWhenNull();

            return !parcelasList.Any() 
                ? Enumerable.Empty<PagamentoRecebimentoDto>()
                : parcelasList.Select(parcela => parcela.ProjectedAsDto());
        }

        /// <summary>
        /// Same type dispatch as ProjectedAsDto, but with the management DTO projections. The
        /// receipt branch runs second, and null is returned when neither type matches.
        /// </summary>
        public static PagamentoRecebimentoGestaoEmpresarialDto ProjectedAsGestaoEmpresarialDto(this Parcela parcela)
        {
            PagamentoRecebimentoGestaoEmpresarialDto pagamentoRecebimentoDto = null;
            parcela.ToDo<ParcelaPagamento>(x => pagamentoRecebimentoDto = x.ProjectedAsGestaoEmpresarialDto());
            parcela.ToDo<ParcelaRecebimento>(x => pagamentoRecebimentoDto = x.ProjectedAsGestaoEmpresarialDto());

            return pagamentoRecebimentoDto;
        }

        /// <summary>
        /// Per-item mapping is deferred, and null elements come through for installments of neither
        /// type.
        /// </summary>
        public static IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> ProjectedAsGestaoEmpresarialCollectionDto(this IEnumerable<Parcela> parcelas)
        {
            var parcelasList = parcelas.ToListEmptyWhenNull();

            return !parcelasList.Any() 
                ? Enumerable.Empty<PagamentoRecebimentoGestaoEmpresarialDto>() 
                : parcelasList.Select(parcela => parcela.ProjectedAsGestaoEmpresarialDto());
        }

        /// <summary>
        /// Retorna a Dto da parcela quitada, existe a regra de caso seja parcial apresenta o valor de quitação da parcela e a situação
        /// </summary>
        public static PagamentoRecebimentoSituacaoRelatorioDto ProjectedAsSituacaoRelatorioDto(this Parcela parcela)
        {
            // A null installment gives an empty report DTO instead of null, so report rows never
            // have to be null-checked.
            if (parcela.IsNull())
                return new PagamentoRecebimentoSituacaoRelatorioDto ();

            // A partial settlement is detected from the last history entry being
            // HistoricoQuitadoParcial. In that case Valor and ValorCorrigido both show
            // ValorQuitacao and Situacao reads "Quitada parcial". The phone falls back to the
            // WhatsApp number when the chain to the main phone yields null. Juro and Multa are
            // zero for non-receipt installments. DataUltimoHistorico uses Last, so the history
            // must hold at least one entry.
            var dto = new PagamentoRecebimentoSituacaoRelatorioDto ()
            {
                PessoaNome = parcela.Pessoa?.Nome.ToStringEmptyWhenNull() ?? string.Empty,
                PessoaFantasia = parcela.Pessoa?.To<Juridica>()?.NomeFantasia.ToStringEmptyWhenNull() ?? string.Empty,
                PessoaDocumento = parcela.Pessoa?.CpfCnpjFormatado.ToStringEmptyWhenNull() ?? string.Empty,
                PessoaTelefone = parcela.Pessoa?.Carteira?.TelefonePrincipal?.ToText.ToStringEmptyWhenNull() ?? parcela.Pessoa?.Carteira?.TelefoneWhatsApp?.ToText.ToStringEmptyWhenNull() ?? string.Empty,
                PessoaEndereco = parcela.Pessoa?.Carteira?.EnderecoPrincipal?.ToText.ToStringEmptyWhenNull() ?? string.Empty,
                PessoaCodigoIbgeMunicipio = parcela.Pessoa?.Carteira?.EnderecoPrincipal?.To<EnderecoNacional>()?.Municipio?.CodigoIbge ?? 0,
                Documento = parcela.Documento.ToStringEmptyWhenNull(),
                DataVencimento = parcela.Vencimento,
                Ordem = parcela.Ordem,
                Descricao = parcela.Descricao.ToStringEmptyWhenNull(),
                DataInclusao = parcela.DataInclusao,
                DataEmissao = parcela.DataEmissao,
                DataQuitacao = parcela.DataQuitacao,
                Valor = parcela.Historico.LastOrDefault().Is<HistoricoQuitadoParcial>() ? parcela.ValorQuitacao : parcela.Valor,
                ValorCorrigido = parcela.Historico.LastOrDefault().Is<HistoricoQuitadoParcial>() ? parcela.ValorQuitacao : parcela.ValorTotal,
                Juro = parcela.To<ParcelaRecebimento>()?.ValorJuro ?? decimal.Zero,
                Multa = parcela.To<ParcelaRecebimento>()?.ValorMulta ?? decimal.Zero,
                Desconto = parcela.Desconto,
                ValorQuitado = parcela.ValorQuitacao,
                EspeciePagamento = parcela.EspeciePagamento.Descricao.ToStringEmptyWhenNull(),
                AVista = parcela.AVista,
                DataUltimoHistorico = parcela.Historico.Last().Data,
                Situacao = parcela.Historico.LastOrDefault().Is<HistoricoQuitadoParcial>() ? "Quitada parcial" : parcela.Situacao.Descricao.ToStringEmptyWhenNull(),
                ValorTotal = parcela.ValorTotal,
                EmpresaNome = parcela.Empresa.Nome.ToStringEmptyWhenNull(),
                EmpresaDocumento = parcela.Empresa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                PessoaDocumentoFiscalNome = parcela.To<IParcelaRecebimentoTaxa>()?.PessoaDocumentoFiscalNome.ToStringEmptyWhenNull() ?? string.Empty,
                Referencia = parcela.Referencia,
                Observacao = parcela.Observacao.ToStringEmptyWhenNull(),
            };

            // The nosso número and card fields are filled in only for boleto or card receipts;
            // other installments keep the DTO defaults.
            parcela.ToDo<ParcelaRecebimentoBoleto>(boleto => dto.NossoNumero = boleto.NossoNumeroFormatado.ToStringEmptyWhenNull());
            parcela.ToDo<ParcelaRecebimentoCartao>(cartao =>
            {
                dto.DescricaoRede = cartao.DescricaoRede.ToStringEmptyWhenNull();
                dto.ValorTaxa = cartao.ValorTaxa;
                // An operation of "Indefinida" is replaced by the card type description from the
                // payment species of the last history entry. If that entry is missing, or its
                // species is not a card species, the value stays "Indefinida".
                dto.Operacao = cartao.Operacao != "Indefinida"
                    ? cartao.Operacao
                    : parcela.Historico.LastOrDefault()?.EspeciePagamento.To<EspeciePagamentoCartao>()?.TipoCartao.RetornarDescricao() ?? "Indefinida";
            });

            return dto;
        }

        /// <summary>
        /// Passes ProjectedAsSituacaoRelatorioDto as a method group. Null items in the list still
        /// produce empty report DTOs instead of null.
        /// </summary>
        public static IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ProjectedAsSituacaoRelatorioCollectionDto(this IEnumerable<Parcela> parcelasRecebimento)
        {
            var parcelasList = parcelasRecebimento.ToListEmptyWhenNull();

            return parcelasList.Any()
                ? parcelasList.Select(ProjectedAsSituacaoRelatorioDto)
                : Enumerable.Empty<PagamentoRecebimentoSituacaoRelatorioDto>();
        }
    }
}
