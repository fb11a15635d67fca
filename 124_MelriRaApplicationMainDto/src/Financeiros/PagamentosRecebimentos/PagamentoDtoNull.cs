/*
 * Supplies a PagamentoDto whose overridden properties each return a fixed neutral value. These are
 * empty strings, zero amounts, DateTime.MinValue dates, false flags, empty collections, and the
 * matching *DtoNull object for each nested DTO. Callers can pass it where no payment exists and
 * read it without null checks. Inherited logic such as TemDadosBoleto computes from these fixed
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;

    public class PagamentoDtoNull : PagamentoDto
    {
        /// <summary>
        /// Each read builds a new ContaDtoNull, so two reads never return the same reference. The
        /// same holds for the other nested *DtoNull properties below, so compare them by content,
        /// not identity.
        /// </summary>
        public override ContaDto ContaBoleto => new ContaDtoNull();
        /// <summary>
        /// An empty ContaDtoNull sequence that is exposed as IEnumerable&lt;ContaDto&gt; through
        /// covariance.
        /// </summary>
        public override IEnumerable<ContaDto> Contas => Enumerable.Empty<ContaDtoNull>();
        public override bool AVista => false;
        public override string Observacao => string.Empty;
        /// <summary>
        /// Unlike the other dates, this is DateTime.Today, so its value depends on the day it is
        /// read instead of staying at MinValue.
        /// </summary>
        public override DateTime DataCancelamento => DateTime.Today;
        /// <summary>
        /// Only getters are overridden, so assigning through PagamentoDto's setters still runs but
        /// is never seen on read. For example, setting DataEmissao to a real date still reads back
        /// DateTime.MinValue.
        /// </summary>
        public override DateTime DataEmissao => DateTime.MinValue;
        public override string LinhaDigitavelBoleto => string.Empty;
        public override string CodigoBarrasBoleto => string.Empty;
        public override string PixCopiaECola => string.Empty;
        public override string Documento => string.Empty;
        public override string Descricao => string.Empty;
        public override decimal Valor => 0;
        public override DateTime DataVencimento => DateTime.MinValue;
        public override int Ordem => 0;
        public override EspeciePagamentoDto EspecieHistoricoPendente => new EspeciePagamentoDtoNull();
        public override CentroCustoDto CentroCusto => new CentroCustoDtoNull();
        public override PlanoContaDto PlanoConta => new PlanoContaDtoNull();
        public override ContaDto Conta => new ContaDtoNull();
        public override EspeciePagamentoDto EspeciePagamento => new EspeciePagamentoDtoNull();

        public override decimal ValorTotal => 0;
        public override string NomeUsuario => string.Empty;
        public override PessoaDto Pessoa => new PessoaDtoNull();
        public override PessoaDto Empresa => new PessoaDtoNull();
        /// <summary>
        /// Situacao here is a SituacaoDto object, returned as a fresh SituacaoDtoNull on each read.
        /// </summary>
        public override SituacaoDto Situacao => new SituacaoDtoNull();
        public override DateTime DataEfetivacao => DateTime.MinValue;
        public override DateTime DataQuitacao => DateTime.MinValue;
        public override decimal ValorQuitacao => decimal.Zero;
        public override decimal Desconto => decimal.Zero;
        public override decimal Acrescimo => decimal.Zero;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override bool Ativo => false;
        public override DateTime DataEstorno => DateTime.MinValue;
        /// <summary>
        /// A new empty list on each read, so items added to it are lost on the next read.
        /// </summary>
        public override IEnumerable<string> Historicos => new List<String>();
    }
