/*
 * Maps cheque aggregates to ChequeDto and back. Going out, a null cheque becomes ChequeDtoNull,
 * the subtype becomes flags and dates, and the optional person reference is copied only when
 * present. Coming in, Morfar rebuilds the cheque through ChequeFactory and takes the company
 * reference and user name from the caller, not from the DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class ChequeProjection
    {
        public static ChequeDto ProjectedAsDto(this Cheque cheque)
            {
                if (cheque.IsNull())
                {
                    return new ChequeDtoNull();
                }

                // Issuer and company fields are read straight from EmissorCheque and Empresa,
                // while only PessoaReferencia is checked for null below. Repassado comes from
                // ChequeRecebido; when To<ChequeRecebido>() yields null, the null-conditional
                // falls back to DateTime.MinValue. The DTO then passes through the base
                // ProjectedAsDto overload, and the as cast gives null if that returns another
                // type.
                var chequeDto = new ChequeDto()
                {
                    Situacao = cheque.Situacao,
                    SituacaoToText = cheque.Situacao.RetornarDescricao(),
                    Banco = cheque.Banco.ProjectedAsDto(),
                    Agencia = cheque.Agencia.ToStringEmptyWhenNull(),
                    Conta = cheque.Conta.ToStringEmptyWhenNull(),
                    Numero = cheque.Numero.ToStringEmptyWhenNull(),
                    Valor = cheque.Valor,
                    Emissao = cheque.Emissao,
                    PreDatado = cheque.PreDatado,
                    NomeEmissor = cheque.EmissorCheque.Nome.ToStringEmptyWhenNull(),
                    DocumentoEmissor = cheque.EmissorCheque.Documento.ToStringEmptyWhenNull(),
                    EmpresaReferencia = cheque.Empresa.Id.ToStringOrEmpty(),
                    Empresa = cheque.Empresa.Nome.ToStringEmptyWhenNull(),
                    EmpresaCnpj = cheque.Empresa.Documento.ToStringEmptyWhenNull(),
                    Compensacao = cheque.Compensacao,
                    Devolucao = cheque.Devolucao,
                    Repassado = cheque.To<ChequeRecebido>()?.Repassado ?? DateTime.MinValue,
                    Historicos = cheque.ObterHistoricos(),
                    IsChequeEmitido = cheque.Is<ChequeEmitido>(),
                    Observacao = cheque.Observacao.ToStringEmptyWhenNull(),
                }.ProjectedAsDto(cheque) as ChequeDto;

                // When the cheque has no person reference, the three person fields keep the DTO's
                // default values.
                if (cheque.PessoaReferencia.IsNotNull())
                {
                    chequeDto.PessoaReferencia = cheque.PessoaReferencia.Id.ToStringOrEmpty();
                    chequeDto.Pessoa = cheque.PessoaReferencia.Nome.ToStringEmptyWhenNull();
                    chequeDto.PessoaCpfCnpj = cheque.PessoaReferencia.Documento.ToStringEmptyWhenNull();
                }

                return chequeDto;
            }


            public static IEnumerable<ChequeDto> ProjectedAsCollectionDto(this IEnumerable<Cheque> cheques)
            {
                var chequeCollection = cheques.ToListEmptyWhenNull();

                // Null or empty input returns Enumerable.Empty<ChequeDtoNull>() typed as
                // IEnumerable<ChequeDto>; otherwise each cheque is projected lazily when the
                // result is enumerated.
                return chequeCollection.Any()
                    ? chequeCollection.Select(ProjectedAsDto)
                    : Enumerable.Empty<ChequeDtoNull>() as IEnumerable<ChequeDto>;
            }


            public static Cheque Morfar(this ChequeDto chequeDto, PessoaChequeReferencia empresa, string nomeUsuario)
            {
                // Rebuilds the person reference from the DTO's name, CPF/CNPJ and id string; a
                // blank or whitespace id gives null. ObjectId.Parse throws on a non-blank string
                // that is not a valid ObjectId, which stops the whole conversion.
                var pessoaChequeReferencia = string.IsNullOrWhiteSpace(chequeDto.PessoaReferencia)
                    ? null
                    : PessoaChequeReferencia.Criar(chequeDto.Pessoa, chequeDto.PessoaCpfCnpj, ObjectId.Parse(chequeDto.PessoaReferencia));

                // The bank is identified only by Banco.IdSequencial and the parcels only by their
                // ids. Parcelas must be non-null, because Select throws on a null source. The
                // company reference comes from the empresa parameter. A ChequeDtoNull input gives
                // null.
                return !chequeDto.Is<ChequeDtoNull>()
                    ? FluentFactory<ChequeFactory>
                        .Init()
                        .SetarId(chequeDto.Id)
                        .SetarAtivo(chequeDto.Ativo)
                        .SetarVersao(chequeDto.Versao)
                        .SetarSituacao(chequeDto.Situacao)
                        .SetarIdSequencialBanco(chequeDto.Banco.IdSequencial)
                        .SetarAgencia(chequeDto.Agencia)
                        .SetarConta(chequeDto.Conta)
                        .SetarNumero(chequeDto.Numero)
                        .SetarValor(chequeDto.Valor)
                        .SetarEmissao(chequeDto.Emissao)
                        .SetarPreDatado(chequeDto.PreDatado)
                        .SetarEmissorCheque(PessoaCheque.Criar(chequeDto.NomeEmissor, chequeDto.DocumentoEmissor))
                        .SetarEmpresaReferencia(empresa)
                        .SetarPessoaReferencia(pessoaChequeReferencia)
                        .SetarParcelas(chequeDto.Parcelas.Select(x => x.Id))
                        .SetarChequeEmitido(chequeDto.IsChequeEmitido)
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarObservacao(chequeDto.Observacao)
                        .Criar()
                    : null;
            }
    }
}
