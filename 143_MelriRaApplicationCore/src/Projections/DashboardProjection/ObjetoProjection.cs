/*
 * Projects a catalogue object into the outgoing record. It sends description, brand and model, one
 * serial or plate value, the owner, and the Ativo flag. The company id arrives as a ready string
 * from the caller rather than from a lookup.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class ObjetoProjection
    {
        public static ObjetoApiDigiWeb Morfar(this Objeto objeto, string empresaId)
        {
            // Null description, brand or model becomes an empty string, then goes through
            // CopiarTexto(150).
            var objetoDigiWeb = ObjetoApiDigiWeb.Criar().Comdescricao(objeto.Descricao.ToStringEmptyWhenNull().CopiarTexto(150))
                                                        .Commarca(objeto.Marca.ToStringEmptyWhenNull().CopiarTexto(150))
                                                        .Commodelo(objeto.Modelo.ToStringEmptyWhenNull().CopiarTexto(150));

            // Takes Serial when the object can be viewed as ObjetoSerial, otherwise Placa when it
            // can be viewed as ObjetoVeiculo, otherwise an empty string. A serial object whose
            // Serial is null falls through to the vehicle check.
            var serial = objeto.To<ObjetoSerial>()?.Serial ?? objeto.To<ObjetoVeiculo>()?.Placa ?? string.Empty;

            // The object's own Id becomes ExternalCode, and PessoaReferencia becomes the owner id.
            return objetoDigiWeb.Complaca_serial(serial)
                                .Compessoa_id(objeto.PessoaReferencia.ToStringEmptyWhenDefault())
                                .ComEmpresaId(empresaId)
                                .ComAtivo(objeto.Ativo)
                                .ComExternalCode(objeto.Id.ToStringEmptyWhenDefault());
        }
    }
}
