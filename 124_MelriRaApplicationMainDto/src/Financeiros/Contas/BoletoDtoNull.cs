/*
 * Supplies a placeholder BoletoDto whose overridden properties report fixed empty values: empty
 * strings, zero numbers, false flags, DateTime.MinValue for the remittance date, and fresh
 * placeholder instances for each nested DTO. Code that receives it can read any of these members
 * without null checks, because none of them returns null. All members are get-only overrides, so
 * what they report never depends on state stored in the instance.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;

namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    public class BoletoDtoNull : BoletoDto
    {
        public override string DiretorioArquivoRemessa => string.Empty;
        public override string DiretorioArquivoRetorno => string.Empty;
        public override string CodigoCedente => string.Empty;
        public override string DigitoCodigoCedente => string.Empty;
        public override string Operacao => string.Empty;
        public override string Convenio => string.Empty;
        public override string Contrato => string.Empty;
        public override int DiasIniciarCobrancaDeJuro => 0;
        public override decimal PercentualJuroMensal => decimal.Zero;
        public override int DiasIniciarCobrancaDaMulta => 0;
        public override decimal PercentualMulta => decimal.Zero;
        public override int DiasAntesVencimentoParaAplicarDesconto => 0;
        public override decimal PercentualDesconto => decimal.Zero;
        public override string LocalPagamento => string.Empty;
        /// <summary>
        /// Each read constructs a new placeholder object. Two reads of the same property therefore
        /// give different instances, and changes made to a returned object are not kept.
        /// </summary>
        public override IdentificacaoAceiteNaoAceiteDto IdentificacaoAceiteNaoAceite => new IdentificacaoAceiteNaoAceiteDtoNull();
        public override LayoutArquivoRemessaRetornoDto LayoutArquivoRemessaRetorno => new LayoutArquivoRemessaRetornoDtoNull();
        public override FinalidadeArquivoRemessaRetornoDto FinalidadeArquivoRemessaRetorno => new FinalidadeArquivoRemessaRetornoDtoNull();
        public override string OutrasInstrucoes => string.Empty;
        public override InstrucaoDto PrimeiraInstrucao => new InstrucaoDtoNull();
        public override int DiasPrimeiraInstrucao => 0;
        public override InstrucaoDto SegundaInstrucao => new InstrucaoDtoNull();
        public override int DiasSegundaInstrucao => 0;
        public override TipoEmissaoDto TipoEmissao => new TipoEmissaoDtoNull();
        public override TipoTransmissaoDto TipoTransmissao => new TipoTransmissaoDtoNull();
        public override string IdContaDePagar => string.Empty;
        public override TipoDistribuicaoDto TipoDistribuicao => new TipoDistribuicaoDtoNull();
        public override TipoCobrancaDto TipoCobranca => new TipoCobrancaDtoNull();
        public override FormaCadastramentoDto FormaCadastramento => new FormaCadastramentoDtoNull();
        public override EspecieTituloDto EspecieTitulo => new EspecieTituloDtoNull();
        public override CarteiraDto Carteira => new CarteiraDtoNull();
        public override SolucaoDto Solucao => new SolucaoDtoNull();
        public override string Beneficiario => string.Empty;
        /// <summary>
        /// Both the initial and the current nosso número sequence report 0, the same value a real
        /// record would hold before its sequence starts.
        /// </summary>
        public override long SequenciaInicialNossoNumero => 0;
        public override long SequenciaAtualNossoNumero => 0;
        /// <summary>
        /// DateTime cannot be null, so DateTime.MinValue marks the absent remittance date.
        /// </summary>
        public override DateTime DataRemessa => DateTime.MinValue;
        public override int NumeroSequencialArquivoRemessa => 0;
        public override int NumeroSequencialArquivo => 0;
        public override bool MostrarComprovanteEntrega => false;
        /// <summary>
        /// Flags report false, so features gated on them stay off for the placeholder.
        /// </summary>
        public override bool FormatoCarne => false;
        public override string CodigoExclusivoBanese => string.Empty;
    }
}
