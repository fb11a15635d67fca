/*
 * Carries the invoice-level data of a converted document: entry/exit time, additional data,
 * purpose, access key, volumes, vehicle, operation nature and carrier. The vehicle, operation
 * nature and carrier start as null-object instances. Each is replaced only when its Setar method
 * receives a usable value, so readers always get an object rather than null.
 */
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Movimentacoes.Objects.NaturezasOperacao;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;
using TalriBex.Framework.Models.Movimentacoes.Objects.Volumes;

namespace TalriBex.Framework.Models.Movimentacoes.Base
{
    public class NotaFiscalConversao : DocumentoFiscalConversao
    {
        public NotaFiscalConversao()
        {
            Volumes = new List<Volume>();
        }

        public void SetarNotaFiscal(System.DateTime? dataHoraEntradaSaida, string dadosAdicionais, string finalidadeEmissaoNfe)
        {
            // When no entry/exit time is given, the value DataHoraEmissao holds at this moment is
            // copied; a later change to the emission time does not update it.
            DataHoraEntradaSaida = dataHoraEntradaSaida ?? DataHoraEmissao;
            DadosAdicionais = dadosAdicionais;
            FinalidadeEmissaoNfe = finalidadeEmissaoNfe.StringToEnum<TipoFinalidadeEmissaoNfe>();
        }

        public void AdicionarVolume(int quantidade, string especie, string marca, string numeracao, decimal pesoLiquido, decimal pesoBruto)
        {
            var volume = new Volume(quantidade, especie, marca, numeracao, pesoLiquido, pesoBruto);
            Volumes.Add(volume);
        }

        public void SetarVeiculo(string placa, string antt, string uf)
        {
            // A null or empty plate leaves the previous vehicle in place, or VeiculoNull if none
            // was set, whatever antt and uf contain.
            if (!string.IsNullOrEmpty(placa))
            {
                Veiculo = new Veiculo(placa, antt, uf);
            }
        }

        public void SetarNaturezaOperacao(int codigoNaturezaOperacao)
        {
            if (codigoNaturezaOperacao == 0)
            {
                // Code 0 keeps the current operation nature, which is NaturezaOperacaoNull unless
                // an earlier call set one.
                return;
            }

            NaturezaOperacao = new NaturezaOperacao(codigoNaturezaOperacao);
        }

        public void SetarChaveAcesso(string chaveAcesso)
        {
            // Stored as given, without any check.
            ChaveAcesso = chaveAcesso;
        }

        public void SetarTransportadora(int idTransportadora, string nome, string classificacao)
        {
            // Zero and negative ids keep the current carrier, and the name and classification are
            // then not parsed.
            if (idTransportadora > 0)
            {
                Transportadora = new PessoaHistorico(idTransportadora, nome, classificacao.StringToEnum<TipoClassificacao>());
            }
        }

        public System.DateTime DataHoraEntradaSaida { get; private set; }
        public string DadosAdicionais { get; private set; }
        public string ChaveAcesso { get; private set; }

        public TipoFinalidadeEmissaoNfe FinalidadeEmissaoNfe { get; private set; }
        public IList<Volume> Volumes { get; }
        public Veiculo Veiculo { get; private set; } = new VeiculoNull();
        public NaturezaOperacao NaturezaOperacao { get; private set; } = new NaturezaOperacaoNull();
        public PessoaHistorico Transportadora { get; private set; } = new PessoaHistoricoNull();
    }
}
