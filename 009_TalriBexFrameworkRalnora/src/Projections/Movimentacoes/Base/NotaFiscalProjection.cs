/*
 * Projects the note-specific part of a movement onto a NotaFiscalConversao: exit/entry date,
 * purpose, an optional volume, vehicle, nature of operation, access key and carrier. Optional
 * parts are guarded: a missing volume or carrier is skipped, and a missing vehicle yields null
 * plate, ANTT and UF.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using System;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base
{
    public static class NotaFiscalProjection
    {
        public static void ProjetarNotaFiscal(this NotaFiscalConversao notaFiscalConversao, Movimentacao movimentacao)
        {
            var veiculoHistorico = movimentacao.VeiculoTransportadora;
            var volume = movimentacao.VolumeTransporte;

            // An unset DataHoraSaidaEntrada (DateTime.MinValue) falls back to the issue date; any
            // later value is used as is.
            notaFiscalConversao.SetarNotaFiscal(
                movimentacao.DataHoraSaidaEntrada > DateTime.MinValue ? movimentacao.DataHoraSaidaEntrada : movimentacao.DataHoraEmissao, 
                string.Empty, 
                movimentacao.FinalidadeNota.GetNameEnum());

            if (volume.IsNotNull())
            {
                notaFiscalConversao.AdicionarVolume(volume.Quantidade, volume.Especie, volume.Marca, volume.Numeracao, volume.PesoLiquido, volume.PesoBruto);
            }

            // Null-conditional access sends nulls when there is no vehicle, so SetarVeiculo runs
            // in every case.
            notaFiscalConversao.SetarVeiculo(veiculoHistorico?.Placa, veiculoHistorico?.Antt, veiculoHistorico?.Uf);
            notaFiscalConversao.SetarNaturezaOperacao(movimentacao.CodigoNaturezaOperacao);
            notaFiscalConversao.SetarChaveAcesso(movimentacao.ChaveAcesso);
            SetarNotaFiscalTransportadora(notaFiscalConversao, movimentacao);
        }

        private static void SetarNotaFiscalTransportadora(NotaFiscalConversao notaFiscalConversao, Movimentacao movimentacao)
        {
            var transportadora = movimentacao.Transportadora;

            if (transportadora.IsNull())
            {
                return;
            }

            notaFiscalConversao.SetarTransportadora(transportadora.IdPessoa, transportadora.Nome, transportadora.Classificacao.GetNameEnum());
        }
    }
}
