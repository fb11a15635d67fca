/*
 * Converts payment kinds (EspeciePagamento) between value objects and DTOs. Cheque, card,
 * digital-wallet and gift-voucher kinds carry extra data and get their own DTO and value-object
 * subtypes. Any other kind is resolved only by its Codigo through
 * EspeciePagamentoValueObjectService. Coming in, there are two forms: one rebuilds the subtype
 * details and needs the company and user name for cheques, and the other looks a kind up by code
 * alone.
 */
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class EspeciePagamentoProjection
    {
        public static EspeciePagamento Morfar(this EspeciePagamentoDto especiePagamentoDto, Pessoa empresa, string nomeUsuario)
        {
            // A DtoNull marker maps back to null, matching what ProjectedAsDto returns for a null
            // value object.
            if (especiePagamentoDto.Is<EspeciePagamentoDtoNull>())
            {
                return null;
            }
        
            EspeciePagamento especiePagamento = null;
            especiePagamentoDto.ToDo<EspeciePagamentoChequeDto>(especieCheque => especiePagamento = new EspeciePagamentoCheque(especieCheque.Cheque.Morfar(PessoaChequeReferencia.Criar(empresa), nomeUsuario)));
            // The card's first constructor argument is true only when the DTO's Codigo equals 7.
            // Card and digital-wallet holders are both converted with PessoaProjection.Morfar with
            // false passed.
            especiePagamentoDto.ToDo<EspeciePagamentoCartaoDto>(especieCartao => especiePagamento = new EspeciePagamentoCartao((especieCartao.Codigo == 7), especieCartao.Cartao.TipoCartao, especieCartao.Cartao.Rede, especieCartao.Cartao.CodigoAutorizacaoTransacao, PessoaProjection.Morfar(especieCartao.Cartao.Pessoa, false)));
            especiePagamentoDto.ToDo<EspeciePagamentoCarteiraDigitalDto>(especieCarteiraDigital => especiePagamento = new EspeciePagamentoCarteiraDigital(especieCarteiraDigital.TransacaoCarteiraDigital.Tipo, especieCarteiraDigital.TransacaoCarteiraDigital.Rede, especieCarteiraDigital.TransacaoCarteiraDigital.CodigoAutorizacaoTransacao, PessoaProjection.Morfar(especieCarteiraDigital.TransacaoCarteiraDigital.Pessoa, false), especieCarteiraDigital.TransacaoCarteiraDigital.EndToEndId, especieCarteiraDigital.TransacaoCarteiraDigital.IdPagamentoShipay));
            // Gift-voucher ids are parsed one by one with HelperObjectId.TryParseReferencia,
            // lazily through Select, and the constructor's second argument is always true.
            especiePagamentoDto.ToDo<EspeciePagamentoValePresenteDto>(valePresente => especiePagamento = new EspeciePagamentoValePresente(valePresente.ValePresenteId.Select(x => HelperObjectId.TryParseReferencia(x)), true));

            // When no subtype branch assigned a value, the kind is looked up by Codigo, so a plain
            // EspeciePagamentoDto yields the shared kind for its code.
            return especiePagamento ?? EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(especiePagamentoDto.Codigo);
        }

        /// <summary>
        /// Code-only conversion: even a cheque or card DTO yields the kind for its Codigo, without
        /// the cheque, card or holder details.
        /// </summary>
        public static EspeciePagamento Morfar(this EspeciePagamentoDto especiePagamentoDto)
        {
            return !especiePagamentoDto.Is<EspeciePagamentoDtoNull>()
                ? EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(especiePagamentoDto.Codigo)
                : null;
        }

        public static EspeciePagamentoDto ProjectedAsDto(this EspeciePagamento especiePagamento)
        {
            if (especiePagamento.IsNull())
            {
                return new EspeciePagamentoDtoNull();
            }

            // Stays null unless one of the subtype branches below matches.
            EspeciePagamentoDto especiePagamentoDto = null;

            especiePagamento.ToDo<EspeciePagamentoCheque>(especieCheque => especiePagamentoDto = new EspeciePagamentoChequeDto()
            {
                Cheque = ChequeProjection.ProjectedAsDto(especieCheque.Cheque)
            });

            especiePagamento.ToDo<EspeciePagamentoCartao>(especieCartao =>
                especiePagamentoDto = new EspeciePagamentoCartaoDto()
                {
                    Cartao = new CartaoDto
                    {
                        TipoCartao = especieCartao.TipoCartao,
                        CodigoAutorizacaoTransacao = especieCartao.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                        Rede = especieCartao.Rede.ToStringEmptyWhenNull(),
                        Pessoa = PessoaProjection.ProjectedAsDto(especieCartao.Pessoa)
                    }
                });

            especiePagamento.ToDo<EspeciePagamentoCarteiraDigital>(especieCarteiraDigital => especiePagamentoDto = new EspeciePagamentoCarteiraDigitalDto()
            {
                TransacaoCarteiraDigital = new TransacaoCarteiraDigitalDto
                {
                    Tipo = especieCarteiraDigital.Tipo,
                    CodigoAutorizacaoTransacao = especieCarteiraDigital.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                    Rede = especieCarteiraDigital.Rede.ToStringEmptyWhenNull(),
                    Pessoa = PessoaProjection.ProjectedAsDto(especieCarteiraDigital.Pessoa),
                    EndToEndId = especieCarteiraDigital.EndToEndId.ToStringEmptyWhenNull(),
                    IdPagamentoShipay = especieCarteiraDigital.IdPagamentoShipay.ToStringEmptyWhenNull()
                }
            });

            // Voucher ids are turned into strings with ToStringOrEmpty and materialised into a
            // list, so the DTO does not hold a lazy query.
            especiePagamento.ToDo<EspeciePagamentoValePresente>(valePresente => especiePagamentoDto = new EspeciePagamentoValePresenteDto
            {
                ValePresenteId = valePresente.ValePresenteId.Select(x => x.ToStringOrEmpty()).ToListEmptyWhenNull()
            });

            // Falls back to the base DTO for kinds without extra data. Because the common fields
            // below are set after this choice, every result gets them, whatever DTO class was
            // created.
            especiePagamentoDto = especiePagamentoDto ?? new EspeciePagamentoDto();

            especiePagamentoDto.Codigo = especiePagamento.Codigo;
            especiePagamentoDto.Descricao = especiePagamento.Descricao.ToStringEmptyWhenNull();
            // IsUsoEcf comes from the runtime type rather than from a stored flag: it is true only
            // when the value object is an EspeciePagamentoECF.
            especiePagamentoDto.IsUsoEcf = especiePagamento.Is<EspeciePagamentoECF>();
            // The receiving kind is projected through its own ProjectedAsDto extension and nested
            // in the result.
            especiePagamentoDto.EspecieRecebimento = especiePagamento.EspecieRecebimento.ProjectedAsDto();

            return especiePagamentoDto;
        }
    }
}
