/*
 * Produces PAF-ECF records as text lines for a date range and an ECF manufacturing number,
 * filtered by product/service references, with flags for a complete file and for PAF-NFC-e mode.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer
{
    public interface IRegistrosPafEcfService
    {
        IEnumerable<String> GerarRegistrosPafEcf(DateTime dataInicial, DateTime dataFinal, String numeroFabricacao, IEnumerable<String> produtoServicoReferencias, Boolean completo, Boolean isPafNfce, IUsuarioIdentity usuarioIdentity);
    }
}
