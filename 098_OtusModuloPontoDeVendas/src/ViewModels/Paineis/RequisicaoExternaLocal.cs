/*
 * Wraps an external request DTO for panel display. It exposes zero-padded number strings and a
 * flag telling whether a fiscal receipt was issued. ComDto sets the DTO and returns a new wrapper
 * through Build. Every property reads the DTO on each access, so a wrapper taken straight from
 * Criar throws NullReferenceException when they are read.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.RequisicoesExternas;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class RequisicaoExternaLocal
    {
        private RequisicaoExternaLocal() { }
        private RequisicaoExternaLocal(RequisicaoExternaDto requisicaoExterna)
        {
            RequisicaoExterna = requisicaoExterna;
        }

        protected RequisicaoExternaLocal Build()
        {
            return new RequisicaoExternaLocal(RequisicaoExterna);
        }

        public RequisicaoExternaDto RequisicaoExterna { get; protected set; }

        public static RequisicaoExternaLocal Criar()
        {
            return new RequisicaoExternaLocal();
        }

        public RequisicaoExternaLocal ComDto(RequisicaoExternaDto requisicaoExternaDto)
        {
            RequisicaoExterna = requisicaoExternaDto;
            return Build();
        }

        /// <summary>
        /// Pads to nine digits, so 57 becomes "000000057". Dav and MesaContaCliente below pad to
        /// thirteen digits instead.
        /// </summary>
        public string Numero => $"{RequisicaoExterna.Numero:000000000}";

        public string Dav => $"{RequisicaoExterna.NumeroDav:0000000000000}";

        public string MesaContaCliente => $"{RequisicaoExterna.NumeroMesaContaCliente:0000000000000}";

        public string Ccf => $"{RequisicaoExterna.Ccf:000000000}";

        public string Status => RequisicaoExterna.Status;

        /// <summary>
        /// True only when Ccf is above zero and NumeroFabricacaoEcf is neither null nor empty.
        /// </summary>
        public bool EmitiuCupomFiscal => RequisicaoExterna.Ccf > 0 && !string.IsNullOrEmpty(RequisicaoExterna.NumeroFabricacaoEcf);

        public override string ToString()
        {
            return $"Origem: {RequisicaoExterna.Origem} Número: {RequisicaoExterna.Numero:000000000}";
        }
    }
}
