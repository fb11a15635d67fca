/*
 * Copies an R02 conversion field by field into a new domain RegistroR02. The record is then
 * wrapped in a RegistroR tied to its movement date and the selected company. Any failure,
 * including reading InformacaoPadrao, is logged with the source object and rethrown with the
 * record id.
 */
using TalriBex.Framework.Models.RegistrosRz;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using TalriBex.Framework.Services.Dados;
using System;
using TalriBex.Framework.Errors;

namespace TalriBex.Framework.Projections.RegistrosRz
{
    public static class RegistroR02Projection
    {
        public static RegistroR RetornaObjetoRegistroR02(this RegistroR02Conversao registroR02Conversao)
        {
            try
            {
                // Criar gives a blank record. Each assignment below copies one conversion value to
                // a differently named field, for example Modelo to ModeloDoEcf and
                // NumeroSequencial to NumeroDeOrdemSequencialDeEquipamento.
                var registroR02 = RegistroR02.Criar();

                registroR02.NumeroDeFabricacao = registroR02Conversao.NumeroFabricacao;
                registroR02.MfAdicional = registroR02Conversao.MfAdicional;
                registroR02.ModeloDoEcf = registroR02Conversao.Modelo;
                registroR02.CRZ = registroR02Conversao.Crz;
                registroR02.COO = registroR02Conversao.Coo;
                registroR02.DataDoMovimento = registroR02Conversao.DataMovimento;
                registroR02.DataHoraDeEmissao = registroR02Conversao.DataEmissao;
                registroR02.VendaBrutaDiaria = registroR02Conversao.VendaBrutaDiaria;
                registroR02.GtFinal = registroR02Conversao.GtFinal;
                registroR02.NumeroCooInicial = registroR02Conversao.NumeroCooInicial;
                registroR02.NumeroCooFinal = registroR02Conversao.NumeroCooFinal;
                registroR02.NumeroDoUsuario = registroR02Conversao.NumeroDoUsuario;
                registroR02.NumeroDeOrdemSequencialDeEquipamento = registroR02Conversao.NumeroSequencial;
                // The boolean picks the rounding mode: false gives ArredondaValorDoTotalDoItem and
                // true gives ArredondaValorDoItemAntesDoCalculo.
                registroR02.ParametroDoEcfParaIncidenciaDeDescontoDoIssqn = !registroR02Conversao.ParametroIssqn ? ParametroDoEcfParaIncidenciaDeDescontoDoISSQN.ArredondaValorDoTotalDoItem : ParametroDoEcfParaIncidenciaDeDescontoDoISSQN.ArredondaValorDoItemAntesDoCalculo;

                // The date passed is the DataDoMovimento just copied, so the wrapper and its inner
                // record carry the same movement day.
                return new RegistroR(registroR02, registroR02.DataDoMovimento, InformacaoPadrao.EmpresaSelecionada.Id);
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(registroR02Conversao);
                throw new Exception($"{ex.Message} - Id Registro R02 - {registroR02Conversao.Id}", ex.InnerException);
            }
        }
    }
}
