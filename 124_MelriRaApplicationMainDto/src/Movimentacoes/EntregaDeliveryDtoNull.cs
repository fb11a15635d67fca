using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class EntregaDeliveryDtoNull : EntregaDeliveryDto
    {
        public override decimal TotalDesconto
        {
            get { return 0; }
        }

        public override decimal TotalOutrasDespesas
        {
            get { return 0; }
        }

        public override decimal QuantidadeDeItensNaoCancelados
        {
            get { return 0; }
        }

        public override decimal SomaDasQuantidadesDosItensNaoCancelados
        {
            get { return 0; }
        }

        public override String MovimentacaoReferencia
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Reports the placeholder as inactive, so a check on Ativo treats it like a disabled
        /// record.
        /// </summary>
        public override bool Ativo
        {
            get { return false; }
        }

        public override TimeSpan Versao
        {
            get { return TimeSpan.Zero; }
        }

        public override string Id
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// DateTime.MinValue stands in for "no date" on this and the other date getters. Callers
        /// must compare against it rather than test for null.
        /// </summary>
        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override string ToText
        {
            get { return String.Empty; }
        }

        public override long Numero
        {
            get { return 0; }
        }

        public override DateTime DataHoraEmissao
        {
            get { return DateTime.MinValue; }
        }

        public override DateTime DataHoraEntrega
        {
            get { return DateTime.MinValue; }
        }

        public override DateTime DataHoraSaida
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>
        /// Each read builds a new CodigoDescricaoDto, so changes made to the returned object are
        /// lost on the next read. SituacaoEntrega works the same way.
        /// </summary>
        public override CodigoDescricaoDto Prioridade
        {
            get { return new CodigoDescricaoDto(); }
        }

        public override SituacaoEntregaDto
            SituacaoEntrega
        {
            get { return new SituacaoEntregaDto(); }
        }

        public override decimal Total
        {
            get { return 0; }
        }

        public override string Observacao
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Unlike VendedorResponsavel, this returns a plain new PessoaDto rather than
        /// PessoaDtoNull, so its members carry PessoaDto's own defaults.
        /// </summary>
        public override PessoaDto Entregador
        {
            get { return new PessoaDto(); }
        }

        public override PessoaDto VendedorResponsavel
        {
            get { return new PessoaDtoNull(); }
        }

        /// <summary>
        /// An empty sequence lets callers loop or aggregate without a null check. For example, Sum
        /// over the items gives 0.
        /// </summary>
        public override IEnumerable<ItemEntregaDeliveryDto> ItensDelivery
        {
            get { return Enumerable.Empty<ItemEntregaDeliveryDto>(); }
        }

        public override decimal TotalFrete
        {
            get
            {
                return 0;
            }
        }

        public override long MesaContaReferencia
        {
            get { return 0; }
        }

        public override decimal TotalAdicionais
        {
            get { return 0; }
        }

        public override EnderecoDto
            Endereco
        {
            // A new EnderecoDtoNull is returned per read, which matches how DadosEntregaDtoNull
            // exposes its address.
            get { return new EnderecoDtoNull(); }
        }

        public override string Nome
        {
            get { return String.Empty; }
        }

        public override string Telefone
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Zero means any change computed from this value comes out as zero, or negative if it is
        /// subtracted from a positive total.
        /// </summary>
        public override decimal ValorParaCalculoTroco
        {
            get { return 0; }
        }

        public override string DescricaoTipoPagamentoDelivery
        {
            get { return String.Empty; }
        }

        public override String MotivoCancelamento
        {
            get { return String.Empty; }
        }

        public override DateTime DataHoraCancelamento
        {
            get { return DateTime.MinValue; }
        }

        public override DateTime DataHoraEntregaRetirada
        {
            get { return DateTime.MinValue; }
        }
    }
}
