using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    /// <summary>
    /// Static extension methods only, with no shared state, so calls can be made in any order and
    /// from any caller.
    /// </summary>
    public static class ItemPagamentoProjection
    {
        
        public static ItemPagamentoDto ProjectedAsDto(this ItemPagamento itemPagamento)
        {
            // ValeTroca is a flag computed from the item's runtime type, not a copied value;
            // Morfar sends it back through SetarIsValeTroca.
            var itemPagamentoDto = new ItemPagamentoDto
            {
                EspeciePagamento = EspeciePagamentoProjection.ProjectedAsDto(itemPagamento.EspeciePagamento),
                Valor = itemPagamento.Valor,
                ValorDigitado = itemPagamento.ValorDigitado,
                ValeTroca = HelperObject.Is<ItemPagamentoValeTroca>(itemPagamento)
            };

            // The callback receives the item typed as ItemPagamentoValePresente and stores the
            // identifiers as a list, so the DTO holds an empty list rather than null when there
            // are none.
            HelperObject.ToDo<ItemPagamentoValePresente>(itemPagamento, (ItemPagamentoValePresente valePresente) =>
            {
                itemPagamentoDto.ValePresenteId = valePresente.GetValePresenteId().ToListEmptyWhenNull();
            });

            // Vale details are copied field by field; Descricao goes through ToStringEmptyWhenNull
            // so the DTO never carries a null description.
            HelperObject.ToDo<ItemPagamentoVale>(itemPagamento, (ItemPagamentoVale vale) =>
            {
                // Select is deferred: InformacoesVale is a query over the domain collection, and
                // the InformacaoValeDto objects are rebuilt on each enumeration from the
                // collection's contents at that time.
                itemPagamentoDto.InformacoesVale = vale.InformacoesVales.Select((x) => 
                {
                    return new InformacaoValeDto
                    {
                        Valor = x.Valor,
                        ValorPago = x.ValorPago,
                        Descricao = x.Descricao.ToStringEmptyWhenNull(),
                        Codigo = x.Codigo
                    };
                });
            });

            // The DTO property name InformacoesTransacaoCarteriaDigital is spelled as it stands
            // and must match the one read back in Morfar.
            HelperObject.ToDo<ItemPagamentoCarteiraDigital>(itemPagamento, (ItemPagamentoCarteiraDigital carteiraDigital) =>
            {
                // Like the other subtype blocks, this assigns a deferred query; the person, fee
                // and printed lines are projected again on every enumeration.
                itemPagamentoDto.InformacoesTransacaoCarteriaDigital = carteiraDigital.InformacoesTransacao.Select((transacao) =>
                {
                    // The domain CodigoAutorizacao is mapped to the DTO field
                    // CodigoAutorizacaoTransacao; the string fields are converted to empty strings
                    // when null.
                    return new InformacaoTransacaoCarteiraDigitalDto
                    {
                        Pessoa = transacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                        Nsu = transacao.Nsu.ToStringEmptyWhenNull(),
                        Rede = transacao.Rede.ToStringEmptyWhenNull(),
                        Valor = transacao.Valor,
                        Impresso = transacao.Impresso.ToListEmptyWhenNull(),
                        CodigoAutorizacaoTransacao = transacao.CodigoAutorizacao.ToStringEmptyWhenNull(),
                        Taxa = transacao.Taxa.ProjectedAsDto(),
                        Tipo = transacao.Tipo.ToStringEmptyWhenNull(),
                        EndToEndId = transacao.EndToEndId.ToStringEmptyWhenNull(),
                        PspPagador = transacao.PspPagador.ToStringEmptyWhenNull()
                    };
                });
            });

            // The terminal item fills PagamentosTransacoes, which Morfar converts back through
            // TransacaoProjection rather than through a method in this class.
            HelperObject.ToDo<ItemPagamentoTerminalPos>(itemPagamento, (ItemPagamentoTerminalPos mobile) =>
            {
                itemPagamentoDto.PagamentosTransacoes = mobile.PagamentosTransacoes.Select((transacao) =>
                {
                    // CodigoAutorizacaoTransacao is copied as is, without the empty-string
                    // conversion applied to the other text fields here.
                    return new PagamentoTransacaoDto
                    {
                        Nsu = transacao.Nsu.ToStringEmptyWhenNull(),
                        CodigoAutorizacaoTransacao = transacao.CodigoAutorizacaoTransacao,
                        NumeroCartao = transacao.NumeroCartao.ToStringEmptyWhenNull(),
                        Rede = transacao.Rede.ToStringEmptyWhenNull(),
                        Debito = transacao.Debito,
                        Valor = transacao.Valor,
                        NumeroParcelas = transacao.NumeroParcelas,
                        IsCarteiraDigital = transacao.IsCarteiraDigital,
                        Pessoa = transacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                        Taxa = transacao.Taxa.ProjectedAsDto()

                    };
                });

            });

            // The cast to ItemPagamentoCartaoBase<InformacaoTransacaoTef> determines which
            // InformacoesTransacao member is read, namely the one of that generic base. If the
            // item does not derive from that base, the cast throws InvalidCastException when the
            // block runs.
            HelperObject.ToDo<ItemPagamentoCartao>(itemPagamento, (ItemPagamentoCartao cartao) =>
            {
                itemPagamentoDto.InformacoesTransacaoTef = ((ItemPagamentoCartaoBase<InformacaoTransacaoTef>)cartao).InformacoesTransacao.Select((transacao) =>
                {
                    // This projection is written inline rather than through
                    // ProjectedAsDto(InformacaoTransacaoTef) below, so it has no null-object
                    // branch and does not copy Taxa.
                    return new InformacaoTransacaoTefDto
                    {
                        Pessoa = transacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                        Nsu = transacao.Nsu.ToStringEmptyWhenNull(),
                        Rede = transacao.Rede.ToStringEmptyWhenNull(),
                        Desconto = transacao.Desconto,
                        Acrescimo = transacao.Acrescimo,
                        Debito = transacao.Debito,
                        Saque = transacao.Saque,
                        Valor = transacao.Valor,
                        NumeroCartao = transacao.NumeroCartao.ToStringEmptyWhenNull(),
                        NomeAdministradora = transacao.NomeAdministradora.ToStringEmptyWhenNull(),
                        NomeCliente = transacao.NomeCliente.ToStringEmptyWhenNull(),
                        NumeroParcelas = transacao.NumeroParcelas,
                        Impresso = transacao.Impresso.ToListEmptyWhenNull(),
                        CodigoAutorizacaoTransacao = transacao.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                        IsCartaoPos = transacao.IsCartaoPos
                    };
                });
            });

            // Same pattern as the card block, using the base typed for POS transactions; the
            // result lands in InformacoesTransacaoPos.
            HelperObject.ToDo<ItemPagamentoCartaoPos>(itemPagamento, (ItemPagamentoCartaoPos pos) =>
            {
                itemPagamentoDto.InformacoesTransacaoPos = ((ItemPagamentoCartaoBase<InformacaoTransacaoPos>)pos).InformacoesTransacao.Select((transacao) =>
                {
                    return new InformacaoTransacaoPosDto
                    {
                        Pessoa = transacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                        Descricao = transacao.Descricao.ToStringEmptyWhenNull(),
                        Valor = transacao.Valor,
                        Debito = transacao.Debito,
                        CodigoAutorizacao = transacao.CodigoAutorizacao.ToStringEmptyWhenNull(),
                        CodigoPagamentoNsu = transacao.CodigoPagamentoNsu.ToStringEmptyWhenNull(),
                        Taxa = transacao.Taxa.ProjectedAsDto()
                    };
                });
            });

            // Installments are mapped one to one, keeping Ordem and Vencimento. For example,
            // parcels 1, 2 and 3 give three InformacaoParcelaPrazoDto objects with Ordem 1, 2 and
            // 3.
            HelperObject.ToDo<ItemPagamentoPrazo>(itemPagamento, (ItemPagamentoPrazo prazo) =>
            {
                itemPagamentoDto.InformacoesPrazo = prazo.Parcelas.Select((parcela) =>
                {
                    return new InformacaoParcelaPrazoDto
                    {
                        Referencia = parcela.Referencia,
                        Ordem = parcela.Ordem,
                        Vencimento = parcela.Vencimento,
                        Valor = parcela.Valor,
                        TaxaJuro = parcela.TaxaJuro,
                    };
                });
            });

            // Writes the same InformacoesPrazo property as the Prazo block and uses the same
            // mapping, so Morfar rebuilds both kinds through
            // MorfarCollectionInformacoesParcelasPrazo.
            HelperObject.ToDo<ItemPagamentoPagamentoPosterior>(itemPagamento, (ItemPagamentoPagamentoPosterior prazo) =>
            {
                itemPagamentoDto.InformacoesPrazo = prazo.Parcelas.Select((parcela) =>
                {
                    return new InformacaoParcelaPrazoDto
                    {
                        Referencia = parcela.Referencia,
                        Ordem = parcela.Ordem,
                        Vencimento = parcela.Vencimento,
                        Valor = parcela.Valor,
                        TaxaJuro = parcela.TaxaJuro
                    };
                });
            });

            // Only the convention type is copied for this subtype; Morfar always passes
            // TipoConvenio back, whatever the item's kind.
            HelperObject.ToDo<ItemPagamentoConvenio>(itemPagamento, (ItemPagamentoConvenio convenio) =>
            {
                itemPagamentoDto.TipoConvenio = convenio.TipoConvenio;
            });

            return itemPagamentoDto;
        }

        /// <summary>
        /// A null or empty input returns a new empty list. Otherwise the method returns a deferred
        /// Select, so ProjectedAsDto runs again on each enumeration of the result.
        /// </summary>
        public static IEnumerable<ItemPagamentoDto> ProjectedAsCollectionDto(this IEnumerable<ItemPagamento> itensPagamento)
        {
            var itensPagamentoList = itensPagamento.ToListEmptyWhenNull();
            if (itensPagamentoList.Any())
            {
                // The method group resolves to ProjectedAsDto(ItemPagamento) because of the
                // element type; the other ProjectedAsDto overloads take different parameters.
                return itensPagamentoList.Select(ProjectedAsDto);
            }

            return new List<ItemPagamentoDto>();
        }

        /// <summary>
        /// A null input becomes an empty sequence. The same empresa and nomeUsuario are passed to
        /// every item, and the result is deferred, so each enumeration builds new ItemPagamento
        /// instances.
        /// </summary>
        public static IEnumerable<ItemPagamento> MorfarCollection(this IEnumerable<ItemPagamentoDto> itensPagamentosDto, MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa empresa, string nomeUsuario)
        {
            return itensPagamentosDto.ToListEmptyWhenNull().Select((itemPagamento) =>
            {
                return itemPagamento.Morfar(empresa, nomeUsuario);
            });
        }

        /// <summary>
        /// Every nested DTO collection is converted and passed to the factory whatever the payment
        /// kind; for the kinds not in use, ToListEmptyWhenNull makes it an empty list. empresa and
        /// nomeUsuario reach only EspeciePagamento.Morfar. Each ToListEmptyWhenNull materialises
        /// the deferred Select before the factory receives it.
        /// </summary>
        public static ItemPagamento Morfar(this ItemPagamentoDto itemPagamentoDto, MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa empresa, string nomeUsuario)
        {
            return Infrastructure.Crosscutting.FluentFactory<ItemPagamentoFactory>
                 .Init()
                 .SetarEspeciePagamento(itemPagamentoDto.EspeciePagamento.Morfar(empresa, nomeUsuario))
                 .SetarValor(itemPagamentoDto.Valor)
                 .SetarValorDigitado(itemPagamentoDto.ValorDigitado)
                 .SetarInformacoesTransacoesTef(MorfarCollectionInformacoesTef(itemPagamentoDto.InformacoesTransacaoTef).ToListEmptyWhenNull())
                 .SetarInformacoesTransacoesPos(MorfarCollectionInformacoesPos(itemPagamentoDto.InformacoesTransacaoPos).ToListEmptyWhenNull())
                 .SetarInformacoesTransacoesCarteiraDigital(MorfarCollectionInformacoesCarteiraDigital(itemPagamentoDto.InformacoesTransacaoCarteriaDigital).ToListEmptyWhenNull())
                 .SetarPagamentosTransacoes(TransacaoProjection.MorfarCollectionPagamentosTransacoes(itemPagamentoDto.PagamentosTransacoes).ToListEmptyWhenNull())
                 .SetarInformacoesPrazo(MorfarCollectionInformacoesParcelasPrazo(itemPagamentoDto.InformacoesPrazo).ToListEmptyWhenNull())
                 .SetarInformacoesVales(MorfarCollection(itemPagamentoDto.InformacoesVale).ToListEmptyWhenNull())
                 .SetarTipoConvenio(itemPagamentoDto.TipoConvenio)
                 .SetarIsValeTroca(itemPagamentoDto.ValeTroca)
                 .SetarValePresenteId(itemPagamentoDto.ValePresenteId)
                 .Criar();
        }

        /// <summary>
        /// Each element goes through Morfar(InformacaoTransacaoTefDto). A null-object DTO therefore
        /// becomes a null entry in the resulting sequence.
        /// </summary>
        private static IEnumerable<InformacaoTransacaoTef> MorfarCollectionInformacoesTef(this IEnumerable<InformacaoTransacaoTefDto> informacoesTransacoesTefDto)
        {
            return informacoesTransacoesTefDto.ToListEmptyWhenNull().Select((itemPagamento) =>
            {
                return itemPagamento.Morfar();
            });
        }

        /// <summary>
        /// Returns null for an InformacaoTransacaoTefDtoNull, which reverses ProjectedAsDto below:
        /// a null domain transaction becomes a DtoNull, and the DtoNull becomes null again. Any
        /// other DTO is built through the factory with its person and fee converted back.
        /// </summary>
        public static InformacaoTransacaoTef Morfar(this InformacaoTransacaoTefDto informacaoTransacaoTef)
        {
            if (!HelperObject.Is<InformacaoTransacaoTefDtoNull>(informacaoTransacaoTef))
            {
                return Infrastructure.Crosscutting.FluentFactory<InformacaoTransacaoTefFactory>
                .Init()
                .SetarCodigoAutorizacaoTef(informacaoTransacaoTef.CodigoAutorizacaoTransacao)
                .SetarValor(informacaoTransacaoTef.Valor)
                .SetarDesconto(informacaoTransacaoTef.Desconto)
                .SetarAcrescimo(informacaoTransacaoTef.Acrescimo)
                .SetarIsDebito(informacaoTransacaoTef.Debito)
                .SetarNsu(informacaoTransacaoTef.Nsu)
                .SetarPessoa(informacaoTransacaoTef.Pessoa.MorfarPessoaHistorico())
                .SetarRede(informacaoTransacaoTef.Rede)
                .SetarSaque(informacaoTransacaoTef.Saque)
                .SetarNumeroCartao(informacaoTransacaoTef.NumeroCartao)
                .SetarNomeAdministradora(informacaoTransacaoTef.NomeAdministradora)
                .SetarNomeCliente(informacaoTransacaoTef.NomeCliente)
                .SetarImpresso(informacaoTransacaoTef.Impresso)
                .SetarNumeroParcelas(informacaoTransacaoTef.NumeroParcelas)
                .SetarTaxa(informacaoTransacaoTef.Taxa.Morfar())
                .SetarIsCartaoPos(informacaoTransacaoTef.IsCartaoPos)
                .Criar();
            }
            return null;
        }

        /// <summary>
        /// The null check returns an InformacaoTransacaoTefDtoNull instead of null, so callers
        /// always get an object; Morfar tests for that subtype to recover null.
        /// </summary>
        public static InformacaoTransacaoTefDto ProjectedAsDto(this InformacaoTransacaoTef informacaoTransacaoTef)
        {
            if (HelperObject.IsNull(informacaoTransacaoTef))
            {
                return new InformacaoTransacaoTefDtoNull();
            }

            // Text fields are converted to empty strings when null, except NumeroCartao, which is
            // copied as is.
            return new InformacaoTransacaoTefDto
            {
                CodigoAutorizacaoTransacao = informacaoTransacaoTef.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                Saque = informacaoTransacaoTef.Saque,
                Rede = informacaoTransacaoTef.Rede.ToStringEmptyWhenNull(),
                Nsu = informacaoTransacaoTef.Nsu.ToStringEmptyWhenNull(),
                Debito = informacaoTransacaoTef.Debito,
                Valor = informacaoTransacaoTef.Valor,
                Desconto = informacaoTransacaoTef.Desconto,
                Acrescimo = informacaoTransacaoTef.Acrescimo,
                Pessoa = informacaoTransacaoTef.Pessoa.ProjectedPessoaHistoricoAsDto(),
                NumeroCartao = informacaoTransacaoTef.NumeroCartao,
                NomeCliente = informacaoTransacaoTef.NomeCliente.ToStringEmptyWhenNull(),
                NomeAdministradora = informacaoTransacaoTef.NomeAdministradora.ToStringEmptyWhenNull(),
                Impresso = informacaoTransacaoTef.Impresso.ToListEmptyWhenNull(),
                NumeroParcelas = informacaoTransacaoTef.NumeroParcelas,
                Taxa = informacaoTransacaoTef.Taxa.ProjectedAsDto(),
                IsCartaoPos = informacaoTransacaoTef.IsCartaoPos
            };
        }

        /// <summary>
        /// Public counterpart of the TEF collection converter: null input gives an empty sequence,
        /// and elements are converted lazily through Morfar(InformacaoTransacaoPosDto).
        /// </summary>
        public static IEnumerable<InformacaoTransacaoPos> MorfarCollectionInformacoesPos(this IEnumerable<InformacaoTransacaoPosDto> informacoesTransacoesPosDto)
        {
            return informacoesTransacoesPosDto.ToListEmptyWhenNull().Select((itemPagamento) =>
            {
                return itemPagamento.Morfar();
            });
        }

        /// <summary>
        /// Unlike the TEF and digital-wallet converters, this one has no null-object branch; every
        /// DTO goes through the factory, including its person and fee conversions.
        /// </summary>
        public static InformacaoTransacaoPos Morfar(this InformacaoTransacaoPosDto informacaoTransacaoPos)
        {
            return Infrastructure.Crosscutting.FluentFactory<InformacaoTransacaoPosFactory>.Init()
             .SetarDescricao(informacaoTransacaoPos.Descricao)
             .SetarValor(informacaoTransacaoPos.Valor)
             .SetarIsDebito(informacaoTransacaoPos.Debito)
             .SetarPessoa(informacaoTransacaoPos.Pessoa.MorfarPessoaHistorico())
             .SetarCodigoAutorizacao(informacaoTransacaoPos.CodigoAutorizacao)
             .SetarCodigoPagamentoNsu(informacaoTransacaoPos.CodigoPagamentoNsu)
             .SetarTaxa(informacaoTransacaoPos.Taxa.Morfar())
             .Criar();
        }

        /// <summary>
        /// Element conversion goes through Morfar(InformacaoTransacaoCarteiraDigitalDto), so a
        /// null-object DTO yields a null element.
        /// </summary>
        private static IEnumerable<InformacaoTransacaoCarteiraDigital> MorfarCollectionInformacoesCarteiraDigital(this IEnumerable<InformacaoTransacaoCarteiraDigitalDto> informacoesTransacoesCarteiraDigitalDto)
        {
            return informacoesTransacoesCarteiraDigitalDto.ToListEmptyWhenNull().Select((itemPagamento) =>
            {
                return itemPagamento.Morfar();
            });
        }

        /// <summary>
        /// Returns null for an InformacaoTransacaoCarteiraDigitalDtoNull, which mirrors the
        /// null-object branch of the ProjectedAsDto overload at the end of the class.
        /// </summary>
        public static InformacaoTransacaoCarteiraDigital Morfar(this InformacaoTransacaoCarteiraDigitalDto informacaoTransacaoCarteiraDigital)
        {
            if (!HelperObject.Is<InformacaoTransacaoCarteiraDigitalDtoNull>(informacaoTransacaoCarteiraDigital))
            {
                // Tipo goes through IsEmptyUseNull, while EndToEndId and PspPagador go through
                // ToStringEmptyWhenNull, so the two groups reach the factory treated differently
                // when their text is empty.
                return Infrastructure.Crosscutting.FluentFactory<InformacaoTransacaoCarteiraDigitalFactory>.Init()
                 .SetarCodigoAutorizacaoTransacao(informacaoTransacaoCarteiraDigital.CodigoAutorizacaoTransacao)
                 .SetarValor(informacaoTransacaoCarteiraDigital.Valor)
                 .SetarNsu(informacaoTransacaoCarteiraDigital.Nsu)
                 .SetarPessoa(informacaoTransacaoCarteiraDigital.Pessoa.MorfarPessoaHistorico())
                 .SetarRede(informacaoTransacaoCarteiraDigital.Rede)
                 .SetarImpresso(informacaoTransacaoCarteiraDigital.Impresso)
                 .SetarTaxa(informacaoTransacaoCarteiraDigital.Taxa.Morfar())
                 .SetarTipo(informacaoTransacaoCarteiraDigital.Tipo.IsEmptyUseNull())
                 .SetarEndToEndId(informacaoTransacaoCarteiraDigital.EndToEndId.ToStringEmptyWhenNull())
                 .SetarPspPagador(informacaoTransacaoCarteiraDigital.PspPagador.ToStringEmptyWhenNull())
                 .Criar();
            }
            return null;
        }

        /// <summary>
        /// Shared by both installment subtypes, since the Prazo and PagamentoPosterior blocks both
        /// project into InformacoesPrazo.
        /// </summary>
        private static IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ParcelaPrazo> MorfarCollectionInformacoesParcelasPrazo(this IEnumerable<InformacaoParcelaPrazoDto> informacoesParcelasPrazoDto)
        {
            return informacoesParcelasPrazoDto.ToListEmptyWhenNull().Select((itemPagamento) =>
            {
                return itemPagamento.Morfar();
            });
        }

        /// <summary>
        /// The builder chain has no final build call: the value returned by ComTaxaJuro is the
        /// ParcelaPrazo itself. It sets the same five fields that the projection blocks read.
        /// </summary>
        public static MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ParcelaPrazo Morfar(this InformacaoParcelaPrazoDto informacaoParcelaPrazo)
        {
            return Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ParcelaPrazo.Criar().ComOrdem(informacaoParcelaPrazo.Ordem)
                                                           .ComReferencia(informacaoParcelaPrazo.Referencia)
                                                           .ComVencimento(informacaoParcelaPrazo.Vencimento)
                                                           .ComValor(informacaoParcelaPrazo.Valor)
                                                           .ComTaxaJuro(informacaoParcelaPrazo.TaxaJuro);
        }

        /// <summary>
        /// An empty or null input returns Enumerable.Empty. Otherwise it returns a deferred Select,
        /// so the vales are rebuilt on each enumeration. Morfar above reaches this overload through
        /// the InformacaoValeDto element type.
        /// </summary>
        public static IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.InformacaoVale> MorfarCollection(this IEnumerable<InformacaoValeDto> dtos)
        {
            var dtosList = dtos.ToListEmptyWhenNull();
            if (!dtosList.Any())
            {
                return Enumerable.Empty<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.InformacaoVale>();
            }
            return dtosList.Select(Morfar);
        }

        /// <summary>
        /// Mirrors the vale projection in ProjectedAsDto, copying all four fields. Descricao is
        /// passed as received, so an empty string from the projection stays empty.
        /// </summary>
        public static Domain.Main.Aggregates.MovimentacoesAgg.Saidas.InformacaoVale Morfar(this InformacaoValeDto dto)
        {
            return Domain.Main.Aggregates.MovimentacoesAgg.Saidas.InformacaoVale.Init().ComCodigo(dto.Codigo)
                .ComDescricao(dto.Descricao)
                .ComValor(dto.Valor)
                .ComValorPago(dto.ValorPago);
        }

        /// <summary>
        /// A null domain transaction becomes an InformacaoTransacaoCarteiraDigitalDtoNull, which
        /// Morfar turns back into null. The other fields are copied with the same empty-string
        /// conversions used in the inline digital-wallet projection.
        /// </summary>
        public static InformacaoTransacaoCarteiraDigitalDto ProjectedAsDto(this InformacaoTransacaoCarteiraDigital informacaoTransacaoCarteiraDigital)
        {
            if (HelperObject.IsNull(informacaoTransacaoCarteiraDigital))
            {
                return new InformacaoTransacaoCarteiraDigitalDtoNull();
            }
            return new InformacaoTransacaoCarteiraDigitalDto()
            {
                CodigoAutorizacaoTransacao = informacaoTransacaoCarteiraDigital.CodigoAutorizacao.ToStringEmptyWhenNull(),
                Valor = informacaoTransacaoCarteiraDigital.Valor,
                Nsu = informacaoTransacaoCarteiraDigital.Nsu.ToStringEmptyWhenNull(),
                Pessoa = informacaoTransacaoCarteiraDigital.Pessoa.ProjectedPessoaHistoricoAsDto(),
                Rede = informacaoTransacaoCarteiraDigital.Rede.ToStringEmptyWhenNull(),
                Impresso = informacaoTransacaoCarteiraDigital.Impresso.ToListEmptyWhenNull(),
                Taxa = informacaoTransacaoCarteiraDigital.Taxa.ProjectedAsDto(),
                Tipo = informacaoTransacaoCarteiraDigital.Tipo.ToStringEmptyWhenNull(),
                EndToEndId = informacaoTransacaoCarteiraDigital.EndToEndId.ToStringEmptyWhenNull(),
                PspPagador = informacaoTransacaoCarteiraDigital.PspPagador.ToStringEmptyWhenNull()
            };
        }

    }
}
