/*
 * Wraps a continuity-break response so the operator can record part or all of its litres as a
 * valid fueling. The constructor seeds the editable TotalLitros from the response, and Limpar
 * later restores it from the same response. Confirmar publishes a request built from Valor's
 * company reference, nozzle id and id together with the edited litres, then subtracts those litres
 * from the response held in QuebraContinuidadeEncerrante. Build makes a fresh item from the base
 * class's Valor.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class AbastecimentoValidoItemInteracao : ItemInteracaoBase<AbastecimentoValidoItemInteracao, QuebraContinuidadeEncerranteResponse>,
       IQuebraContinuidadeEncerrante
    {
        public AbastecimentoValidoItemInteracao() { }

        public AbastecimentoValidoItemInteracao(QuebraContinuidadeEncerranteResponse quebraContinuidadeEncerrante)
            : base("Gerar abastecimento válido", quebraContinuidadeEncerrante)
        {
            QuebraContinuidadeEncerrante = quebraContinuidadeEncerrante;
            // The editable amount starts at the full break total, so confirming without an edit
            // covers all of it.
            TotalLitros = quebraContinuidadeEncerrante.TotalLitros;
        }

        public decimal TotalLitros
        {
            get { return GetProperty(() => TotalLitros); }
            set { SetProperty(() => TotalLitros, value); }
        }

        public override AbastecimentoValidoItemInteracao Build()
        {
            return new AbastecimentoValidoItemInteracao(Valor);
        }

        public override void Limpar()
        {
            TotalLitros = QuebraContinuidadeEncerrante.TotalLitros;
        }

        public void Confirmar(IWService service, IEventPublisher eventPublisher)
        {
            // The request carries the edited TotalLitros. The subtraction below runs after
            // publishing, so the published amount is never affected by it.
            eventPublisher.Publish(new AbastecimentoValidoRequest(Valor.EmpresaReferencia, Valor.IdBico, TotalLitros, Valor.Id));
            // This mutates the response object itself, so other holders of the same response see
            // the reduced total. For example, a total of 50 with 20 confirmed leaves 30.
            QuebraContinuidadeEncerrante.DiminuirTotalLitros(TotalLitros);
        }

        public QuebraContinuidadeEncerranteResponse QuebraContinuidadeEncerrante { get; }
    }
}
