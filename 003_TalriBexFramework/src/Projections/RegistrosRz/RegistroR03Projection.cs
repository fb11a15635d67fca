/*
 * Copies an R03 conversion into a new domain RegistroR03 and wraps it in a RegistroR with its
 * movement date and the selected company. Any failure is logged with the source object and
 * rethrown with the record id.
 */
using TalriBex.Framework.Models.RegistrosRz;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using TalriBex.Framework.Services.Dados;
using System;
using TalriBex.Framework.Errors;

namespace TalriBex.Framework.Projections.RegistrosRz
{
    public static class RegistroR03Projection
    {
        public static RegistroR RetornaObjetoRegistroR03(this RegistroR03Conversao registroR03Conversao)
        {
            try
            {
                // Criar gives a blank record. Each conversion value is copied to its counterpart,
                // such as Modelo to ModeloDoEcf and Crz to CRZ.
                var registroR03 = RegistroR03.Criar();
                registroR03.NumeroDeFabricacao = registroR03Conversao.NumeroFabricacao;
                registroR03.MfAdicional = registroR03Conversao.MfAdicional;
                registroR03.ModeloDoEcf = registroR03Conversao.Modelo;
                registroR03.NumeroDoUsuario = registroR03Conversao.NumeroDoUsuario;
                registroR03.CRZ = registroR03Conversao.Crz;
                registroR03.TotalizadorParcial = registroR03Conversao.TotalizadorParcial;
                registroR03.ValorAcumulado = registroR03Conversao.ValorAcumulado;
                registroR03.DataDoMovimento = registroR03Conversao.DataMovimento;

                // Uses the copied DataDoMovimento so the wrapper and the inner record agree on the
                // day.
                return new RegistroR(registroR03, registroR03.DataDoMovimento, InformacaoPadrao.EmpresaSelecionada.Id);
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(registroR03Conversao);
                throw new Exception($"{ex.Message} - Id Registro R03 - {registroR03Conversao.Id}", ex.InnerException);
            }
        }
    }
}
