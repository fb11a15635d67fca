/*
 * Fills a NotaFiscalConversao from a Movimentacao: the note date and purpose, an optional
 * transport volume, vehicle data, operation nature code and access key. The private
 * SetarNotaFiscalTransportadora helper runs last and leaves the carrier unset when
 * Movimentacao.Transportadora is null.
 */
using System;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base
{
    public static class NotaFiscalProjection
    {
        public static void ProjetarNotaFiscal(this NotaFiscalConversao notaFiscalConversao, Movimentacao movimentacao)
        {
            var veiculo = movimentacao.VeiculoTransportadora;
            var volume = movimentacao.VolumeTransporte;

            // DateTime.MinValue is treated as an unset DataHoraSaidaEntrada, so DataHoraEmissao is
            // used in its place. The second argument is always an empty string.
            notaFiscalConversao.SetarNotaFiscal(movimentacao.DataHoraSaidaEntrada > DateTime.MinValue ?
                                       movimentacao.DataHoraSaidaEntrada : movimentacao.DataHoraEmissao,
                                       string.Empty, movimentacao.FinalidadeNota.GetNameEnum());

            // AdicionarVolume runs only when a volume exists; with no volume, nothing is added.
            if (volume.IsNotNull())
            {
                notaFiscalConversao.AdicionarVolume(volume.Quantidade, volume.Especie, volume.Marca,
                                                    volume.Numeracao, volume.PesoLiquido, volume.PesoBruto);
            }

            // SetarVeiculo is called even without a vehicle: the null-conditional operators then
            // pass null for Placa, Antt and Uf.
            notaFiscalConversao.SetarVeiculo(veiculo?.Placa, veiculo?.Antt, veiculo?.Uf);
            notaFiscalConversao.SetarNaturezaOperacao(movimentacao.CodigoNaturezaOperacao);
            notaFiscalConversao.SetarChaveAcesso(movimentacao.ChaveAcesso);
            notaFiscalConversao.SetarNotaFiscalTransportadora(movimentacao);
        }

        private static void SetarNotaFiscalTransportadora(this NotaFiscalConversao notaFiscalConversao,
                                                          Movimentacao movimentacao)
        {
            var transportadora = movimentacao.Transportadora;

            // With no Transportadora, the method returns early and SetarTransportadora is never
            // called.
            if (transportadora.IsNull())
            {
                return;
            }

            notaFiscalConversao.SetarTransportadora(transportadora.CodigoPessoa, transportadora.Nome,
                                                    transportadora.Classificacao.GetNameEnum());
        }
    }
}
