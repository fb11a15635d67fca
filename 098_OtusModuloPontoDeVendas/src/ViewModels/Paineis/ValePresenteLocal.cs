/*
 * Wraps a gift voucher DTO for display. ComValePresente stores the DTO and returns a new wrapper
 * through Build. ToString reads the DTO, so it needs a wrapper returned by ComValePresente. It
 * prints the document and the value as currency in the current culture.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class ValePresenteLocal
    {
        private ValePresenteLocal() { }
        private ValePresenteLocal(ValePresenteDto valepresente)
        {
            ValePresente = valepresente;
        }

        public ValePresenteDto ValePresente { get; protected set; }

        protected ValePresenteLocal Build()
        {
            return new ValePresenteLocal(ValePresente);
        }

        public static ValePresenteLocal Criar()
        {
            return new ValePresenteLocal();
        }

        public ValePresenteLocal ComValePresente(ValePresenteDto valepresente)
        {
            ValePresente = valepresente;
            return Build();
        }
        
        public override string ToString()
        {
            return $"Vale presente: {ValePresente.Documento} Valor: {ValePresente.Valor:c2}";
        }
    }
}
