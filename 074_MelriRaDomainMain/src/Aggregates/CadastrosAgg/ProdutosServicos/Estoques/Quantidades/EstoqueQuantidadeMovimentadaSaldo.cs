/*
 * Holds a read-only balance snapshot of stock movements for one item. It adds its own totals
 * (reservations, production, disassembly, fuel, raw material and adjustments) to the inherited
 * starting, inbound, outbound and composition quantities. Quantidade gives the on-hand amount.
 * QuantidadeSaldo subtracts all reservations from it, and TotalSaldo compares total outputs with
 * total inputs. Every property is a getter and is recomputed on each read, so nothing is cached
 * between calls.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MongoDB.Bson;
    #region using

    #endregion

    public class EstoqueQuantidadeMovimentadaSaldo : EstoqueQuantidadeMovimentada
    {
        #region propriedades
        /// <summary>
        /// TotalEntradas and TotalSaidas are used only by TotalSaldo; neither Quantidade nor
        /// QuantidadeSaldo reads them.
        /// </summary>
        private readonly decimal totalEntradas;

        private readonly decimal totalSaidas;

        /// <summary>
        /// The two reservation quantities are summed in TotalQuantidadeReservada and subtracted
        /// only in QuantidadeSaldo, so they never lower Quantidade.
        /// </summary>
        private readonly decimal quantidadeReservada;

        private readonly decimal quantidadeReservadaProducao;

        private readonly decimal quantidadeSaidaCombustivel;

        private readonly decimal quantidadeRetornoCombustivel;

        private readonly decimal quantidadeProduzida;

        private readonly decimal quantidadeDesmontada;

        private readonly decimal quantidadeRetornoProducao;

        private readonly decimal quantidadeMateriaPrima;

        private readonly decimal quantidadeAjustadaEntrada;
        private readonly decimal quantidadeAjustadaSaida;

        public virtual decimal TotalEntradas
        {
            get
            {
                return totalEntradas;
            }
        }

        public virtual decimal TotalSaidas
        {
            get
            {
                return totalSaidas;
            }
        }

        public virtual decimal QuantidadeReservada
        {
            get
            {
                return quantidadeReservada;
            }
        }

        public virtual decimal QuantidadeReservadaProducao
        {
            get
            {
                return quantidadeReservadaProducao;
            }
        }

        public virtual decimal TotalQuantidadeReservada
        {
            // Example: 10 reserved for sale plus 5 reserved for production gives 15.
            get
            {
                return QuantidadeReservada + QuantidadeReservadaProducao;
            }
        }

        public virtual decimal QuantidadeSaidaCombustivel
        {
            get
            {
                return quantidadeSaidaCombustivel;
            }
        }

        public virtual decimal QuantidadeRetornoCombustivel
        {
            get
            {
                return quantidadeRetornoCombustivel;
            }
        }

        public virtual decimal QuantidadeProduzida
        {
            get
            {
                return quantidadeProduzida;
            }
        }

        public virtual decimal QuantidadeDesmontada
        {
            get
            {
                return quantidadeDesmontada;
            }
        }

        public virtual decimal QuantidadeRetornoProducao
        {
            get
            {
                return quantidadeRetornoProducao;
            }
        }

        public virtual decimal QuantidadeMateriaPrima
        {
            get
            {
                return quantidadeMateriaPrima;
            }
        }

        public virtual decimal QuantidadeAjustadaEntrada
        {
            get
            {
                return quantidadeAjustadaEntrada;
            }
        }

        public virtual decimal QuantidadeAjustadaSaida
        {
            get
            {
                return quantidadeAjustadaSaida;
            }
        }

        public virtual decimal TotalSaldo
        {
            get
            {
                // Subtracts entries from exits, not the reverse, and passes the difference to
                // HelperDecimal.ArredondarParaDuasCasasDecimais; for example, 10 out and 4 in
                // passes 6, while 4 out and 10 in passes -6.
                return
                        HelperDecimal.ArredondarParaDuasCasasDecimais(this.TotalSaidas - this.TotalEntradas)
                    ;
            }
        }

        public virtual decimal Quantidade
        {
            // Mixes inherited values (QuantidadeInicial, QuantidadeEntrada, QuantidadeSaida,
            // QuantidadeComposicao) with this class's fields; unlike TotalSaldo, the result is not
            // rounded.
            get
            {
                var inicial = QuantidadeInicial;
                var entrada = QuantidadeEntrada;
                var saida = QuantidadeSaida;

                var ajustadaEntrada = QuantidadeAjustadaEntrada;
                var ajustadaSaida = QuantidadeAjustadaSaida;

                var composicao = QuantidadeComposicao;
                var produzida = QuantidadeProduzida;
                var retornoProducao = QuantidadeRetornoProducao;
                var retornoCombustivel = QuantidadeRetornoCombustivel;
                var saidaCombustivel = QuantidadeSaidaCombustivel;
                var materiaPrima = QuantidadeMateriaPrima;
                var desmontada = QuantidadeDesmontada;


                // Adds the starting, inbound, produced, adjusted-in, composition,
                // production-return and fuel-return amounts, and subtracts the outbound,
                // raw-material, adjusted-out, fuel-out and disassembled amounts. Example: 100
                // initial + 20 in - 30 out + 5 produced - 10 raw material, all else zero, gives
                // 85.
                return inicial + entrada - saida + produzida - materiaPrima + ajustadaEntrada - ajustadaSaida + composicao + retornoProducao + retornoCombustivel - saidaCombustivel - desmontada;
            }
        }

        public virtual decimal QuantidadeSaldo
        {
            get
            {
                // Repeats the Quantidade terms one by one instead of calling Quantidade, so any
                // term added to or removed from one formula must also be changed in the other.
                var inicial = QuantidadeInicial;
                var entrada = QuantidadeEntrada;
                var saida = QuantidadeSaida;

                var ajustadaEntrada = QuantidadeAjustadaEntrada;
                var ajustadaSaida = QuantidadeAjustadaSaida;

                var composicao = QuantidadeComposicao;
                var produzida = QuantidadeProduzida;
                var retornoProducao = QuantidadeRetornoProducao;
                var retornoCombustivel = QuantidadeRetornoCombustivel;
                var saidaCombustivel = QuantidadeSaidaCombustivel;
                var reservada = QuantidadeReservada;
                var reservadaProducao = QuantidadeReservadaProducao;
                var materiaPrima = QuantidadeMateriaPrima;
                var desmontada = QuantidadeDesmontada;


                // Equals Quantidade minus TotalQuantidadeReservada: with the 85 from Quantidade,
                // 10 reserved and 5 reserved for production, the result is 70. It can turn
                // negative when reservations exceed the stock.
                return inicial + entrada - saida + produzida - materiaPrima + ajustadaEntrada - ajustadaSaida + composicao + retornoProducao + retornoCombustivel - saidaCombustivel - reservada - reservadaProducao - desmontada;
            }
        }
        #endregion

        #region Construtores


        public EstoqueQuantidadeMovimentadaSaldo() : base()
        {
        }
        #endregion
    }
}
