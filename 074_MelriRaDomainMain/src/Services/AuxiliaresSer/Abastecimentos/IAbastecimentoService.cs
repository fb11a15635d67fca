/*
 * Checks fuel dispensing records per company and reports what it found through three properties:
 * the Abastecimentos collected, an AbastecimentoRepetido and a QuebraContinuidadeEncerrante
 * response built from nozzle notifications. Limpar resets the service, and it can also build a new
 * record from a nozzle's last one.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.Abastecimentos
{
    public interface IAbastecimentoService
    {
        IEnumerable<IAbastecimento> Abastecimentos { get; }
        IAbastecimento AbastecimentoRepetido { get; }
        QuebraContinuidadeEncerranteResponse QuebraContinuidadeEncerrante { get; }

        void Limpar();
        void VerificarAbastecimento(IAbastecimento abastecimento, string idEmpresa);
        /// <summary>
        /// Takes a nozzle id, a volume and a company id and returns a RegistroAbastecimento derived
        /// from that nozzle's last record.
        /// </summary>
        RegistroAbastecimento GerarNovoAbastecimentoAPartirDoUltimoAbastecimentoBico(string idBico, decimal volume, string idEmpresa);
        void VerificarQuebraContinuidadeEncerrante(NotificouSituacaoComunicacaoBicoResponse notificacao);
    }
}
