/*
 * Provides a null-object form of HospedagemDto: every property overridden here returns a fixed
 * default instead of real data, so a missing lodging record can be read without null checks.
 * Numbers are zero, strings are empty, dates are DateTime.MinValue and collections are empty
 * sequences. Nested DTO properties return fresh instances, mostly their own Null subclasses, so
 * chained reads also yield defaults. Only getters are overridden, and none of them keeps state.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Hospedagens
{
    using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class HospedagemDtoNull : HospedagemDto
    {
        public override int NumeroSequenciaNumeracao
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// IEnumerable&lt;T&gt; is covariant, so an empty sequence of ClienteComandaDtoNull can be
        /// returned as IEnumerable&lt;ClienteComandaDto&gt;; enumerating it yields zero items
        /// either way, and the element type matters only to code that inspects the runtime type.
        /// </summary>
        public override IEnumerable<ClienteComandaDto> Hospedes
        {
            get
            {
                return Enumerable.Empty<ClienteComandaDtoNull>();
            }
        }

        /// <summary>
        /// DateTime is a value type and cannot be null, so DateTime.MinValue, used here and in the
        /// three date properties below, is the only marker an absent date has on this record, and
        /// it sorts before any real date.
        /// </summary>
        public override DateTime DataInicialHospedagem
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override DateTime DataFinalHospedagem
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override DateTime PrevisaoCheckIn
        {
            get 
            {
                return DateTime.MinValue;
            }
        }

        public override DateTime PrevisaoCheckOut
        {
            get 
            {
                return DateTime.MinValue;
            }
        }

        public override int Quarto
        {
            get
            {
                return 0;
            }
        }

        public override string AgrupamentoReferencia
        {
            get
            {
                return string.Empty;
            }
        }

        public override IEnumerable<ItemMesaContaDto> Itens
        {
            get
            {
                return Enumerable.Empty<ItemMesaContaDto>();
            }
        }

        public override IEnumerable<ItemDto> Servicos
        {
            get
            {
                return Enumerable.Empty<ItemDtoNull>();
            }
        }

        public override IEnumerable<ProdutosConsumidosQuartoDto> ItensConsumidosNoQuarto
        {
            get
            {
                return Enumerable.Empty<ProdutosConsumidosQuartoDtoNull>();
            }
        }

        public override IEnumerable<HistoricoHospedagemDto> HistoricoHospedagem
        {
            get
            {
                return Enumerable.Empty<HistoricoHospedagemDto>();
            }
        }

        /// <summary>
        /// A new SituacaoHospedagemDto is built on every read, and unlike the other nested
        /// properties it is the plain type rather than a Null subclass; changes made to the
        /// returned value are not kept for the next read.
        /// </summary>
        public override SituacaoHospedagemDto SituacaoHospedagem
        {
            get
            {
                return new SituacaoHospedagemDto();
            }
        }

        public override IEnumerable<PeriodoPrecoHospedagemDto> ValoresDiaria
        {
            get
            {
                return Enumerable.Empty<PeriodoPrecoHospedagemDtoNull>();
            }
        }

        public override string Observacao
        {
            get
            {
                return string.Empty;
            }
        }

        public override string PlacaVeiculo
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Usuario
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Cafe, Almoco and Janta are the only boolean overrides here and return true rather than a
        /// zero-like value, so code that branches on them takes the true path for this record.
        /// </summary>
        public override bool Cafe
        {
            get
            {
                return true;
            }
        }

        public override bool Almoco
        {
            get
            {
                return true;
            }
        }

        public override bool Janta
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each read allocates a new MotivoViagemDtoNull, and MeioTransporte and Servico do the
        /// same, so the nested null objects are not shared between reads.
        /// </summary>
        public override MotivoViagemDto MotivoViagem
        {
            get
            {
                return new MotivoViagemDtoNull();
            }
        }

        public override MeioTransporteDto MeioTransporte
        {
            get
            {
                return new MeioTransporteDtoNull();
            }
        }

        public override string IdReservaHunit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string IdQuartoHunit
        {
            get
            {
                return string.Empty;
            }
        }

        public override long DavOsGerado
        {
            get
            {
                return 0;
            }
        }

        public override string DavOsReferencia
        {
            get
            {
                return string.Empty;
            }
        }

        public override int Adultos
        {
            get
            {
                return 0;
            }
        }

        public override int Criancas
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// QuantidadeHospedes is fixed at zero like Adultos and Criancas, and Hospedes is empty, so
        /// the guest counts and the guest list agree for this record.
        /// </summary>
        public override int QuantidadeHospedes
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// decimal.Zero for both totals leaves a sum over several lodgings unchanged when this
        /// record is among them.
        /// </summary>
        public override decimal TotalPrePagamento
        {
            get
            {
                return decimal.Zero;
            }
        }

        public override decimal TotalDescontoJaAplicado
        {
            get
            {
                return decimal.Zero;
            }
        }

        public override string MotivoManutencao
        {
            get
            {
                return string.Empty;
            }
        }

        public override ProdutoServicoEmpresaDto Servico
        {
            get
            {
                return new ProdutoServicoEmpresaDtoNull();
            }
        }
    }
}
