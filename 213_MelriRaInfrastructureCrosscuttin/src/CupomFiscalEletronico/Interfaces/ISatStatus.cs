/*
 * Read-only snapshot of a SAT's state: serial number, LAN mode and addresses, link status,
 * battery, memory, clock, software and layout versions, last document and list range, certificate
 * and communication timestamps, and operational state. Enumerated items use the Types enums, while
 * memory figures and list bounds stay as strings.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatStatus
    {
        string NumeroSerieSat { get; }
        RedeLanSat TipoLan { get; }
        string LanIp { get; }
        string LanMac { get; }
        string LanMask { get; }
        string LanGw { get; }
        string LanDns1 { get; }
        string LanDns2 { get; }
        StatusLanSat StatusLan { get; }
        NivelBateriaSat NivelBateria { get; }
        string MemoriaTotal { get; }
        string MemoriaUsada { get; }
        DateTime DataHoraAtual { get; }
        string VersaoSoftwareBasico { get; }
        VersaoLayoutXml VersaoLayout { get; }
        string UltimoCfeSat { get; }
        string ListaInicial { get; }
        string ListaFinal { get; }
        DateTime DataHoraUltimoCfeSat { get; }
        DateTime DataHoraUltimaComunicaoSefaz { get; }
        DateTime DataEmissaoCertificadoDigital { get; }
        DateTime DataVencimentoCertificadoDigital { get; }
        EstadoOperacionalSat EstadoOperacao { get; }
    }
}
