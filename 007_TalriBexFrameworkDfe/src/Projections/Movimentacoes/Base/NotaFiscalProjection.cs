/*
 * Projects the nota fiscal fields of a Movimentacao onto a NotaFiscalConversao. These are
 * DataHoraEntradaSaida with FinalidadeEmissao, each transport volume, the vehicle,
 * CodigoNaturezaOperacao, ChaveAcesso and, when one exists, the Transportadora.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using System.Linq;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.Base
{
    public static class NotaFiscalProjection
    {
        public static void ProjetarNotaFiscal(this NotaFiscalConversao notaFiscalConversao,
            Movimentacao movimentacao)
        {
            var veiculoTransportadora = movimentacao.VeiculoTransportadora;
            var volumesTransporte = movimentacao.VolumesTransporte;
            notaFiscalConversao.SetarNotaFiscal(movimentacao.DataHoraEntradaSaida, string.Empty,
                movimentacao.FinalidadeEmissao.GetNameEnum());

            if (volumesTransporte.Any())
            {
                // Each volume is added in list order with its quantity, Especie, Marca, Numero and
                // both weights; an empty list adds none.
                foreach (var item in volumesTransporte)
                {
                    notaFiscalConversao.AdicionarVolume(item.Quantidade, item.Especie, item.Marca, item.Numero,
                        item.PesoLiquido, item.PesoBruto);
                }
            }


            // With no VeiculoTransportadora, the null-conditional reads give null for Placa, Antt
            // and Uf. SetarVeiculo is still called, with three nulls.
            notaFiscalConversao.SetarVeiculo(veiculoTransportadora?.Placa, veiculoTransportadora?.Antt,
                veiculoTransportadora?.Uf);
            notaFiscalConversao.SetarNaturezaOperacao(movimentacao.CodigoNaturezaOperacao);
            notaFiscalConversao.SetarChaveAcesso(movimentacao.ChaveAcesso);

            SetarNotaFiscalTransportadora(notaFiscalConversao, movimentacao);
        }

        private static void SetarNotaFiscalTransportadora(NotaFiscalConversao notaFiscalConversao,
            Movimentacao movimentacao)
        {
            var transportadora = movimentacao.Transportadora;
            // A null Transportadora leaves SetarTransportadora uncalled. Otherwise its IdPessoa,
            // Nome and Classificacao name are passed on.
            if (transportadora.IsNull())
            {
                return;
            }

            notaFiscalConversao.SetarTransportadora(transportadora.IdPessoa, transportadora.Nome,
                transportadora.Classificacao.GetNameEnum()
            );
        }
    }
}
