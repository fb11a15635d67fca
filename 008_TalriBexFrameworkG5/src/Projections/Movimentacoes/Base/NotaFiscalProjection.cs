/*
 * Fills a NotaFiscalConversao from a movement's fiscal document. It sets the exit or entry date,
 * the purpose, the volumes, the carrier's vehicle, the nature of operation code, the access key
 * and the carrier. The carrier is the first person history entry of type Transportadora. It is
 * looked up here for the vehicle and again in SetarNotaFiscalTransportadora.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Objects.NaturezasOperacao;
using TalriBex.ServiceG5.Types;
using TalriBex.FrameworkG5.Projections.Pessoas.Validations;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.Base
{
    public static class NotaFiscalProjection
    {
        public static void ProjetarNotaFiscal(
            this NotaFiscalConversao notaFiscalConversao,
            Movimentacao movimentacao)
        {
            var documentoFiscal = movimentacao.MovimentacaoDocumentoFiscal;
            var transportadora = documentoFiscal.MovimentacoesPessoaHistorico
                .FirstOrDefault(p => p.Tipo == TipoCadastroDaPessoa.Transportadora);
            // Only the carrier's first vehicle is used. Without a carrier or a vehicle,
            // SetarVeiculo receives nulls for plate, ANTT and UF.
            var veiculo = transportadora?.MovimentacoesVeiculosHistorico
                .FirstOrDefault();
            // The date falls back to DataHoraEfetivacao when DataHoraSaidaEntrada is null. The
            // second argument is always an empty string. A null FinalidadeNota is sent as the name
            // of FinalidadeNota.Normal.
            notaFiscalConversao.SetarNotaFiscal(documentoFiscal.DataHoraSaidaEntrada ?? movimentacao.DataHoraEfetivacao,
                string.Empty,
                (documentoFiscal.FinalidadeNota ?? FinalidadeNota.Normal).GetNameEnum());
            foreach (var volume in movimentacao.MovimentacoesVolumes)
            {
                notaFiscalConversao.AdicionarVolume(volume.Quantidade,
                volume.Especie, volume.Marca,
                volume.Numeracao, volume.PesoLiquido,
                volume.PesoBruto);
            }
            notaFiscalConversao.SetarVeiculo(veiculo?.Placa,
                veiculo?.Antt, veiculo?.Uf);
            notaFiscalConversao.SetarNaturezaOperacao(ObterNaturezaOperacao(documentoFiscal.NaturezaOperacao));
            notaFiscalConversao.SetarChaveAcesso(documentoFiscal.ChaveAcesso);
            SetarNotaFiscalTransportadora(notaFiscalConversao, documentoFiscal);
        }

        private static void SetarNotaFiscalTransportadora(NotaFiscalConversao notaFiscalConversao, MovimentacaoDocumentoFiscal documentoFiscal)
        {
            var transportadora = documentoFiscal.MovimentacoesPessoaHistorico
                .FirstOrDefault(p => p.Tipo == TipoCadastroDaPessoa.Transportadora);
            // With no carrier the conversion's carrier is left unset. The carrier's TipoCalculo is
            // converted into a person classification name.
            if (transportadora == null)
            {
                return;
            }
            var classificacaoPessoa = ValidarClassificacaoPessoa.ValidaClassificacaoPessoa(transportadora.TipoCalculo).GetNameEnum();
            notaFiscalConversao.SetarTransportadora(transportadora.IdPessoa,
                transportadora.Nome, classificacaoPessoa);
        }

        /// <summary>
        /// Entrada notes return 10 when used for Vendas and 1 when used for Compras. Any other
        /// combination returns the numeric value of TipoDaNota unchanged.
        /// </summary>
        private static int ObterNaturezaOperacao(NaturezaOperacao naturezaOperacao)
        {
            if (naturezaOperacao.TipoDaNota == TipoDaNotaFiscal.Entrada &&
                naturezaOperacao.Utilizacao == UtilizacaoNaturezaOperacao.Vendas)
            {
                return 10;
            }
            if (naturezaOperacao.TipoDaNota == TipoDaNotaFiscal.Entrada &&
                naturezaOperacao.Utilizacao == UtilizacaoNaturezaOperacao.Compras)
            {
                return 1;
            }
            return (int)naturezaOperacao.TipoDaNota;
        }
    }
}
