/*
 * Records a break in Encerrante continuity for one bico: ids, pump and bico numbers, time, liters,
 * Preco, Total, the initial and final Encerrante, and a MotivoDescontinuidade. Unlike most
 * messages here it changes after construction. RegistrarAbastecimentosNotas consumes
 * IAbastecimento entries, subtracting their Litros from TotalLitros and moving EncerranteInicial
 * to each entry's EncerranteFinal.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    using System;

    public class QuebraContinuidadeEncerranteResponse
    {
        public QuebraContinuidadeEncerranteResponse(string id, string idBico, string idAbastecimento, int numeroBico, int numeroBomba, string empresaReferencia,
            DateTime dataHora, decimal totalLitros, decimal preco, decimal total, decimal encerranteInicial, decimal encerranteFinal, MotivoDescontinuidade motivoDescontinuidade)
        {
            Id = id;
            IdBico = idBico;
            IdAbastecimento = idAbastecimento;
            NumeroBico = numeroBico;
            NumeroBomba = numeroBomba;
            EmpresaReferencia = empresaReferencia;
            DataHora = dataHora;
            TotalLitros = totalLitros;
            Preco = preco;
            Total = total;
            EncerranteInicial = encerranteInicial;
            EncerranteFinal = encerranteFinal;
            MotivoDescontinuidade = motivoDescontinuidade;
        }

        public string Id { get; protected set; }
        public string IdBico { get; protected set; }
        public string IdAbastecimento { get; protected set; }
        public int NumeroBico { get; protected set; }
        public int NumeroBomba { get; protected set; }
        public string EmpresaReferencia { get; protected set; }
        public DateTime DataHora { get; protected set; }
        public decimal TotalLitros { get; protected set; }
        public decimal Preco { get; protected set; }
        public decimal Total { get; protected set; }
        public decimal EncerranteInicial { get; protected set; }
        public decimal EncerranteFinal { get; protected set; }
        public MotivoDescontinuidade MotivoDescontinuidade { get; protected set; }

        /// <summary>
        /// The subtraction has no lower bound, so TotalLitros can go below zero; for example, 10
        /// minus 12.5 gives -2.5.
        /// </summary>
        public void DiminuirTotalLitros(decimal litros)
        {
            TotalLitros -= litros;
        }

        /// <summary>
        /// Each call replaces EncerranteInicial, so the last entry's EncerranteFinal wins and call
        /// order matters. For example, TotalLitros 50 with an entry of 20 liters ending at 1020
        /// leaves 30 liters starting from 1020. Preco, Total and EncerranteFinal stay unchanged.
        /// </summary>
        public void RegistrarAbastecimentosNotas(IAbastecimento abastecimento)
        {
            DiminuirTotalLitros(abastecimento.Litros);
            EncerranteInicial = abastecimento.EncerranteFinal;
        }
    }
}
